/*
 * Builds the Xamarin.Forms layout for one survey page from a list of Question objects and decides
 * when its navigation buttons are enabled. Assigning Questions runs CreateViews, which walks the
 * questions in QuestionId order and hands each one to a handler chosen by its ControlType. Each
 * handler adds views to Grid, or to the shared horizontal ButtonsAtEndOfPage row, and records the
 * questions and buttons that take part in answer gating. CheckButtonEnabled reads the Answer of
 * each tracked question and switches the tracked buttons on or off. It runs after every build and
 * whenever a MessagingCenter message arrives. Button clicks send StartPage, StartPageWithoutSaving
 * or ShowMainView messages, and Dispose clears the tracking lists and removes both subscriptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GalaSoft.MvvmLight;
using GenericApp.UI;
using GenericApp.ViewModel;
using GenericApp.Views;
using SurveyEngine;
using SurveyEngine.Database.Model;
using SurveyEngine.Models;
using SurveyEngine.Models.Questions;
using Xamarin.Forms;
using ControlType = SurveyEngine.Models.Questions.ControlType;
using Label = Xamarin.Forms.Label;

namespace GenericApp.ViewModel 
{
	/// <summary>
	/// Subscribes to MessagingCenter in its constructor, so Dispose must be called to remove those
	/// subscriptions when the page goes away.
	/// </summary>
	public class PageViewModel : ViewModelBase, IDisposable
	{
		/// <summary>
		/// Filled by CreateTextControl and searched by the EnableTextControl handler, which matches
		/// entries by Question.QuestionId.
		/// </summary>
		private readonly List<TextBoxViewModel> _textBoxViewModels = new List<TextBoxViewModel>();
		/// <summary>
		/// Filled in CreateGroupControl, and every entry gets its SelectedItemm setter run again at
		/// the end of each group build.
		/// </summary>
		private readonly List<DropDownBoxViewModel> _dropDownBoxViewModels = new List<DropDownBoxViewModel>();
		/// <summary>
		/// The buttons switched on and off by enableButtons. These are timed-page group buttons and
		/// group page buttons whose Text is not "annuleren"; other buttons are never disabled.
		/// </summary>
		private readonly List<Button> _buttonsToCheck = new List<Button>();
		/// <summary>
		/// The questions whose Answer CheckButtonEnabled inspects, and only those with
		/// CheckIsEnabled set are counted. For checkbox lists and stomach-ache controls the
		/// individual items are stored here, not the parent question.
		/// </summary>
		private readonly List<Question> _questionsToCheck = new List<Question>();
		private List<Question> _questions;

		public PageViewModel()
		{
            CustomLogging.Log(AppSettings.GetInstance().SubjectId, "Constructor PageViewModel called");
			// The payload is "questionId,flag", for example "12,True", which enables every tracked
			// text box for question 12. Any flag other than the exact string "True" disables them.
			// A non-numeric id makes Convert.ToInt32 throw FormatException, and a payload without
			// a comma throws IndexOutOfRangeException.
			MessagingCenter.Subscribe(this,
                "EnableTextControl",
				(DropDownBoxViewModel p, string e) =>
				{
                    CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter EnableTextControl received in PageViewModel,  MessagingCenter.Subscribe<DropDownBoxViewModel, string>(this, EnableTextControl)");
					var questionId = Convert.ToInt32(e.Split(',')[0]);
					foreach (var textBoxViewModel in _textBoxViewModels)
					{
						if (textBoxViewModel.Question.QuestionId == questionId)
						{
							textBoxViewModel.IsEnabled = e.Split(',')[1] == "True";
							// Copying the enabled state into CheckIsEnabled removes a disabled
							// text box from the gating check, so an empty disabled field no longer
							// blocks the buttons.
							textBoxViewModel.Question.CheckIsEnabled = textBoxViewModel.IsEnabled;
						}
					}
					CheckButtonEnabled("and");
				});

			// The string payload is passed to CheckButtonEnabled unchanged as the operator, so the
			// sender chooses between "and" and "or".
			MessagingCenter.Subscribe(this,
                "CheckIsAnswered",
				(Question p, string e) =>
                {
                    CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter CheckIsAnswered received in PageViewModel,  MessagingCenter.Subscribe<Question, string>(this, CheckIsAnswered)");
                    CheckButtonEnabled(e);
				});
		}

		public List<Question> Questions
		{
			get { return _questions; }
			// Each assignment rebuilds the whole page. Assigning null makes the OrderBy in
			// CreateViews throw ArgumentNullException.
			set
			{
				_questions = value;
				CreateViews();
			}
		}
		/// <summary>
		/// Replaced by a new instance on every CreateViews call, so any reference taken before a
		/// rebuild points to the old layout.
		/// </summary>
		public Grid Grid { get; set; }
		/// <summary>
		/// Created lazily by CreateButtonsAtEndOfPageStackLayout and shared by radio-button lists
		/// and button groups, so their buttons end up in one horizontal row.
		/// </summary>
		public StackLayout ButtonsAtEndOfPage { get; set; }
		public StackLayout ButtonsVerticalRadioButtonList { get; set; }

		private void CreateViews()
		{
			// A fresh Grid starts with a single star-height row. Views added without Grid.SetRow
			// sit in row 0.
			Grid = new Grid { Padding = new Thickness(0), VerticalOptions = LayoutOptions.FillAndExpand };
			Grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

			var rowIndex = 0;
			// Label, TextBox and inline Group handlers share this one StackLayout, so consecutive
			// inputs stack vertically in a single container that is added to Grid only once.
			StackLayout stackLayout = null;
			// Ordering by QuestionId fixes the visual order independent of list order. A
			// ControlType with no case below produces no view.
			var questionsOrderedById = Questions.OrderBy(q => q.QuestionId);
            foreach (var question in questionsOrderedById)
            {
                switch (question.ControlType)
                {
                    case ControlType.BristolChart:
                        HandleBristolChart(question);
                        break;
                    case ControlType.Label:
                        stackLayout = HandleLabel(stackLayout, question);
                        break;
                    case ControlType.Table:
                        HandleTable(question);
                        break;
                    case ControlType.CheckBoxList:
                        HandleCheckBoxList(question);
                        break;
                    case ControlType.VPSS:
                        HandleVPSS(question);
                        break;
                    case ControlType.StomachAche:
                        HandleStomachAche(question);
                        break;
                    case ControlType.Group:
                        stackLayout = HandleGroup(question, stackLayout, rowIndex);
                        break;
                    case ControlType.TextBox:
                        stackLayout = HandleTextBox(stackLayout, question);
                        break;
                    case ControlType.ClickableSlider:
                        HandleClickableSlider(question);
                        break;
                    case ControlType.RadioButtonList:
                        // Only the RadioButtonList, PageButton and Image handlers add grid rows
                        // and advance rowIndex; every other handler places its view in the default
                        // row.
                        rowIndex = HandleRadioButtonList(question, rowIndex);
                        break;
                    case ControlType.RadioButtonListVertical:
                        HandleRadioButtonListVertical(question); 
                        break;
                    case ControlType.PageButton:
                        rowIndex = HandlePageButton(question, rowIndex);
                        break;
                    case ControlType.Image:
                        rowIndex = HandleImage(question, rowIndex);
                        break;
                }
            }
			// Sets the initial button state. With nothing tracked the "and" check stays true, so
			// the buttons start enabled; if any tracked question has an empty Answer, they start
			// disabled.
			CheckButtonEnabled("and");
		}

        private void HandleBristolChart(Question question)
        {
            // The chart goes into row 0, and its question joins the gating list, so an unanswered
            // chart keeps the buttons disabled.
            var viewModel = new BristolChartViewModel { Question = question };
            var bristolChartView = new BristolChartView {BindingContext = viewModel};
            Grid.Children.Add(bristolChartView);
            _questionsToCheck.Add(question);
        }

        private int HandleImage(Question question, int rowIndex)
		{
            Grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
		    var model = new SimpleImageViewModel();

            // The cast throws InvalidCastException if a question marked as Image is not a
            // SurveyEngine Image.
            var imageFileName = ((SurveyEngine.Models.Questions.Image) question).ImageFileName;
            var extension = Path.GetExtension(imageFileName);
            // Builds the tablet variant name by inserting "_large" before the extension, for
            // example "scale.png" becomes "scale_large.png". Android tablets get the large file,
            // while Android phones and iOS get the plain name.
            var imageFileNameLarge = Path.GetFileNameWithoutExtension(imageFileName) + "_large" + extension;
            var imageFileNameToPlace = string.Empty;

            Device.OnPlatform(() =>
            // iOS
            {
                imageFileNameToPlace = imageFileName;
            },
            () =>
            // Android
            {
                imageFileNameToPlace = Device.Idiom == TargetIdiom.Phone ? imageFileName : imageFileNameLarge;
            });
            

	        model.ImageFileName = imageFileNameToPlace;
            model.Question = question;

		    var view = new SimpleImageView {BindingContext = model};
		    // The post-increment places the view at the current row and returns the next one. For
		    // example, a call with 0 puts the image in row 0 and returns 1.
		    Grid.SetRow(view, rowIndex++);
		    Grid.Children.Add(view);
		    return rowIndex;
		}

        private int HandlePageButton(Question question, int rowIndex)
		{
            // Shows only the question text. No click handler is attached here, and the view is not
            // tracked for gating.
            Grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
		    var model = new PageButtonViewModel();

            model.Text = question.Text;

		    var view = new PageButtonView { BindingContext = model };
		    Grid.SetRow(view, rowIndex++);
		    Grid.Children.Add(view);
		    return rowIndex;
		}

        private void HandleRadioButtonListVertical(Question question)
		{
		    var viewModel = new RadioButtonListVerticalViewModel
		    {
		        Question = question,
		        QuestionText = question.Text,
		        FontSize = 20,
		        Values = new List<string>()
		    };

            foreach (var possibleAnswer in question.Scales)
            {
                viewModel.Values.Add(possibleAnswer.Label);
            }
		    var view = new RadioButtonListVerticalView { BindingContext = viewModel };

		    // Reaches into the view tree, which must be a Grid whose second child is a ScrollView
		    // containing a BindableRadioGroup. Any change to that layout breaks the cast with a
		    // null reference or an invalid cast.
		    var radioGroup = (BindableRadioGroup)((((view.Content as Grid).Children[1] as ScrollView)).Content);

		    radioGroup.CheckedChanged += BindableRadioGroup_CheckedChanged;
            // -1 means no option is selected when the page opens.
            viewModel.SelectedIndex = -1;
		    Grid.Children.Add(view);
		    _questionsToCheck.Add(question);
		}

        void BindableRadioGroup_CheckedChanged(object sender, int e)
        {
            // A cleared selection (-1) disables every gated button directly, without looking at
            // answers. Any real selection re-runs the "and" check over the tracked answers
            // instead.
            if (e == -1)
            {
                enableButtons(false);
            }
            else
            {
                CheckButtonEnabled("and");
            }
        }

        /// <summary>
        /// Renders the question text in its own grid row and adds one answer button per scale to
        /// ButtonsAtEndOfPage. The text uses font size 15 on phones when the page also contains an
        /// image, and 20 otherwise.
        /// </summary>
        private int HandleRadioButtonList(Question question, int rowIndex)
		{
		    var viewModel = new RadioButtonListViewModel
		    {
		        QuestionText = question.Text
		    };

		    if (Questions.Any(q => q.ControlType == ControlType.Image) && Device.Idiom == TargetIdiom.Phone)
		    {
		        viewModel.FontSize = 15;
		    }
		    else
		    {
                viewModel.FontSize = 20;
            }


		    var view = new RadioButtonListView {BindingContext = viewModel};
			Grid.SetRow(view, rowIndex++);
			Grid.Children.Add(view);

            CreateButtonsAtEndOfPageStackLayout();
            foreach (var answer in question.Scales)
            {
                var button = new Button { Style = Factory.UiSettings.ButtonStyle, Text = answer.Label };
                // A scale with value 0 routes to the "no" handler, which reads the second '$'
                // field of the question Comment. Every other value routes to the handler that
                // reads the first field. These buttons are not gated.
                if (answer.value == 0)
                {
                    button.Clicked += ButtonRadioButtonListClickedValueNo;
                }
                else
                {
                    button.Clicked += RadioButtonClickedValue1;
                }
                ButtonsAtEndOfPage.Children.Add(button);
            }

		    return rowIndex;
		}

        private void HandleClickableSlider(Question question)
        {
            var viewModel = new ClickableSliderViewModel
            {
                QuestionText = question.Text,
                Question = question
            };

            // Gives each scale an equal star column, so a five-point scale gets five equal-width
            // item views in columns 0 to 4.
            var scales = question.Scales;
            var scalesGrid = new Grid { ColumnDefinitions = new ColumnDefinitionCollection() };
            foreach (var scale in scales)
            {
                scalesGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            }
            var clickableSliderItemViewModels = new List<ClickableSliderItemViewModel>();
			var i = 0;
            foreach (var scale in scales)
            {
				// Every item view model gets the parent view model, which holds the full list of
				// items once the loop finishes.
				var itemViewModel = new ClickableSliderItemViewModel (viewModel, scale);
				clickableSliderItemViewModels.Add (itemViewModel);

				var clickableSliderItemView = new ClickableSliderItemView { BindingContext = itemViewModel };
                Grid.SetColumn(clickableSliderItemView, i);
                scalesGrid.Children.Add(clickableSliderItemView);

                i++;
            }
            viewModel.ScalesStackGrid = scalesGrid;
		    viewModel.ClickableSliderItemViewModels = clickableSliderItemViewModels;


            #region Labels
            // The cast throws if the question is not a ClickableSlider.
            var labels = ((ClickableSlider)question).Labels;

            var labelsGrid = new Grid { ColumnDefinitions = new ColumnDefinitionCollection() };

            foreach (var label in labels)
            {
                // A "." entry takes no column and gets no label. For labels ["Low", ".", "High"]
                // this gives two columns, with "Low" at column 0 aligned Start and "High" at
                // column 1 aligned End.
                if (label != ".")
                {
                    labelsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                }
            }

            var j = 0;
            foreach (var label in labels)
            {
                if (label != ".")
                {
                    var labelControl = new Label
                    {
                        Style = question.AnswerFontSize == FontSize.Medium
                        ? Factory.UiSettings.LabelStyleMedium
                        : Factory.UiSettings.LabelStyleNormal,
                        Text = label,
                        HorizontalOptions = LayoutOptions.Center
                    };
                    if (j == 0)
                    {
                        labelControl.HorizontalOptions = LayoutOptions.Start;
                    }
                    // The count of real labels is recomputed on every pass. With a single real
                    // label both tests match, and End wins because it is assigned second.
                    if (j == labels.Count(l => l != ".")-1)
                    {
                        labelControl.HorizontalOptions = LayoutOptions.End;
                    }
                    Grid.SetColumn(labelControl, j);
                    labelsGrid.Children.Add(labelControl);
                    j++;
                }
            }
            viewModel.LabelsGrid = labelsGrid;
            #endregion
            
            var view = new ClickableSliderView {BindingContext = viewModel};
            Grid.Children.Add(view);
			_questionsToCheck.Add (question);
        }

		private StackLayout HandleTextBox(StackLayout stackLayout, Question question)
        {
            stackLayout = InitializeStackLayout(stackLayout);

            // A "Date" question gets a date picker capped at the current moment and is not added
            // to the gating list, so it never blocks the buttons. Every other data type becomes a
            // tracked text box.
            if (question.DataType == "Date")
			{
				var viewModel = new DateViewModel {Text = question.Text, Question = question, MaximumDate = DateTime.Now, Date = DateTime.Now};
				var dateView = new DateView { BindingContext = viewModel};
				stackLayout.Children.Add(dateView);
			}
			else
			{
				var textBoxView = CreateTextControl(question);
				stackLayout.Children.Add(textBoxView);
				_questionsToCheck.Add(question);
			}

            return stackLayout;
        }

        /// <summary>
        /// Groups not shown as end-of-page buttons become an inline row of inputs. Otherwise each
        /// sub-question, in QuestionId order, becomes a button in ButtonsAtEndOfPage.
        /// </summary>
        private StackLayout HandleGroup(Question question, StackLayout stackLayout, int rowIndex)
        {
            if (question.DisplayType != DisplayType.ButtonsAtEndOfPage)
            {
                CreateGroupControl((Group)question, ref stackLayout, rowIndex);
            }
            else
            {
                CreateButtonsAtEndOfPageStackLayout();
                foreach (var groupQuestion in ((Group)question).GroupQuestions.OrderBy(gq => gq.QuestionId))
                {
                    // The button caption comes from the translation table by QuestionId, not from
                    // groupQuestion.Text.
                    var text = TRANSLATION.GetText(groupQuestion.QuestionId, TRANSLATION.TranslationType.AnswerText);
                    var button = new Button
                    {
                        Style = Factory.UiSettings.ButtonStyle,
                        WidthRequest = ButtonsAtEndOfPage.Width/2,
                        MinimumWidthRequest = ButtonsAtEndOfPage.Width/2,
                        Text = text
                    };

                    // Three button kinds exist here. A PageButton with Comment "Main" opens the
                    // main view and is never gated. A "TimedPage" comment picks its target by
                    // survey day and is gated. Any other Comment must be a page number.
                    if (groupQuestion.ControlType == ControlType.PageButton && groupQuestion.Comment == "Main")
                    {
                        button.Clicked += OnButtonOnClickedInGroupQuestion;
                    }
                    else if (groupQuestion.CommentType == "TimedPage")
                    {
                        var comment = groupQuestion.Comment;
                        // The target page is computed once, when the view is built, using the
                        // survey day at that moment, not at click time.
                        var nextPageId = GetNextPageIdForComment(comment);

                        button.Clicked += (a, d) => OnButtonTimedPageClicked(groupQuestion, nextPageId);
                        _buttonsToCheck.Add(button);
                    }
                    else
                    {
                        // Convert.ToInt32 throws FormatException when Comment is not an integer,
                        // which aborts the whole page build.
                        var pageToShow = Convert.ToInt32(groupQuestion.Comment);
                        button.Clicked += (a, d) =>
                                          {
                                              // The choice between starting a page with or without
                                              // saving compares the translated caption in lower
                                              // case. Whether the button is gated compares
                                              // groupQuestion.Text instead.
                                              if (button.Text.ToLower() == "annuleren")
                                              {
                                                  OnButtonAtEndOfPageClickedAnnuleren(groupQuestion, pageToShow);
                                              }
                                              else
                                              {
                                                  OnButtonAtEndOfPageClicked(groupQuestion, pageToShow);
                                              }
                                          };
                        if (groupQuestion.Text.ToLower() != "annuleren")
                        {
                            _buttonsToCheck.Add(button);
                        }
                    }
                    
                    ButtonsAtEndOfPage.Children.Add(button);
                }
            }

            return stackLayout;
        }

        /// <summary>
        /// The comment has the form "default;days,page[;days,page[;days,page]]", with days
        /// separated by colons. For example, "5;1:2:3,7;4,9" on survey day 4 starts at 5, finds no
        /// match in the first rule, then matches day 4 in the second rule and returns 9. Later
        /// matching rules override earlier ones, and segments after the fourth are ignored.
        /// </summary>
        private static int GetNextPageIdForComment(string comment)
        {
            // At least two ';' segments are required, or the index [1] below throws
            // IndexOutOfRangeException. Non-numeric days or pages throw FormatException.
            var nextPageId = Convert.ToInt32(comment.Split(';')[0]);
            if (comment.Split(';')[1].Split(',')[0].Split(':').ToList().Any(d => Convert.ToInt32(d) == Factory.TimeLine.DayOfSurvey))
            {
                nextPageId = Convert.ToInt32(comment.Split(';')[1].Split(',')[1]);
            }
            if (comment.Split(';').Length > 2)
            {
                if (comment.Split(';')[2].Split(',')[0].Split(':').ToList().Any(d => Convert.ToInt32(d) == Factory.TimeLine.DayOfSurvey))
                {
                    nextPageId = Convert.ToInt32(comment.Split(';')[2].Split(',')[1]);
                }
            }
            if (comment.Split(';').Length > 3)
            {
                var hasTimeLineForWinter = comment.Split(';')[3];
                if (hasTimeLineForWinter.Split(',')[0].Split(':').ToList().Any(d => Convert.ToInt32(d) == Factory.TimeLine.DayOfSurvey))
                {
                    nextPageId = Convert.ToInt32(hasTimeLineForWinter.Split(',')[1]);
                }
            }
            return nextPageId;
        }

        private void HandleStomachAche(Question question)
		{
		    var viewModel = new CheckBoxListViewModel
            {
                Question = question
            };

            var view = new StomachAcheView { BindingContext = viewModel };
            Grid.Children.Add(view);

            // Each checkbox item is tracked separately, so under "and" every item needs a
            // non-empty Answer before the buttons enable.
            foreach (var item in ((Stomache) question).CheckBoxItems)
            {
                _questionsToCheck.Add(item);
            }
		}

        private void HandleVPSS(Question question)
        {
            // A VPSS wraps an inner RadioButtonList. The inner question carries the answer and is
            // the one tracked, and its options come from PossibleAnswers rather than Scales.
            var viewModel = new RadioButtonListVerticalViewModel
            {
                Question = ((VPSS)question).Question,
                QuestionText = ((VPSS)question).Text,
                FontSize = 20,
                Values = new List<string>(),
            };
            viewModel.Values = new List<string>();
            foreach (var possibleAnswer in (((VPSS)question).Question as RadioButtonList).PossibleAnswers)
            {
                viewModel.Values.Add(possibleAnswer.Label);
            }
            viewModel.SelectedIndex = -1;

            var view = new VPSSView { BindingContext = viewModel };
			
            Grid.Children.Add(view);

		    // Walks a deeper view tree than the plain vertical list. The VPSSView Grid's second
		    // child is the RadioButtonListVerticalView, whose own Grid's second child is the
		    // ScrollView holding the radio group.
		    var radioGroup = (BindableRadioGroup) ((((view.Content as Grid).Children[1] as RadioButtonListVerticalView).Content as Grid).Children[1] as ScrollView).Content;
		    radioGroup.CheckedChanged += BindableRadioGroup_CheckedChanged;

			_questionsToCheck.Add (viewModel.Question);
        }

        private void HandleCheckBoxList(Question question)
		{
		    var viewModel = new CheckBoxListViewModel
		    {
		        Question = question
		    };

		    var view = new CheckBoxListView { BindingContext = viewModel };
            Grid.Children.Add(view);

            // As with stomach ache, every item is gated on its own.
            foreach (var checkBoxListItem in ((CheckBoxList)question).CheckBoxItems)
            {
                _questionsToCheck.Add(checkBoxListItem);
            }
		}

        private void HandleTable(Question question)
		{
		    var viewModel = new TableViewModel
		    {
		        Question = question
		    };

		    // Tables are not added to the gating list, so they never affect the buttons.
		    var view = new Views.TableView { BindingContext = viewModel };
		    Grid.Children.Add(view);
		}

        private StackLayout HandleLabel(StackLayout stackLayout, Question question)
        {

            // Joins the shared vertical stack, so labels and text boxes that follow one another
            // appear together.
            stackLayout = InitializeStackLayout(stackLayout);

            var viewModel = new LabelViewModel
            {
                Text = question.Text,
                Question = question
            };

            var labelView = new LabelView { BindingContext = viewModel };
            stackLayout.Children.Add(labelView);
            return stackLayout;
        }

		private void OnButtonAtEndOfPageClickedAnnuleren(Question groupQuestion, int pageToShow)
		{
            // The page key is SubjectId, SurveyId, SurveyId, page number and SurveyId joined with
            // '$'. For subject "S1", survey 3 and page 8 this gives "S1$3$3$8$3". The only
            // difference from OnButtonAtEndOfPageClicked is the message name.
            var pageToStart = AppSettings.GetInstance().SubjectId + "$" + groupQuestion.SurveyId + "$" + groupQuestion.SurveyId + "$" + pageToShow + "$" + groupQuestion.SurveyId;
            CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter StartPageWithoutSaving called in OnButtonAtEndOfPageClicked, PageViewModel, pageToStart: " + pageToStart);
            MessagingCenter.Send(this, "StartPageWithoutSaving", pageToStart);
		}

		private void OnButtonAtEndOfPageClicked(Question groupQuestion, int pageToShow)
		{
            var pageToStart = AppSettings.GetInstance().SubjectId + "$" + groupQuestion.SurveyId + "$" + groupQuestion.SurveyId + "$" + pageToShow + "$" + groupQuestion.SurveyId;
            CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter StartPage called in OnButtonAtEndOfPageClicked, PageViewModel, pageToStart: " + pageToStart);
            MessagingCenter.Send(this, "StartPage", pageToStart);
		}

        private void OnButtonTimedPageClicked(Question groupQuestion, int nextPageId)
        {
            var pageToStart = AppSettings.GetInstance().SubjectId + "$" + groupQuestion.SurveyId + "$" + groupQuestion.SurveyId + "$" + nextPageId + "$" + groupQuestion.SurveyId;
            CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter StartPage called in OnButtonTimedPageClicked, PageViewModel, pageToStart: " + pageToStart);
            MessagingCenter.Send(this, "StartPage", pageToStart);
        }

        private void OnButtonOnClickedInGroupQuestion(object sender, EventArgs args)
        {
            CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter ShowMainView called in OnButtonOnClickedInGroupQuestion, PageViewModel");
            MessagingCenter.Send(this, "ShowMainView");
        }

        /// <summary>
        /// Handles the first RadioButtonList on the page only, because both branches return. It
        /// stores "1" as the Answer, then reads the first '$' field of the Comment. With Comment
        /// "Main$12" it shows the main view; with "4$12" it starts page 4.
        /// </summary>
        private void RadioButtonClickedValue1(object sender, EventArgs eventArgs)
        {
            foreach (var question in Questions)
            {
                if (question.ControlType == ControlType.RadioButtonList)
                {
                    question.Answer = 1.ToString();
                    if (question.Comment.Split('$')[0] == "Main")
                    {
                        MessagingCenter.Send(this, "ShowMainView");
                        return;
                    }
                    else
                    {
                        var pageToShow1 = Convert.ToInt32(question.Comment.Split('$')[0]);
                        var pageToStart = AppSettings.GetInstance().SubjectId + "$" + question.SurveyId + "$" + question.SurveyId + "$" + pageToShow1 + "$" + question.SurveyId;
                        CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter StartPage called in RadioButtonClickedValue1, PageViewModel, pageToStart: " + pageToStart);
                        MessagingCenter.Send(this, "StartPage", pageToStart);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Stores "0" and uses the second '$' field of the Comment. For a "TimedPage" comment that
        /// field is itself a timed rule string, for example "3$5;1:2,7". Otherwise the field is
        /// "Main" or a page number, so "3$Main" returns to the main view.
        /// </summary>
        private void ButtonRadioButtonListClickedValueNo(object sender, EventArgs eventArgs)
        {
            foreach (var question in Questions)
            {
                if (question.ControlType == ControlType.RadioButtonList)
                {
                    question.Answer = 0.ToString();
                    if (question.CommentType == "TimedPage")
                    {
                        int nextPageId = GetNextPageIdForComment(question.Comment.Split('$')[1]);
                        var pageToStart = AppSettings.GetInstance().SubjectId + "$" + question.SurveyId + "$" + question.SurveyId + "$" + nextPageId + "$" + question.SurveyId;
                        CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter StartPage called in ButtonRadioButtonListClickedValueNo (TimedPage), PageViewModel, pageToStart: " + pageToStart);
                        MessagingCenter.Send(this, "StartPage", pageToStart);
                        return;
                    }
                    else
                    {
                        if (question.Comment.Split('$')[1] == "Main")
                        {
                            MessagingCenter.Send(this, "ShowMainView");
                            return;
                        }
                        else
                        {
                            var pageToShow2 = Convert.ToInt32(question.Comment.Split('$')[1]);
                            var pageToStart = AppSettings.GetInstance().SubjectId + "$" + question.SurveyId + "$" + question.SurveyId + "$" + pageToShow2 + "$" + question.SurveyId;
                            CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter StartPage called in ButtonRadioButtonListClickedValueNo, PageViewModel, pageToStart: " + pageToStart);
                            MessagingCenter.Send(this, "StartPage", pageToStart);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates the shared vertical stack on the first call only and adds it to Grid at that
        /// point. Later calls return the same instance.
        /// </summary>
        private StackLayout InitializeStackLayout(StackLayout stackLayout)
        {
            if (stackLayout == null)
            {
                stackLayout = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    Padding = new Thickness(10)
                };
                Grid.Children.Add(stackLayout);
            }
            return stackLayout;
        }

        /// <summary>
        /// Registers the view model so EnableTextControl can find it, but leaves adding the
        /// question to the gating list to the callers. "Number" gets a numeric keyboard, and a
        /// "PlaceHolderText" comment type turns the Comment into placeholder text.
        /// </summary>
        private TextBoxView CreateTextControl(Question question)
        {
            var viewModel = new TextBoxViewModel { Question = question };
            _textBoxViewModels.Add(viewModel);

            viewModel.KeyBoard = Keyboard.Default;
            if (question.DataType == "Number")
            { 
                viewModel.KeyBoard = Keyboard.Numeric;
            }

            if (question.CommentType == "PlaceHolderText")
            {
                viewModel.PlaceHolderText = question.Comment;
            }
            var textBoxView = new TextBoxView { BindingContext = viewModel };

            return textBoxView;
        }

        /// <summary>
        /// stackLayout is passed by ref so that a stack created here is the one CreateViews keeps
        /// using. Each group adds a new inner Grid with one star column per TextBox or DropDownBox.
        /// Other sub-question types add nothing and do not advance the column index.
        /// </summary>
        private void CreateGroupControl(Group question, ref StackLayout stackLayout, int rowIndex)
        {
            stackLayout = InitializeStackLayout(stackLayout);

            var outer = new Grid();
            stackLayout.Children.Add(outer);

            var i = 0;
            foreach (var groupQuestion in question.GroupQuestions)
            {
                switch (groupQuestion.ControlType)
                {
                    case ControlType.TextBox:
                        outer.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                        var textBoxView = CreateTextControl(groupQuestion);
                        Grid.SetColumn(textBoxView, i);
                        Grid.SetRow(outer, rowIndex);
                        outer.Children.Add(textBoxView);
                        i++;

                        _questionsToCheck.Add(groupQuestion);
                        break;
                    case ControlType.DropDownBox:
                        outer.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                        var viewModel = new DropDownBoxViewModel();
						viewModel.Question = groupQuestion;
                        _dropDownBoxViewModels.Add(viewModel);
                        var dropDownBoxView = new DropDownBoxView { BindingContext = viewModel };               
                        Grid.SetColumn(dropDownBoxView, i);
                        Grid.SetRow(outer, rowIndex);
                        outer.Children.Add(dropDownBoxView);
                        i++;

                        _questionsToCheck.Add(groupQuestion);
                        break;
               }
            }

            // Runs the SelectedItemm setter of every drop-down collected so far with its own
            // current value. This includes drop-downs from groups built earlier.
            foreach (var dropDownBoxViewModel in _dropDownBoxViewModels)
            {
                dropDownBoxViewModel.SelectedItemm = dropDownBoxViewModel.SelectedItemm;
            }
        }

        private void CreateButtonsAtEndOfPageStackLayout()
        {
            // The ?? operator creates the row only once, so every radio list and button group on
            // the page appends to the same horizontal row.
            ButtonsAtEndOfPage = ButtonsAtEndOfPage ?? new StackLayout
            {
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(10)
            };
        }

        /// <summary>
        /// With "and" the result starts true and stays true only if every tracked, enabled question
        /// has a non-empty Answer; answers "x" and "" give false. With "or" it starts false and
        /// becomes true if any Answer is exactly "True". Any other operator starts true and can
        /// only stay true. An empty list gives true for "and" and false for "or".
        /// </summary>
        private void CheckButtonEnabled(string checkOperator)
        {
            var buttonEnabled = checkOperator != "or";

            foreach (var question in _questionsToCheck.Where(q => q.CheckIsEnabled))
            {
                if (checkOperator == "and")
                {
                    buttonEnabled &= !String.IsNullOrEmpty(question.Answer);
                }
                else 
                {
                    buttonEnabled |= !String.IsNullOrEmpty(question.Answer) && question.Answer == "True";
                }
            }

            enableButtons(buttonEnabled);
        }

        /// <summary>
        /// Sets the same state on every gated button; buttons that are not tracked are left as they
        /// are.
        /// </summary>
        private void enableButtons(bool enabled)
        {
            foreach (var button in _buttonsToCheck)
            {
                button.IsEnabled = enabled;
            }
        }

        /// <summary>
        /// Clears the tracking lists and removes both MessagingCenter subscriptions, which stops
        /// further EnableTextControl and CheckIsAnswered handling. Grid and ButtonsAtEndOfPage are
        /// left as they are.
        /// </summary>
        public void Dispose()
        {
            CustomLogging.Log(AppSettings.GetInstance().SubjectId, "Dispose PageViewModel");
            _textBoxViewModels.Clear();
            _dropDownBoxViewModels.Clear();
            _buttonsToCheck.Clear();
            _questionsToCheck.Clear();
            MessagingCenter.Unsubscribe<DropDownBoxViewModel, string>(this, "EnableTextControl");
            MessagingCenter.Unsubscribe<Question, string>(this, "CheckIsAnswered");
            
        }
    }
}
