/*
 * Tests of the Tender questionnaires, run in two ways. Device tests drive a session from
 * TenderService.LogIn through text commands (Tap, Send, Item), each of which returns the screen as
 * text lines. They then check those lines, the service's databases through service.Rows, and the
 * device's own SQLite file through Local. Engine tests log in with Study.LogIn and call
 * Factory.Engine() directly, always in the order Reset, StartSurvey, then GetNextPage and
 * SaveQuestions. Both kinds check the answer keys built as subject_question_event_blockSequence.
 */
using System;
using System.IO;
using System.Linq;
using GenericApp;
using GenericApp.ViewModel;
using SurveyEngine;
using SurveyEngine.Database;
using SurveyEngine.Database.Model;
using SurveyEngine.Models;
using SurveyEngine.Models.Questions;
using Xamarin.Forms;
using Xunit;

namespace SurveyApp.Tests
{
    /// <summary>
    /// Tender's questionnaires (seed TENDER_ENQ_PRO.sql): the daily questionnaire (survey 100, pages
    /// 1-9), the medication list (survey 1) and the test questionnaire (survey 300), taken by subject 2,
    /// whose survey runs from today.
    /// </summary>
    [Collection(QuestionEngineCollection.Name)]
    public class TenderQuestionnaireTests
    {
        /// <summary>
        /// Fills in survey 100 page by page on the device. It then checks that completing it
        /// registers action 1101 on the service, stores every answer under package event 1, and
        /// marks that event completed.
        /// </summary>
        [Fact]
        public void TheDailyQuestionnaireTakenPageByPageIsStoredAndCompletesTheSurvey()
        {
            // Both the service and the session are disposed when the block ends, even when an
            // assertion throws.
            using (var service = new TenderService())
            using (var device = service.LogIn(2))
            {
                device.Tap("Naar het hoofdscherm");
                var screen = device.Tap("Ontlasting_avond.png");
                // The first page starts with Volgende disabled, because its required answers are
                // still empty.
                Assert.False(Enabled(screen, "Volgende"));
                // The tooltip shows up as an alert line in the screen text, and "ok" dismisses it
                // before the page takes input.
                Assert.Contains("alert: \"Voorbeeld\" \"Beantwoord de vragen over vandaag.\"", device.Tap("Tooltip.png"));
                device.Send("ok");

                // Item gives the index of the element whose screen line matches, and commands
                // address elements by that index. Typing 2 into the required number field is
                // enough to enable Volgende.
                Assert.True(Enabled(device.Send("type " + device.Item("placeholder \"bijv. 2\"") + " 2"), "Volgende"));
                // Choosing Anders adds an empty required entry, so Volgende goes back to disabled
                // until that entry is filled.
                screen = device.Send("pick " + device.Item("picker") + " Anders");
                Assert.Contains("entry \"\" placeholder \"Anders\"\n", screen);
                Assert.False(Enabled(screen, "Volgende"));
                Assert.True(Enabled(device.Send("type " + device.Item("placeholder \"Anders\"") + " bij de navel"), "Volgende"));

                // The next page holds check boxes, and Volgende stays disabled until one is
                // ticked.
                screen = device.Tap("button \"Volgende\"");
                Assert.False(Enabled(screen, "Volgende"));
                // The check box is the element just before its label, hence the index minus 1.
                Assert.True(Enabled(device.Send("check " + (device.Item("label \"Bovenbuik\"") - 1)), "Volgende"));
                device.Tap("button \"Volgende\"");
                // Answering Ja leads to the pain-severity question.
                screen = device.Tap("button \"Ja\"");

                Assert.Contains("Hoe erg was de buikpijn?", screen);
                device.Tap("radio ( ) \"Matig\"");
                // A severity and a scale value of 4 are enough to enable Volgende. The next page
                // then starts disabled again until its radio question is answered.
                Assert.True(Enabled(device.Tap("label \"4\" [tap]"), "Volgende"));
                Assert.False(Enabled(device.Tap("button \"Volgende\""), "Volgende"));
                device.Tap("radio ( ) \"Nee\"");
                screen = device.Tap("button \"Volgende\"");

                // Nee hides page 6's only question, so page 6 is skipped.
                Assert.Contains("Bristol_Type4.png", screen);
                // The Bristol page needs an image tapped before Volgende is enabled.
                Assert.False(Enabled(screen, "Volgende"));
                device.Tap("Bristol_Type4.png");
                device.Tap("button \"Volgende\"");
                screen = device.Tap("tender_uitleg.png");

                Assert.Contains("Bedankt! U heeft de vragenlijst van vandaag ingevuld.", screen);
                // After completion, the home screen must not announce a next run dated today.
                Assert.DoesNotContain("next at " + DateTime.Today.ToString("yyyy-MM-dd"), screen);
                // Every action in the registry for subject 2, except start action 1000, must be
                // exactly 1101, the action written by completing the survey.
                Assert.Equal(new[] { "1101" }, service.Rows(SurveyEngine.Constants.ConnectionNameLdot,
                    "SELECT STUDY_EVENT_ACTION_ID FROM SUBJECT_EVENT_ACTION_REGISTRY WHERE SUBJECT_ID = $subject AND STUDY_EVENT_ACTION_ID <> $start", ("$subject", 2), ("$start", 1000)));
                // Question 103 is left out of the query. The picker's Anders choice is stored as 3
                // under 105 and its text under 106. All keys carry event 1 and block sequence 1.
                Assert.Equal(new[]
                {
                    "2_102_1_1=2", "2_105_1_1=3", "2_106_1_1=bij de navel", "2_121_1_1=0", "2_122_1_1=0", "2_131_1_1=1", "2_132_1_1=0",
                    "2_140_1_1=1", "2_150_1_1=2", "2_151_1_1=4", "2_160_1_1=0", "2_170_1_1=4", "2_190_1_1=3"
                }, Local(device, "SELECT KEY || '=' || QUESTION_VALUE FROM QUESTION_VALUES WHERE QUESTION_ID <> 103 ORDER BY QUESTION_ID"));
                // Only package event 1 has its completed flag set to 1.
                Assert.Equal(new[] { "1" }, Local(device, "SELECT SURVEY_PACKAGE_EVENT_ID FROM SURVEY_PACKAGE_EVENT WHERE COMPLETED_SURVEYEVENT = 1"));

                // Back on the home screen, the daily questionnaire image can still be tapped.
                Assert.Contains("image Ontlasting_avond.png [tap]", device.Tap("Naar het hoofdscherm"));
            }
        }

