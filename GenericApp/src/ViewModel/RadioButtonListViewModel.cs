/*
 * Holds display state for a radio-button question view: the question text, a font size and a grid
 * of scale controls, plus the shared normal label style. QuestionText and FontSize raise change
 * notifications so bindings update, ScalesGrid does not, and no answer is recorded here.
 */
using GalaSoft.MvvmLight.Command;
using SurveyEngine.Models.Questions;
using Xamarin.Forms;
using GalaSoft.MvvmLight;
using SurveyEngine;
using Acr.UserDialogs;
using Plugin.Settings;

namespace GenericApp.ViewModel
{
    public class RadioButtonListViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        private string _questionText;       

        private int _fontSize;



        public Style LabelStyle
        {
            get { return Factory.UiSettings.LabelStyleNormal; }
        }        

        public string QuestionText
        {
            set
            {
                _questionText = value;
                RaisePropertyChanged(() => QuestionText);
            }
            get { return _questionText; }
        }

        public Grid ScalesGrid { get; set; }

        public int FontSize
        {
            set
            {
                _fontSize = value;
                RaisePropertyChanged(() => FontSize);
            }
            get { return _fontSize; }
        }

    }
}
