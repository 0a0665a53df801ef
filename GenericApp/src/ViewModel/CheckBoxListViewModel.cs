/*
 * Turns a checkbox-style question into a list of item view models for binding, ordered by
 * QuestionId. Setting Question is the only step that fills QuestionText and CheckBoxItems.
 */
namespace GenericApp.ViewModel
{
    using System.Collections.ObjectModel;
    using System.Linq;

    using GalaSoft.MvvmLight;

    using SurveyEngine.Models.Questions;

    using Xamarin.Forms;

    public class CheckBoxListViewModel : ViewModelBase
    {
        private Question _question;

        public Style LabelStyle
        {
            get
            {
                return Factory.UiSettings.LabelStyleNormal;
            }
        }

        public Question Question
        {
            get
            {
                return this._question;
            }

            set
            {
                this._question = value;
                // A null value fails here before anything else changes, although _question has
                // already been replaced.
                this.QuestionText = value.Text;
                this.CheckBoxItems = new ObservableCollection<CheckBoxItemViewModel>();
                // A Stomache supplies its own items, and any other question is cast to
                // CheckBoxList; a type that is neither gives null here and fails on the OrderBy
                // call.
                var orderedQuestions = Question is Stomache ? (Question as Stomache).CheckBoxItems.OrderBy(q => q.QuestionId) : (Question as CheckBoxList).CheckBoxItems.OrderBy(q => q.QuestionId);
                foreach (var item in orderedQuestions)
                {
                    // Each item view model wraps one child question in the sorted order.
                    var checkBox = new CheckBoxItemViewModel { Question = item };
                    this.CheckBoxItems.Add(checkBox);
                }
            }
        }

        public string QuestionText { get; set; }

        public ObservableCollection<CheckBoxItemViewModel> CheckBoxItems { get; set; }
    }
}
