/*
 * Builds a read-only Xamarin.Forms Grid that lists the saved answers of a repeating question
 * block. The grid has one header row of column names and one row for each saved block sequence.
 * Setting Question sets the header text and rebuilds the grid: CreateTableContent finds the block
 * and its survey in the database, gathers the current subject's answers and drops sequences that
 * touch stopped or deleted questions. It then fills the cells through AddColumn and CreateLabel.
 * When the block belongs to the open survey, an extra "X" column holds tap targets from
 * CreateDeleteButton; tapping one sets the engine's block sequence and sends a "PageToView"
 * message through MessagingCenter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using SurveyEngine.Database;
using SurveyEngine.Database.Model;
using SurveyEngine.Models;
using SurveyEngine.Models.Questions;
using Xamarin.Forms;
using Label = Xamarin.Forms.Label;

namespace GenericApp.ViewModel
{
    public class TableViewModel : ViewModelBase
    {

        private Question _question;

        public TableViewModel()
        {
        }

        public Style LabelStyle
        {
            get { return Factory.UiSettings.LabelStyleNormal; }
        }

        /// <summary>
        /// set the Table question
        /// </summary>
        public Question Question
        {
            get { return _question; }
            // The field is assigned before CreateTableContent runs because that method reads
            // Question back. value.Text is read first, so a null value throws before anything is
            // rebuilt.
            set
            {
                _question = value;
                TableHeader = value.Text;
                CreateTableContent();
            }
        }

        private string _tableHeader;

        public string TableHeader
        {
            get
            {
                return _tableHeader;
            }
            set
            {
                _tableHeader = value;
                RaisePropertyChanged(() => TableHeader);
            }
        }

        public List<ViewCell> ViewCells { get; set; }

        /// <summary>
        /// Replaced by a new Grid on every Question assignment, and this property raises no change
        /// notification.
        /// </summary>
        public Grid TableGrid { get; set; }

        /// <summary>
        /// Creates the content of the table.
        /// </summary>
        private void CreateTableContent()
        {
            // Copies the question's ShowAllForStudy value onto the engine before any layout work
            // starts.
            Factory.Engine().ResetSurveyPackageEventId = Question.ShowAllForStudy;
            TableGrid = new Grid { ColumnDefinitions = new ColumnDefinitionCollection() };
            // Row 0 is the header row; content rows are added on demand further down.
            TableGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            var columnIndex = 0;
            //Creating the heading row for the table.
            foreach (var column in ((Table)Question).Columns)
            {
                // Every heading gets star weight 6. With three headings plus the "X" column the
                // widths split 6:6:6:1, so the X column takes 1/19 of the width.
                AddColumn(columnIndex, column, 6, LayoutOptions.FillAndExpand);
                columnIndex++;
            }

            var itemItem = DatabaseSync.GetInstance().ItemItems();
            var metaItems = DatabaseSync.GetInstance().MetaItems();
            var metaScales = DatabaseSync.GetInstance().Scales();
            // The block id is kept in the question's Comment text, and Convert.ToInt32 throws
            // FormatException if it is not numeric. First on the next two lines throws
            // InvalidOperationException if the item link or the survey package row is missing.
            var blockId = Convert.ToInt32(Question.Comment);
            var surveyItemId = itemItem.First(i => i.CHILDITEM_ID == blockId).PARENTITEM_ID;
            var surveyId = SURVEY_PACKAGE_ITEM.GetItems().First(sp => sp.ITEM_ID == surveyItemId).SURVEY_PACKAGE_ID;
            // The "X" header goes at columnIndex, right after the last heading, and only when the
            // block's survey is the one now open in the timeline.
            if (surveyId == Factory.TimeLine.CurrentSurveyId)
            {
                AddColumn(columnIndex, "X", 1, LayoutOptions.Center);
            }
            // OrderBy is lazy, so this query runs again each time questions is enumerated below.
            var questions =
                    Questions.GetQuestionsForBlock(Convert.ToInt32(Question.Comment), itemItem, metaItems, metaScales)
                            .OrderBy(q => q.QuestionId);

            var blockQuestions = Questions.GetQuestions(itemItem, metaItems, metaScales,
                new List<int> { blockId });
            Factory.Engine().SetBlockQuestionsForTable(questions.ToList(), surveyId);
            var currentSurveyPackageEventId = Factory.TimeLine.CurrentSurveyPackageEventId;
            // For survey id 1 the answers are looked up with event id 0 instead of the timeline's
            // current event.
            if (surveyId == 1)
            {
                currentSurveyPackageEventId = 0;
            }
            // Keeps only the answers for this subject, block and event whose survey id and survey
            // package id both equal surveyId.
            var blockAnswersInTable =
                QUESTION_VALUES.GetItems().Where(qv => qv.SURVEY_ID == surveyId && qv.SURVEY_PACKAGE_ID == surveyId &&
                    qv.BLOCK_ID == blockId && qv.SUBJECT_ID == AppSettings.GetInstance().SubjectId
                && qv.SURVEY_PACKAGE_EVENT_ID == currentSurveyPackageEventId).ToList();
            var row = 0;
            var blockSequenceIds = new List<int>();
            var stoppedOrDeletedQuestions = questions.Where(q => q.IsDeleteQuestion || q.IsStopQuestion);
            // Collects each distinct BLOCK_SEQ that has an answer to some question of the block.
            // It skips any sequence in which a stopped or deleted question was answered, and the
            // sorted list fixes the order of the content rows.
            foreach (var tableQuestion in questions)
            {
                foreach (var questionValue in blockAnswersInTable.Where(a => a.QUESTION_ID == tableQuestion.QuestionId && a.GROUP_ID == tableQuestion.GroupId))
                {
                    // The All test is true only when the sequence is not yet in the list, so
                    // negating it skips duplicates.
                    if (!blockSequenceIds.All(s => s != questionValue.BLOCK_SEQ) || IsStoppedOrDeleted(questionValue, stoppedOrDeletedQuestions, blockAnswersInTable)) continue;
                    blockSequenceIds.Add(questionValue.BLOCK_SEQ);
                }
            }
            blockSequenceIds.Sort();
            var medicineNames = new List<string>();
            // Holds the number of sequence cells written by the last shown text-box question. It
            // stays 0 until the first such question finishes, which is why only that question
            // fills medicineNames.
            var rowLength = 0;
            foreach (var tableQuestion in questions)
            {
                if (tableQuestion.ControlType == ControlType.TextBox && tableQuestion.DataType != "Date")
                {
                    // Text-box questions whose item link has SHOW other than 1 get no cells. First
                    // throws if the question has no link.
                    var showColumn = itemItem.First(i => i.CHILDITEM_ID == tableQuestion.QuestionId).SHOW == 1;
                    if (!showColumn)
                    {
                        continue;
                    }
                    var items = blockAnswersInTable.Where(a => a.QUESTION_ID == tableQuestion.QuestionId && a.GROUP_ID == tableQuestion.GroupId);
                    var column = 1;
                    // CreateLabel takes its row before its column, so this counter becomes the
                    // grid row, starting at 1 under the header, and row becomes the grid column.
                    // Each sequence is therefore a grid row and each question a grid column.
                    foreach (var blockSequenceId in blockSequenceIds)
                    {
                        var itemValue = items.FirstOrDefault(qv => qv.BLOCK_SEQ == blockSequenceId);
                        if (IsStoppedOrDeleted(itemValue, stoppedOrDeletedQuestions, blockAnswersInTable)) continue;

                        // Adds a grid row the first time any question reaches this sequence
                        // position.
                        if (TableGrid.RowDefinitions.Count <= column) TableGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                        // A sequence with no answer to this question gets a label with null text
                        // but still takes its cell.
                        CreateLabel(itemValue?.QUESTION_VALUE, column, row);
                        if (rowLength == 0)
                        {
                            medicineNames.Add(itemValue?.QUESTION_VALUE);
                        }
                        column++;
                    }
                    rowLength = column - 1;
                    row++;
                }
                // A shown group fills one cell per sequence with the answers of its inner
                // questions, each part preceded by a space. Group rows leave rowLength unchanged.
                if (tableQuestion.ControlType == ControlType.Group && tableQuestion.DisplayType != DisplayType.None)
                {
                    var column = 1;
                    foreach (var blockSequenceId in blockSequenceIds)
                    {
                        // Routing state is reset for each sequence. A "Routing" check-box list
                        // sets it, and it then applies to the group's later inner questions.
                        var routingQuestionId = -1;
                        var routing = false;
                        var item = string.Empty;
                        foreach (var groupQuestion in ((Group)tableQuestion).GroupQuestions)
                        {
                            if (groupQuestion.ControlType == ControlType.TextBox)
                            {
                                // A text box that is the routing target is shown only while
                                // routing is true. It is skipped otherwise, because the else
                                // branch needs a different id.
                                if (groupQuestion.QuestionId == routingQuestionId && routing)
                                {
                                    if (blockAnswersInTable.Any(a => a.QUESTION_ID == groupQuestion.QuestionId && a.GROUP_ID == groupQuestion.GroupId && a.BLOCK_SEQ == blockSequenceId))
                                    {
                                        var itemValue = blockAnswersInTable.First(a => a.QUESTION_ID == groupQuestion.QuestionId && a.GROUP_ID == groupQuestion.GroupId && a.BLOCK_SEQ == blockSequenceId);
                                        // This continue moves on to the group's next inner
                                        // question, not to the next sequence.
                                        if (IsStoppedOrDeleted(itemValue, stoppedOrDeletedQuestions, blockAnswersInTable)) continue;

                                        item += " " + itemValue.QUESTION_VALUE;
                                    }
                                }
                                else if (groupQuestion.QuestionId != routingQuestionId && blockAnswersInTable.Any(a => a.QUESTION_ID == groupQuestion.QuestionId && a.GROUP_ID == groupQuestion.GroupId && a.BLOCK_SEQ == blockSequenceId))
                                {
                                    var itemValue = blockAnswersInTable.First(a => a.QUESTION_ID == groupQuestion.QuestionId && a.GROUP_ID == groupQuestion.GroupId && a.BLOCK_SEQ == blockSequenceId);
                                    if (IsStoppedOrDeleted(itemValue, stoppedOrDeletedQuestions, blockAnswersInTable)) continue;

                                    item += " " + itemValue.QUESTION_VALUE;
                                }
                            }

                            if (groupQuestion.ControlType == ControlType.CheckBoxList && blockAnswersInTable.Any(a => a.QUESTION_ID == groupQuestion.QuestionId && a.GROUP_ID == groupQuestion.GroupId && a.BLOCK_SEQ == blockSequenceId))
                            {
                                string value;

                                    var itemValue = blockAnswersInTable.First(a => a.QUESTION_ID == groupQuestion.QuestionId && a.GROUP_ID == groupQuestion.GroupId && a.BLOCK_SEQ == blockSequenceId);
                                    if (IsStoppedOrDeleted(itemValue, stoppedOrDeletedQuestions, blockAnswersInTable)) continue;

                                    value = itemValue.QUESTION_VALUE;
                                    if (groupQuestion.CommentType == "Routing")
                                    {
                                        // A Routing comment holds "value,questionId". For example,
                                        // comment "2,57" with saved value "2" sets routing, hides
                                        // this check-box label and lets question 57's text follow.
                                        // A saved value of "1" clears routing, shows the label for
                                        // scale 1 and hides question 57.
                                        routingQuestionId = Convert.ToInt32(groupQuestion.Comment.Split(',')[1]);
                                        routing = groupQuestion.Comment.Split(',')[0] == value;
                                    }
                                    if (!routing)
                                    {
                                        var prefix = string.Empty;
                                        if (groupQuestion.CommentType == "PlaceHolderText")
                                        {
                                            prefix = groupQuestion.Comment;
                                        }
                                        // The saved value is matched to a scale by its integer
                                        // value, and a non-numeric value or one with no matching
                                        // scale throws. A PlaceHolderText comment goes in front of
                                        // the label, so comment "A:" and label "Daily" add "
                                        // A:Daily".
                                        item = item + " " + prefix + groupQuestion.Scales.First(s => s.value == Convert.ToInt32(value)).Label;
                                    }

                            }
                        }
                        CreateLabel(item, column, row);
                        column++;
                    }
                    row++;
                }
            }
            // Creates one tap target per content row. Each index pairs the index-th sorted
            // sequence with the index-th text from the first shown text-box question, and the
            // target goes in grid row index + 1 of column columnIndex, the "X" column. With no
            // shown text-box question, rowLength is 0 and no targets are made.
            for (var index = 0; index < rowLength; index++)
            {
                CreateDeleteButton("X", index + 1, blockSequenceIds[index], columnIndex, Convert.ToInt32(Question.Comment), medicineNames[index], Question.SurveyId,
                    blockQuestions.First(), questions.ToList());
            }
        }

        /// <summary>
        /// Checks the block sequence id specified whether it has been stopped or deleted.
        /// </summary>
        /// <param name="questionValue">The block sequence id.</param>
        /// <param name="stoppedOrDeletedQuestions">The stopped or deleted questions.</param>
        /// <param name="blockAnswersInTable">The block answers in the table.</param>
        /// <returns>
        ///   <c>true</c> if the specified block sequence is stopped or deleted; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsStoppedOrDeleted(QUESTION_VALUES questionValue, IEnumerable<Question> stoppedOrDeletedQuestions,
                                               IEnumerable<QUESTION_VALUES> blockAnswersInTable)
        {
            // A missing answer counts as neither stopped nor deleted.
            if (questionValue == null) return false;
            var blockSeqToCheck = questionValue.BLOCK_SEQ;
            // A sequence counts as stopped or deleted when any answer in the set has the same
            // BLOCK_SEQ and the id of a stopped or deleted question. GROUP_ID is not compared
            // here.
            foreach (var stoppedOrDeletedQuestion in stoppedOrDeletedQuestions)
            {
                if (blockAnswersInTable.Any(q =>
                    q.QUESTION_ID == stoppedOrDeletedQuestion.QuestionId &&
                    q.BLOCK_SEQ == blockSeqToCheck))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds the column.
        /// </summary>
        /// <param name="columnIndex">Index of the column.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="star">The star.</param>
        /// <param name="layoutOptions">The layout options.</param>
        private void AddColumn(int columnIndex, string columnName, int star, LayoutOptions layoutOptions)
        {
            // star sets this column's share of the width relative to the other star columns. The
            // header cell always goes in row 0.
            TableGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(star, GridUnitType.Star) });
            var tableHeaderCell = new StackLayout();
            Grid.SetColumn(tableHeaderCell, columnIndex);
            Grid.SetRow(tableHeaderCell, 0);
            tableHeaderCell.HorizontalOptions = LayoutOptions.FillAndExpand;
            tableHeaderCell.BackgroundColor = Color.FromHex("#d5d2d1");
            tableHeaderCell.Padding = 3;
            tableHeaderCell.Children.Add(new Label
            {
                Text = columnName,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = layoutOptions,
                TextColor = Color.FromHex("#086976"),
                FontSize = 17,
                FontFamily = "Open Sans",
            });
            TableGrid.Children.Add(tableHeaderCell);
        }

        /// <summary>
        /// Creates the label.
        /// </summary>
        /// <param name="textBoxText">The text box text.</param>
        /// <param name="rowIndex">Index of the row.</param>
        /// <param name="columnIndex">Index of the column.</param>
        private void CreateLabel(string textBoxText, int rowIndex, int columnIndex)
        {
            var tableContentCell = new Label
            {
                Text = textBoxText,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                BackgroundColor = Color.White,
                TextColor = Color.FromHex("#009ba6"),
                FontSize = 18,
                FontFamily = "Open Sans",
            };
            // rowIndex and columnIndex are used as named, and the callers pass the sequence
            // counter as rowIndex.
            Grid.SetRow(tableContentCell, rowIndex);
            Grid.SetColumn(tableContentCell, columnIndex);
            TableGrid.Children.Add(tableContentCell);
        }

        /// <summary>
        /// Creates the label.
        /// </summary>
        /// <param name="textBoxText">The text box text.</param>
        /// <param name="rowIndex">Index of the row.</param>
        /// <param name="columnIndex">Index of the column.</param>
        private void CreateDeleteButton(string textBoxText, int rowIndex, int blockSequenceId, int columnIndex, int blockId, string medicineName, int surveyId, Question question, List<Question> tableQuestions)
        {
            // Adds nothing unless the block's first question belongs to the survey now open in the
            // timeline.
            if (question.SurveyId != Factory.TimeLine.CurrentSurveyId) return;
            var tableContentCell = new Label
            {
                Text = textBoxText,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                TextColor = Color.FromHex("#009ba6"),
                FontSize = 18,
                FontFamily = "Open Sans",
            };
            Grid.SetRow(tableContentCell, rowIndex);
            Grid.SetColumn(tableContentCell, columnIndex);
            // The TableItem carries the sequence, block, name and question list to OnLabelClicked
            // as the command parameter.
            var tableItem = new TableItem
            {
                BlockId = blockId,
                BlockSeq = blockSequenceId,
                Name = medicineName,
                surveyId = surveyId,
                BlockQuestion = question,
                Questions = tableQuestions,
            };
            tableContentCell.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command<TableItem>(OnLabelClicked),
                CommandParameter = tableItem
            });
            TableGrid.Children.Add(tableContentCell);
        }

        private void OnLabelClicked(TableItem tableItem)
        {
            // The message payload joins the subject id, two fixed 1 values, the block question's
            // routing value and its survey id with "$" separators.
            var urlString = AppSettings.GetInstance().SubjectId + "$" + 1 + "$" + 1 + "$" +
                                tableItem.BlockQuestion.RoutingValue + "$" + tableItem.BlockQuestion.SurveyId;

            // The engine's block sequence is set before Send, so subscribers that handle
            // "PageToView" during Send see the tapped sequence. The question list reaches the
            // engine only after Send returns.
            Factory.Engine().BlockSequence = tableItem.BlockSeq;
            MessagingCenter.Send(this, "PageToView", urlString);
            Factory.Engine().SetBlockQuestionsForTable(tableItem.Questions, tableItem.BlockQuestion.SurveyId);
        }
    }
}