        /// <summary>
        /// Adds two medication rows, then stops the first through its X mark. Only the second row
        /// stays listed, and the stop answer is stored under the first row's block sequence.
        /// </summary>
        [Fact]
        public void TheMedicationTableListsTheRowsOfItsBlockAndItsDeleteMarkStopsARow()
        {
            using (var service = new TenderService())
            using (var device = service.LogIn(2))
            {
                device.Tap("Naar het hoofdscherm");
                device.Tap("MedicineList_avond.png");
                foreach (var medicine in new[] { "Movicolon", "Omeprazol" })
                {
                    device.Tap("Medicijn toevoegen");
                    foreach (var answer in new[] { medicine, "1", "2" })
                    {
                        // Each lookup finds the first entry that is still empty. The three answers
                        // therefore fill the name and the two following fields in order.
                        device.Send("type " + device.Item("entry \"\"") + " " + answer);
                    }
                    device.Tap("Opslaan");
                }
                // Each added row gets exactly one tappable X label.
                Assert.Equal(2, device.Screen.Split('\n').Count(l => l.Contains("label \"X\" [tap]")));

                // Tapping the first X opens the stop question, and Stoppen saves it, which removes
                // Movicolon from the table.
                var screen = device.Tap("label \"X\" [tap]");
                Assert.Contains("Sinds wanneer gebruikt u dit medicijn niet meer?", screen);
                screen = device.Tap("Stoppen");

                Assert.DoesNotContain("Movicolon", screen);
                Assert.Contains("label \"Omeprazol\"", screen);
                // Both name rows use event 0 with sequences 1 and 2, and stop question 55 takes
                // sequence 1, the row that was stopped.
                Assert.Equal(new[] { "2_51_0_1", "2_51_0_2", "2_55_0_1" }, Local(device, "SELECT KEY FROM QUESTION_VALUES WHERE QUESTION_ID IN (51, 55) ORDER BY KEY"));
            }
        }

