/*
 * Drives a drop-down answer. Setting Question fills Items with the scale labels and selects the
 * first, and each selection stores the matching scale value as the answer. For routing questions,
 * each selection also sends "EnableTextControl" to show or hide a follow-up text field.
 */
using System;
using System.Linq;
using SurveyEngine.Models;
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;
using SurveyEngine.Models.Questions;

namespace GenericApp.ViewModel
{
    public class DropDownBoxViewModel : ViewModelBase
    {
        private Question _question;

        public Question Question
        {
            get { return _question; }
            set
            {
                _question = value;
                SetItems();
            }
        }

        /// <summary>
        /// First throws if the question has no scales. The selection it sets runs the full setter,
        /// so the answer and routing message exist before the user picks anything.
        /// </summary>
        void SetItems()
        {
            Items = new ObservableCollection<string>();
            foreach (var scale in Question.Scales)
            {
                Items.Add(scale.Label);
            }

            SelectedItemm = Items.First();
        }

        private ObservableCollection<string> _items;

        public ObservableCollection<string> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        private string _selectedItem;

        public string SelectedItemm
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
                RaisePropertyChanged(() => SelectedItemm);
                // The scale is matched by label, so with duplicate labels the first one wins, and
                // a label not in Scales throws.
                Question.Answer = Question.Scales.First(s => s.Label == value).value.ToString();

                if(Question.CommentType == "Routing")
                {
                    //Scale for routing to free text box            //comment could be 2,textbox4 or 9,textbox9
                    string routingScale = Question.Comment.Split(',')[0];
                    // A comment without a comma throws IndexOutOfRangeException here. With comment
                    // "2,textbox4" and answer "9", showControl is false and the message is
                    // "textbox4,False".
                    string routingQuestion = Question.Comment.Split(',')[1];
                    bool showControl = routingScale == Question.Answer;
                    SurveyEngine.CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter EnableTextControl called in DropDownBoxViewModel.");
                    Xamarin.Forms.MessagingCenter.Send<DropDownBoxViewModel, string>(this, "EnableTextControl", $"{routingQuestion},{showControl.ToString()}");
                }
            }
        }
    }
}
