/*
 * Backs a vertical list of answer options for one survey Question: Values supplies the option
 * texts, and the index selected in the view is written into the question's Answer as a string.
 * QuestionText, FontSize, Values and SelectedIndex raise change notifications so bound views
 * refresh, while Question and ScalesGrid are plain properties.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using SurveyEngine.Models.Questions;
using Xamarin.Forms;
using GalaSoft.MvvmLight;
using SurveyEngine;
using Acr.UserDialogs;
using Plugin.Settings;

namespace GenericApp.ViewModel
{
    public class RadioButtonListVerticalViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        private string _questionText;
        private int _fontSize;
        private List<string> _values;
        private int _selectedIndex;



        public Style LabelStyle
        {
            get { return Factory.UiSettings.LabelStyleNormal; }
        }

        public Question Question { get; set; }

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

        public List<string> Values
        {
            get { return _values; }
            set
            {
                _values = value;
                RaisePropertyChanged(() => Values);
            }
        }

        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                _selectedIndex = value;
                
                // An index of -1 means nothing is selected, so clearing the selection keeps the
                // previous answer. Any other index, for example 2, stores "2", which needs
                // Question to be assigned first.
                if(value != -1)
                {
                    Question.Answer = value.ToString();
                }
                
                RaisePropertyChanged(() => SelectedIndex);
            }
        }

    }
}
