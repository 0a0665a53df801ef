/*
 * Backs the screen shown without an internet connection: when a connection is found, TryLoginView
 * synchronises languages and then the subject's data, and only then asks for the login view
 * through MessagingCenter.
 */
using GalaSoft.MvvmLight;
using SurveyEngine;
using SurveyEngine.Database;
using SurveyEngine.Other;

using Xamarin.Forms;

namespace GenericApp.ViewModel
{
    public class NoInternetViewModel : ViewModelBase
    {
        #region Properties
        
        public Style LabelStyle
        {
            get { return Factory.UiSettings.LabelStyleNormal; }
        }

        public Style ButtonStyle
        {
            get { return Factory.UiSettings.ButtonStyle; }
        }

        #endregion
        
        #region Methods
        
        public void TryLoginView()
        {
            //If internet connection is available
            if (Connectivity.GetInstance().ConnectionAvailable(true))
            {
                // Full synchronisation and the switch to login happen only when language
                // synchronisation succeeds; otherwise the participant stays on this screen and can
                // try again.
                if (Synchronization.SynchronizeLanguages(new ZalletroDatabase()))
                {
                    Synchronization.Synchronize(AppSettings.GetInstance().SubjectId, AppSettings.GetInstance().StudyId ,new ZalletroDatabase());
                    MessagingCenter.Send(this, "ShowLogInView");
                }
            }
        }
        
        #endregion
    }
}
