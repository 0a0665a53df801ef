/*
 * Holds a page button's text, raising property-changed when it is set, and exposes the shared
 * button style for binding.
 */
using System;

using GalaSoft.MvvmLight;

using Xamarin.Forms;

namespace GenericApp.ViewModel
{
    public class PageButtonViewModel : ViewModelBase
    {       
        #region Backing Variables

        private String _text;

        #endregion

        #region Properties

        public Style ButtonStyle
        {
            get { return Factory.UiSettings.ButtonStyle; }
        }

        public String Text
        {
            get { return _text; }
            set { Set(() => Text, ref _text, value); }
        }
        #endregion
    }
}