        /// <summary>
        /// A medication table whose first column is a group (here the block's buttons, numbered
        /// before the name) still lists its row with the row's delete mark.
        /// </summary>
        [Fact]
        public void AMedicationTableWhoseFirstColumnIsAGroupGetsItsDeleteMarks()
        {
            // Runs without a device. One medication row is saved, the item database is rewritten,
            // and a TableViewModel is built on question 40.
            using (var service = new TenderService())
            using (Study.LogIn(Project.Tender, 1, 2))
            {
                var engine = Factory.Engine();
                engine.Reset();
                engine.StartSurvey(1);
                // Set after StartSurvey, as in the other engine tests of survey 1. The medication
                // keys there carry event 0.
                engine.ResetSurveyPackageEventId = true;
                // Page 2 of survey 1 is the add-medication page, which holds name question 51.
                var add = engine.GetNextPage(2, 1, 2);
                add.Questions.Single(q => q.QuestionId == 51).Answer = "Movicolon";
                engine.SaveQuestions(add.Questions, Factory.TimeLine.CurrentSurveyPackageEventId, "secret");
                using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
                {
                    // Renumbers item 56 to 49 in the meta items and at both ends of the item
                    // links. The links stay consistent, and the item now numbers before name
                    // question 51, so it becomes the table's first column.
                    connection.Execute("UPDATE META_ITEM SET ITEM_ID = 49 WHERE ITEM_ID = 56");
                    connection.Execute("UPDATE ITEM_ITEM SET CHILDITEM_ID = 49 WHERE CHILDITEM_ID = 56");
                    connection.Execute("UPDATE ITEM_ITEM SET PARENTITEM_ID = 49 WHERE PARENTITEM_ID = 56");
                }
                // Clears DatabaseSync's private static _instance through reflection, so the page
                // read that follows goes through a new instance after the rows were changed.
                typeof(DatabaseSync).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
                Factory.TimeLine.CurrentSurveyId = 1;

                // The table's grid is built from question 40 on page 1 of survey 1. The assertions
                // then require the saved name and exactly one X label with a tap gesture.
                var table = new TableViewModel { Question = engine.GetNextPage(1, 1, 1).Questions.Single(q => q.QuestionId == 40) };

                Assert.Contains(table.TableGrid.Children.OfType<Xamarin.Forms.Label>(), l => l.Text == "Movicolon");
                Assert.Single(table.TableGrid.Children.OfType<Xamarin.Forms.Label>(), l => l.Text == "X" && l.GestureRecognizers.Any());
            }
        }

        /// <summary>
        /// The test questionnaire shows a warning alert before it starts, takes one answer, and
        /// returns home. It must leave neither an answer row nor an event with a completion flag
        /// set.
        /// </summary>
        [Fact]
        public void TheTestQuestionnaireWarnsFirstAndStoresNothing()
        {
            using (var service = new TenderService())
            using (var device = service.LogIn(2))
            {
                device.Tap("Naar het hoofdscherm");

                Assert.Contains("alert: \"Testvragenlijst\" \"Pas op, u start nu de testvragenlijst!\"", device.Tap("icon_test.png"));
                device.Send("ok");
                device.Send("type " + device.Item("entry \"\"") + " 7");
                Assert.Contains("Einde van de testvragenlijst", device.Tap("button \"Volgende\""));
                Assert.Contains("Ontlasting_avond.png", device.Tap("Hoofdscherm"));

                Assert.Empty(Local(device, "SELECT KEY FROM QUESTION_VALUES"));
                // The condition <> 0 catches both completed events (1) and passed events (-1), the
                // two values used in the synchronisation test.
                Assert.Empty(Local(device, "SELECT SURVEY_PACKAGE_EVENT_ID FROM SURVEY_PACKAGE_EVENT WHERE COMPLETED_SURVEYEVENT <> 0"));
            }
        }

