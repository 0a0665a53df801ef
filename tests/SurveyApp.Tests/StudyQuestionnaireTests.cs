using System;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GenericApp.ViewModel;
using GenericApp.Views;
using SurveyEngine;
using SurveyEngine.Database.Model;
using Xamarin.Forms;
using Xunit;

namespace SurveyApp.Tests
{
    /// <summary>
    /// The questionnaire that each study's main view starts (seeds in stubs/QuestionEngineService),
    /// taken as the app takes it: the image's command, BackgroundView's pages through the study's
    /// engine, the answer given and Volgende pressed, then the end (Ldot) and back to the main view.
    /// </summary>
    [Collection(QuestionEngineCollection.Name)]
    public class StudyQuestionnaireTests
    {
        private readonly QuestionEngineFixture _service;

        public StudyQuestionnaireTests(QuestionEngineFixture service)
        {
            _service = service;
        }

        /// <summary>
        /// The answer is stored under the engine's real ids (Persuade's survey 1 under its event 1,
        /// the others under the current event), and the current event (Persuade: today's screening
        /// day) is completed and its event action registered at the service. A Measure study's beep
        /// is open 10 minutes: the first of tomorrow's is moved to now.
        /// </summary>
        [Theory]
        [InlineData(Project.Fortitude, 4, 76, "StartSurvey2Command", "Had u vandaag buikpijn?", 0)]
        [InlineData(Project.Persuade, 2, 27, "StartSurvey1Command", "Heeft u vandaag uw medicijnen genomen?", 1)]
        [InlineData(Project.Measure, 3, 47, "StartSurvey1Command", "Voelt u zich op dit moment somber?", 0)]
        [InlineData(Project.MeasureLinaclotide, 5, 56, "StartSurvey1Command", "Voelt u zich op dit moment somber?", 0)]
        [InlineData(Project.MeasureDortebex, 6, 64, "StartSurvey1Command", "Voelt u zich op dit moment somber?", 0)]
        public void TheMainViewsQuestionnaireIsTakenToItsEndThroughTheStudysEngine(Project project, int studyId, int subjectId, string command, string question, int answerEventId)
        {
            using (Study.LogIn(project, studyId, subjectId))
            {
                var beep = SURVEY_PACKAGE_EVENT.GetItems().FirstOrDefault(e => e.SURVEY_PACKAGE_ID == 1 && e.STARTDATE.Date == DateTime.Today.AddDays(1));
                if (project != Project.Persuade && beep != null)
                {
                    (beep.STARTDATE, beep.ENDDATE) = (DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(9));
                    SURVEY_PACKAGE_EVENT.UpdateItem(beep);
                }
                var background = new BackgroundView();
                var content = background.FindByName<StackLayout>("content");
                background.SubscribeEvents();
                try
                {
                    var main = (MainViewModel)content.Children.Single().BindingContext;
                    ((RelayCommand)main.GetType().GetProperty(command).GetValue(main)).Execute(null);

                    var page = (PageViewModel)content.Children.Single().BindingContext;
                    Assert.Equal(question, page.Questions.First().Text);
                    var next = page.ButtonsAtEndOfPage.Children.OfType<Button>().Single();
                    Assert.False(next.IsEnabled);
                    TenderQuestionnaireTests.Descendants(page.Grid).OfType<BindableRadioGroup>().Single().SelectedIndex = 0;
                    ((IButtonController)next).SendClicked();

                    var end = (PageViewModel)content.Children.Single().BindingContext;
                    Assert.Equal("Ldot", end.Questions.First().CommentType);
                    ((IButtonController)end.ButtonsAtEndOfPage.Children.OfType<Button>().Single()).SendClicked();
                    Assert.Same(main, content.Children.Single().BindingContext);
                }
                finally
                {
                    background.UnSubscribeEvents();
                }

                var completed = Assert.Single(SURVEY_PACKAGE_EVENT.GetItems(), e => e.COMPLETED_SURVEYEVENT == 1);
                var eventId = answerEventId == 0 ? completed.SURVEY_PACKAGE_EVENT_ID : answerEventId;
                var answer = Assert.Single(QUESTION_VALUES.GetItems());
                Assert.Equal((1, 1, eventId, subjectId + "_11_" + eventId + "_1", "1"),
                    (answer.SURVEY_ID, answer.SURVEY_PACKAGE_ID, answer.SURVEY_PACKAGE_EVENT_ID, answer.KEY, answer.QUESTION_VALUE));
                Assert.Equal(new[] { completed.LDOT_SETFINISHED_EAID }, Study.Registered(_service, subjectId, completed.LDOT_SETFINISHED_EAID));
            }
        }
    }
}