        /// <summary>
        /// Pages come by their number; a page whose questions are all hidden by routing (160 answered
        /// Nee hides 165, page 6's only question) is passed for the next; the page after the last has none.
        /// </summary>
        [Fact]
        public void PagesFollowInOrderAndAPageWhoseQuestionsRoutingHidesIsSkipped()
        {
            using (var service = new TenderService())
            using (Study.LogIn(Project.Tender, 1, 2))
            {
                var engine = Factory.Engine();
                engine.Reset();
                engine.StartSurvey(100);

                // Page 1 lists only its top-level questions. Questions 105 and 106 sit inside
                // group 104.
                Assert.Equal(new[] { 101, 102, 103, 104, 107 }, engine.GetNextPage(1, 100, 1).Questions.Select(q => q.QuestionId));
                // Before 160 is answered, asking for page 6 still returns page 6.
                Assert.Equal(6, engine.GetNextPage(6, 100, 6).PageId);

                var page5 = engine.GetNextPage(5, 100, 5);
                // Saving answer 1 for question 160 hides 165, the only question on page 6.
                page5.Questions.Single(q => q.QuestionId == 160).Answer = "1";
                engine.SaveQuestions(page5.Questions, Factory.TimeLine.CurrentSurveyPackageEventId, "secret");

                // The same request for page 6 now returns page 7, whose questions include 170.
                var next = engine.GetNextPage(6, 100, 6);
                Assert.Equal(7, next.PageId);
                Assert.Contains(next.Questions, q => q.QuestionId == 170);
                // Page 10 comes after the last page, so it returns no questions.
                Assert.Empty(engine.GetNextPage(10, 100, 10).Questions);
            }
        }

        /// <summary>
        /// A label shown as a button is a page button only with the comment type Page; without a
        /// comment type it is a label.
        /// </summary>
        [Fact]
        public void ALabelShownAsAButtonWithoutCommentTypeIsALabel()
        {
            using (var service = new TenderService())
            using (Study.LogIn(Project.Tender, 1, 2))
            {
                // Clears the comment type of item 110 before its question is built from the meta
                // items.
                var label = DatabaseSync.GetInstance().MetaItems().Single(m => m.ITEM_ID == 110);
                label.QUESTION_COMMENT_TYPE = null;

                // Builds only item 110 from the item links, meta items and scales, then takes its
                // single question.
                var question = Questions.GetQuestions(DatabaseSync.GetInstance().ItemItems(), DatabaseSync.GetInstance().MetaItems(), DatabaseSync.GetInstance().Scales(), new System.Collections.Generic.List<int> { 110 }).Single();

                Assert.Equal(ControlType.Label, question.ControlType);
            }
        }

        /// <summary>
        /// An answer's key is subject_question_surveyPackageEvent_blockSequence: each new row of a
        /// block takes the next sequence, and a row's stop answer takes that row's.
        /// </summary>
        [Fact]
        public void AnswersAreStoredUnderSubjectQuestionEventAndBlockSequence()
        {
            using (var service = new TenderService())
            using (Study.LogIn(Project.Tender, 1, 2))
            {
                var engine = Factory.Engine();
                engine.Reset();
                engine.StartSurvey(100);
                // Saving daily page 1 under event 1 stores 102 as 2_102_1_1, and also writes a row
                // 2_106_1_1 for group member 106.
                var page1 = engine.GetNextPage(1, 100, 1);
                page1.Questions.Single(q => q.QuestionId == 102).Answer = "2";
                engine.SaveQuestions(page1.Questions, Factory.TimeLine.CurrentSurveyPackageEventId, "secret");

                engine.StartSurvey(1);
                engine.ResetSurveyPackageEventId = true;
                // Two saves of the add page give question 51 block sequences 1 and 2 under event
                // 0.
                for (var row = 0; row < 2; row++)
                {
                    var add = engine.GetNextPage(2, 1, 2);
                    add.Questions.Single(q => q.QuestionId == 51).Answer = "medicijn " + row;
                    engine.SaveQuestions(add.Questions, Factory.TimeLine.CurrentSurveyPackageEventId, "secret");
                }
                // Loads block 50's questions as the table for row 1 and sets BlockSequence to 1,
                // so that stop question 55 is keyed 2_55_0_1.
                var block = Questions.GetQuestionsForBlock(50, DatabaseSync.GetInstance().ItemItems(), DatabaseSync.GetInstance().MetaItems(), DatabaseSync.GetInstance().Scales());
                engine.SetBlockQuestionsForTable(block, 1);
                engine.BlockSequence = 1;
                var stop = engine.GetNextPage(3, 1, 3);
                stop.Questions.Single(q => q.QuestionId == 55).Answer = "16-12-2026";
                engine.SaveQuestions(stop.Questions, Factory.TimeLine.CurrentSurveyPackageEventId, "secret");

                Assert.Equal(new[] { "2_102_1_1", "2_106_1_1", "2_51_0_1", "2_51_0_2", "2_55_0_1" },
                    QUESTION_VALUES.GetItems().Where(v => new[] { 102, 106, 51, 55 }.Contains(v.QUESTION_ID)).Select(v => v.KEY).OrderBy(k => k, StringComparer.Ordinal));
            }
        }

        /// <summary>
        /// The buttons of a page that need answers are enabled once every question to check has one
        /// (a text box that routing disables needs none), or, for check boxes, once one is ticked.
        /// </summary>
        [Fact]
        public void TheNextButtonIsEnabledOnlyWhenTheAnswersAreGiven()
        {
            using (var service = new TenderService())
            using (Study.LogIn(Project.Tender, 1, 2))
            {
                var engine = Factory.Engine();
                engine.Reset();
                engine.StartSurvey(100);
                var questions = engine.GetNextPage(1, 100, 1).Questions;
                var other = ((Group)questions.Single(q => q.QuestionId == 104)).GroupQuestions.Single(q => q.QuestionId == 106);
                // The page view model is built from the model questions and disposed at the end of
                // the block.
                using (var page = new PageViewModel { Questions = questions })
                {
                    var next = page.ButtonsAtEndOfPage.Children.OfType<Button>().Single(b => b.Text == "Volgende");
                    Assert.False(next.IsEnabled);

                    // Setting Answer on the model changes IsEnabled directly, with no view event
                    // in between.
                    questions.Single(q => q.QuestionId == 102).Answer = "2";
                    Assert.True(next.IsEnabled);

                    // Selecting Anders in the page's only picker makes question 106 required, so
                    // the button turns off until 106 has an answer.
                    Descendants(page.Grid).OfType<Picker>().Single().SelectedItem = "Anders";
                    Assert.False(next.IsEnabled);
                    other.Answer = "bij de navel";
                    Assert.True(next.IsEnabled);
                }

                // Page 2 has a single end button, which is enabled once any box in check box list
                // 120 is ticked.
                var checkBoxes = engine.GetNextPage(2, 100, 2).Questions;
                using (var page = new PageViewModel { Questions = checkBoxes })
                {
                    var next = page.ButtonsAtEndOfPage.Children.OfType<Button>().Single();
                    Assert.False(next.IsEnabled);

                    ((CheckBoxList)checkBoxes.Single(q => q.QuestionId == 120)).CheckBoxItems[1].Answer = "True";
                    Assert.True(next.IsEnabled);
                }
            }
        }

        /// <summary>
        /// The background synchronisation sends the answers whose keys the service lacks, and the
        /// event actions of completed (finished) and passed (deactivated) events that it lacks; what
        /// the service has stays as it is.
        /// </summary>
        [Fact]
        public void BackgroundSynchronisationSendsOnlyWhatTheServiceLacks()
        {
            using (var service = new TenderService())
            using (Study.LogIn(Project.Tender, 1, 2))
            {
                // Two answers exist only in the local database.
                foreach (var (key, question) in new[] { ("2_102_1_1", 102), ("2_140_1_1", 140) })
                {
                    QUESTION_VALUES.Insert(new QUESTION_VALUES { KEY = key, SUBJECT_ID = 2, SURVEY_ID = 100, QUESTION_ID = question, QUESTION_VALUE = "1", INSERT_DATETIME = DateTime.Now });
                }
                // The service already holds 2_102_1_1 with a different value. That value must
                // survive the sync.
                service.Rows(SurveyEngine.Constants.ConnectionNameEnq, "INSERT INTO QUESTION_VALUES (KEY, SUBJECT_ID, QUESTION_ID, QUESTION_VALUE) VALUES ($key, $subject, $question, $value)",
                    ("$key", "2_102_1_1"), ("$subject", 2), ("$question", 102), ("$value", "on the service"));
                var events = SURVEY_PACKAGE_EVENT.GetItems().OrderBy(e => e.SURVEY_PACKAGE_EVENT_ID).ToList();
                (events[0].COMPLETED_SURVEYEVENT, events[1].COMPLETED_SURVEYEVENT, events[2].COMPLETED_SURVEYEVENT) = (1, -1, 1);
                events.Take(3).ToList().ForEach(SURVEY_PACKAGE_EVENT.UpdateItem);
                // The finished action of the third event is registered on the service beforehand,
                // so the sync must not add it twice.
                new ZalletroDatabase().SetEventAction(2, events[2].LDOT_SETFINISHED_EAID);

                Synchronization.SynchronizationInstance.SynchronizeItemsInBackground(2, "secret", Factory.TimeLine.EventActions);

                // Only 2_140_1_1 is sent. The service's own value for 102 is kept.
                Assert.Equal(new[] { "2_102_1_1=on the service", "2_140_1_1=1" },
                    service.Rows(SurveyEngine.Constants.ConnectionNameEnq, "SELECT KEY || '=' || QUESTION_VALUE FROM QUESTION_VALUES ORDER BY KEY"));
                // Three actions besides start 1000 end up in the registry, with no duplicate of
                // the action that was set beforehand.
                Assert.Equal(new[] { "1101", "1103", "1202" }, service.Rows(SurveyEngine.Constants.ConnectionNameLdot,
                    "SELECT STUDY_EVENT_ACTION_ID FROM SUBJECT_EVENT_ACTION_REGISTRY WHERE SUBJECT_ID = $subject AND STUDY_EVENT_ACTION_ID <> $start ORDER BY 1", ("$subject", 2), ("$start", 1000)));
            }
        }

        /// <summary>
        /// Single throws unless exactly one screen line holds the button. A disabled button's line
        /// ends with "(disabled)".
        /// </summary>
        private static bool Enabled(string screen, string button)
        {
            var line = screen.Split('\n').Single(l => l.Contains("button \"" + button + "\""));
            return !line.EndsWith("(disabled)");
        }

        /// <summary>
        /// Queries the device's local database file in the Documents folder under the session's
        /// home.
        /// </summary>
        private static System.Collections.Generic.List<string> Local(DeviceSession device, string query)
        {
            return TenderService.Local(Path.Combine(device.Home, "Documents", "SurveyEngine.db3"), query);
        }

        /// <summary>
        /// Walks logical children depth first, listing each child before its own descendants.
        /// </summary>
        internal static System.Collections.Generic.IEnumerable<Element> Descendants(Element element)
        {
            return ((IElementController)element).LogicalChildren.SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }
    }
}
