/*
 * Turns flat survey metadata rows (parent/child item links, item definitions and scale values)
 * into a tree of typed question objects, and defines those question types. GetQuestionsForBlock
 * walks the children of a block, building a Group for group items and a single question for
 * question items. GetQuestions does most of the work: GetQuestion picks a subclass from the
 * control type text, the item's fields are copied in, and its scales are attached.
 * GetGroupQuestions calls back into GetQuestions for nested children. Setting any question's
 * Answer broadcasts a "CheckIsAnswered" message, so list-based properties such as List.Items and
 * Sum.SumScore need AllQuestions to be set first.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using SurveyEngine.Database;
using SurveyEngine.Database.Model;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using Xamarin.Forms;

namespace SurveyEngine.Models.Questions
{
    public class PageButton : Question
    {
    }
}

namespace SurveyEngine.Models.Questions
{
    public class BristolControl : Question
    {
    }
}

namespace SurveyEngine.Models.Questions
{
    public class CheckBox : Question
    {
        /// <summary>
        /// Exposes Text and Comment under the names the check box view uses.
        /// </summary>
        public string LabelToDisplay { get { return Text; } }
        public string Tooltip { get { return Comment; } }
    }
}

namespace SurveyEngine.Models.Questions
{
    public class CheckBoxList : Question
    {
        /// <summary>
        /// Filled by GetQuestions from the child items of this question's row; stays null when
        /// built any other way.
        /// </summary>
        public List<Question> CheckBoxItems { get; set; }

        public string Header
        {
            get { return Text; }
        }

        public string Tooltip { get { return Comment; } }
    }
}

namespace SurveyEngine.Models.Questions
{
    public class ClickableSlider : Question
    {
        public List<string> Labels
        {
            // Keeps only labels that are not null or empty, in Scales order, which the Scales
            // setter has already sorted by Ranking.
            get { return Scales.Where(s => !string.IsNullOrEmpty(s.Label)).Select(s => s.Label).ToList(); }
        }
    }
}

namespace SurveyEngine.Models.Questions
{
    public class Label : Question
    {
        public string LabelToDisplay { get { return Text; } }
        public string Tooltip { get { return Comment; } }
    }
}

namespace SurveyEngine.Models.Questions
{
    public class LabelButton : Question
    {
        public string LabelToDisplay { get { return Text; } }
        /// <summary>
        /// Parses Comment as a page number; a null Comment gives 0 and non-numeric text throws
        /// FormatException.
        /// </summary>
        public int PageToShow { get { return Convert.ToInt32(this.Comment); } }
    }
}

namespace SurveyEngine.Models.Questions
{
    public class LabelValue : Question
    {
        /// <summary>
        /// A null Answer joins as an empty string, so Text "Weight" with Answer "70" gives "Weight
        /// 70" and with no answer gives "Weight ".
        /// </summary>
        public string LabelToDisplayWithAnswer { get { return Text + " " + Answer; } }
    }
}

namespace SurveyEngine.Models.Questions
{
    public class LinkButtonCheckBox : Question
    {
        public string LabelToDisplay { get { return Text; } }
        /// <summary>
        /// Comment must be non-null here, because Trim is called on it directly.
        /// </summary>
        public string UrlToShow { get { return Comment.Trim(); } }
    }
}

namespace SurveyEngine.Models.Questions
{
    public class List : Question
    {
        public string Header
        {
            get { return Text; }
        }

        public List<Question> Items
        {
            // Recomputed on each read from AllQuestions, which must be set: it picks questions
            // whose GroupId equals this question's id and sorts them by RankedInGroupId, so ranks
            // 2, 1, 3 come back as 1, 2, 3.
            get { return AllQuestions.Where(q => q.GroupId == QuestionId).OrderBy(q => q.RankedInGroupId).ToList(); }
        }
    }
}

namespace SurveyEngine.Models.Questions
{
    /// <summary>
    /// Base for every control model; holds the fields copied from an item row plus the answer, its
    /// scales and the shared list of all questions.
    /// </summary>
    public abstract class Question
    {
        public int QuestionId { get; set; }

        public string Text { get; set; }

        public string Name { get; set; }

        public string Label { get; set; }

        public ControlType ControlType { get; set; }

        public bool IsRequired { get; set; }

        public int ScaleId { get; set; }

        public string Constraint { get; set; }

        public string Missing { get; set; }

        public string DataType { get; set; }

        public int BlockId { get; set; }

        public int GroupId { get; set; }

        public int RankedInGroupId { get; set; }

        public int PageId { get; set; }

        public int RankedId { get; set; }

        public bool IsHidden { get; set; }

        public bool IsHiddenOriginal { get; set; }

        public bool IsAlwaysHidden { get; set; }

        public int SurveyId { get; set; }

        public int SurveyEventId { get; set; }

        /// <summary>
        /// Backing field, so writes go through the Answer setter's notification.
        /// </summary>
        private string _answer;

        public string Answer
        {
            get
            {
                return _answer;
            }
            set
            {
                // The value is stored before the message goes out, so subscribers that read Answer
                // already see the new value.
                _answer = value;
                CustomLogging.Log(-1, "MessagingCenter CheckIsAnswered called in Answer, Question");
                // Every assignment sends the message, even when the value is unchanged; check
                // boxes send "or" and all other control types send "and".
                Xamarin.Forms.MessagingCenter.Send(this, "CheckIsAnswered", this.ControlType == ControlType.CheckBox ? "or" : "and");
            }
        }

        public string Comment { get; set; }

        public string CommentType { get; set; }

        public DisplayType DisplayType { get; set; }

        public bool IsStopQuestion { get; set; }

        public bool IsDeleteQuestion { get; set; }

        public RoutingType RoutingType { get; set; }

        public string RoutingValue { get; set; }

        public bool ShowAllForStudy { get; set; }

        private List<Scale> _scales;

        /// <summary>
        /// Lists passed in are kept sorted by Ranking, and Scale-reading members such as Labels and
        /// PossibleAnswers depend on that order.
        /// </summary>
        public List<Scale> Scales
        {
            get { return _scales; }
            // OrderBy makes a new sorted list, so later changes to the caller's list are not seen
            // here; assigning null throws ArgumentNullException.
            set { _scales = value.OrderBy(s => s.Ranking).ToList(); }
        }

        /// <summary>
        /// Not filled by this builder code; List.Items and Sum.SumScore read it and throw while it
        /// is null.
        /// </summary>
        public List<Question> AllQuestions { get; set; }

        public bool CheckIsEnabled { get; set; }

        /// <summary>
        /// Builds a new row on each read, stamped with the current local time; GROUP_SEQ and
        /// QUESTION_SEQ are always 1.
        /// </summary>
        public SurveyEngine.Database.Model.QUESTION_VALUES GetQuestionValue
        {
            get
            {
                return new QUESTION_VALUES
                {
                    SURVEY_ID = SurveyId,
                    BLOCK_ID = BlockId,
                    GROUP_ID = GroupId,
                    GROUP_SEQ = 1,
                    INSERT_DATETIME = DateTime.Now,
                    QUESTION_ID = QuestionId,
                    QUESTION_SEQ = 1,
                    QUESTION_VALUE = Answer
                };
            }
        }

        public FontSize AnswerFontSize { get; set; }

        /// <summary>
        /// Defaults apply before the builder copies item fields in, and GetQuestions later replaces
        /// AnswerFontSize with the item's value.
        /// </summary>
        protected Question()
        {
            CheckIsEnabled = true;
            AnswerFontSize = FontSize.Normal;
        }
    }
}

namespace SurveyEngine.Models.Questions
{
    public class Questions
    {
        /// <summary>
        /// Output order follows the order of itemItems; children whose ITEMTYPE is neither "Group"
        /// nor "Question" are skipped, and a child with no matching META_ITEM makes First throw.
        /// </summary>
        public static List<Question> GetQuestionsForBlock(int blockId, IEnumerable<SurveyEngine.Database.Model.ITEM_ITEM> itemItems, IEnumerable<SurveyEngine.Database.Model.META_ITEM> metaItems, IEnumerable<SurveyEngine.Database.Model.META_SCALE> scales)
        {
            List<Question> questions = new List<Question>();

            foreach (var childItem in itemItems.Where(mi => mi.PARENTITEM_ID == blockId))
            {
                META_ITEM metaItem = metaItems.First(mi => mi.ITEM_ID == childItem.CHILDITEM_ID);
                string itemType = metaItem.ITEMTYPE;

                switch (itemType)
                {
                    case "Group":
                        Group group = GetGroupQuestion(itemItems, metaItems, scales, metaItem, blockId);
                        questions.Add(group);
                        break;
                    case "Question":
                        // Only the first question is kept if more than one META_ITEM shares the
                        // id.
                        questions.Add(GetQuestions(itemItems, metaItems, scales, new List<int> { metaItem.ITEM_ID }).First());
                        break;
                }
            }

            // Stamps the block id only on top-level entries here; group children get it inside
            // GetGroupQuestion.
            foreach (var q in questions)
                q.BlockId = blockId;

            return questions;
        }

        /// <summary>
        /// Builds a container whose children are loaded recursively through GetGroupQuestions; it
        /// sets no Text, Name or scales.
        /// </summary>
        public static Group GetGroupQuestion(IEnumerable<SurveyEngine.Database.Model.ITEM_ITEM> itemItems, IEnumerable<SurveyEngine.Database.Model.META_ITEM> metaItems, IEnumerable<SurveyEngine.Database.Model.META_SCALE> scales, META_ITEM metaItem, int blockId)
        {
            Group group = new Group();
            group.ControlType = ControlType.Group;
            group.DisplayType = GetDisplayType(metaItem.DISPLAYTYPE);
            group.PageId = metaItem.PAGE_ID;
            // The child questions get this group's id as GroupId inside GetGroupQuestions.
            group.GroupQuestions = GetGroupQuestions(metaItem.ITEM_ID, itemItems, scales, metaItems);
            group.QuestionId = metaItem.ITEM_ID;
            foreach (var q in group.GroupQuestions)
                q.BlockId = blockId;
            return group;
        }

        /// <summary>
        /// Results follow the order of metaItems, not of questionIds, and an id listed twice still
        /// gives one question.
        /// </summary>
        public static List<Question> GetQuestions(IEnumerable<SurveyEngine.Database.Model.ITEM_ITEM> itemItems, IEnumerable<SurveyEngine.Database.Model.META_ITEM> metaItems, IEnumerable<SurveyEngine.Database.Model.META_SCALE> scales, List<int> questionIds)
        {
            List<Question> questions = new List<Question>();

            // Package rows are loaded once per call and used below to look up each item's survey
            // package id; nested calls through GetGroupQuestions load them again.
            IEnumerable<SurveyEngine.Database.Model.SURVEY_PACKAGE_ITEM> surveyPackageItems = SurveyEngine.Database.Model.SURVEY_PACKAGE_ITEM.GetItems();

            foreach (META_ITEM metaItem in metaItems.Where(mi => questionIds.Any(id => id == mi.ITEM_ID)))
            {
                // The null-safe string is passed on to GetQuestion, which lower-cases it;
                // GetControlType below gets the raw value and handles null itself.
                string controlType = metaItem.CONTROLTYPE ?? string.Empty;
                string displayType = metaItem.DISPLAYTYPE;

                // Gives only a first guess (BristolChart or Label) that GetQuestion overwrites
                // through the ref parameter whenever the control text matches one of its cases.
                ControlType questionType = GetControlType(metaItem.CONTROLTYPE);

                // Fallback instance: if the control text matches no case in GetQuestion, the
                // question stays a ScaleLabel and keeps the type from GetControlType.
                Question question = new ScaleLabel();
                question = GetQuestion(controlType, displayType, question, metaItem.QUESTION_COMMENT_TYPE, ref questionType);
                question.QuestionId = metaItem.ITEM_ID;

                var itemItem = itemItems.FirstOrDefault(i => i.CHILDITEM_ID == question.QuestionId);
                // An item with a parent link gets GroupId only when that parent is a Group;
                // GetGroupQuestions may then overwrite it with the id of whatever container asked
                // for it.
                if (itemItem != null)
                {
                    var foundMetaItem = metaItems.First(m => m.ITEM_ID == itemItem.PARENTITEM_ID);
                    if (foundMetaItem.ITEMTYPE == "Group")
                        question.GroupId = foundMetaItem.ITEM_ID;
                }

                question.Name = metaItem.MNAME;
                // Question text comes from the translation overload without a language id, while
                // scale labels below pass the stored LanguageId.
                var metaItemText = SurveyEngine.Database.Model.TRANSLATION.GetText(metaItem.ITEM_ID, SurveyEngine.Database.Model.TRANSLATION.TranslationType.Question);
                question.Text = metaItemText;
                question.Label = metaItem.MLABEL;
                question.DataType = metaItem.DATATYPE;
                question.ControlType = questionType;
                question.IsRequired = metaItem.ISREQUIRED == 1;
                question.ScaleId = metaItem.SCALE_ID;
                question.Constraint = metaItem.MCONSTRAINT;
                question.Missing = metaItem.MMISSING;
                // Maps the item's SURVEY_ID to a package id through the package rows; First throws
                // if no package row lists that item.
                var surveyId = surveyPackageItems.First(sp => sp.ITEM_ID == metaItem.SURVEY_ID).SURVEY_PACKAGE_ID;
                question.SurveyId = surveyId;
                question.PageId = metaItem.PAGE_ID;
                question.Comment = metaItem.QUESTION_COMMENT;
                question.CommentType = metaItem.QUESTION_COMMENT_TYPE;
                question.AnswerFontSize = metaItem.ANSWER_FONT;
                question.IsStopQuestion = metaItem.IS_STOP_QUESTION;
                question.IsDeleteQuestion = metaItem.IS_DELETE_QUESTION;
                question.ShowAllForStudy = metaItem.SHOW_ALL_FOR_STUDY;
                question.RoutingType = metaItem.ROUTING_TYPE;
                question.RoutingValue = metaItem.ROUTING_VALUE;

                // Check box lists and StomachAche items collect their child items as nested
                // questions; the casts match because GetQuestion created those subclasses for
                // these control types.
                if (question.ControlType == ControlType.CheckBoxList)
                    ((CheckBoxList)question).CheckBoxItems = GetGroupQuestions(metaItem.ITEM_ID, itemItems, scales, metaItems);
                if (question.ControlType == ControlType.StomachAche)
                    ((Stomache)question).CheckBoxItems = GetGroupQuestions(metaItem.ITEM_ID, itemItems, scales, metaItems);

                // Scales are matched on ScaleId, so the ScaleId line above must run before this
                // call.
                var scaleQuestions = RetrieveScales(scales, question);

                // A VPSS wraps an inner vertical radio button list that shares the outer item's
                // scales. The ref call sets questionType to RadioButtonListVertical, but the outer
                // question keeps VPSS because its ControlType was already set.
                if (question.ControlType == ControlType.VPSS)
                {
                    ((VPSS)(question)).Question = GetQuestion("radiobuttonlist", "Vertical", question, metaItem.QUESTION_COMMENT_TYPE, ref questionType);
                    ((VPSS)(question)).Question.Scales = scaleQuestions;
                }

                question.Scales = scaleQuestions;
                questions.Add(question);
            }

            return questions;
        }

        /// <summary>
        /// Builds one Scale for each META_SCALE row with the question's ScaleId, taking the label
        /// from the translation table in the stored LanguageId, which defaults to 0 when unset.
        /// </summary>
        private static List<Scale> RetrieveScales(IEnumerable<SurveyEngine.Database.Model.META_SCALE> scales, Question question)
        {
            var list = new List<Scale>();
            int langId = CrossSettings.Current.GetValueOrDefault("LanguageId", 0);
            foreach (META_SCALE scale in scales.Where(s => s.SCALE_ID == question.ScaleId))
            {
                var label = SurveyEngine.Database.Model.TRANSLATION.GetText(scale.ID, langId, TRANSLATION.TranslationType.Scale);
                // VALUE is converted to int here, so ScaleLabel.MeaningOfScore can compare it with
                // the numeric answer.
                Scale s = new Scale { Label = label, Ranking = scale.RANKED, ScaleId = scale.SCALE_ID, value = Convert.ToInt32(scale.VALUE) };
                list.Add(s);
            }
            return list;
        }

        /// <summary>
        /// Case-sensitive exact match; any other text, including null, gives None.
        /// </summary>
        private static DisplayType GetDisplayType(string displaytype)
        {
            if (displaytype == "ButtonsAtEndOfPage")
                return DisplayType.ButtonsAtEndOfPage;
            return DisplayType.None;
        }

        /// <summary>
        /// Collects the direct children of groupId, drops those whose ITEMTYPE is "Survey", builds
        /// them through GetQuestions and then sets their GroupId to groupId.
        /// </summary>
        private static List<Question> GetGroupQuestions(int groupId, IEnumerable<SurveyEngine.Database.Model.ITEM_ITEM> itemItems, IEnumerable<SurveyEngine.Database.Model.META_SCALE> scales, IEnumerable<SurveyEngine.Database.Model.META_ITEM> metaItems)
        {
            var questionIdsInGroup = itemItems.Where(mi => mi.PARENTITEM_ID == groupId).Select(mi => mi.CHILDITEM_ID);
            List<int> filteredQuestionIds = new List<int>();

            foreach (int questionIdInGroup in questionIdsInGroup)
            {
                // Throws if a child link points to an item that has no META_ITEM row.
                META_ITEM metaItem = metaItems.First(mi => mi.ITEM_ID == questionIdInGroup);
                if (metaItem.ITEMTYPE != "Survey")
                    filteredQuestionIds.Add(metaItem.ITEM_ID);
            }

            var questions = GetQuestions(itemItems, metaItems, scales, filteredQuestionIds);

            // Overwrites the GroupId that GetQuestions derived from the parent link, so children
            // of a CheckBoxList or StomachAche also point to their container.
            foreach (var q in questions)
                q.GroupId = groupId;

            return questions;
        }

        /// <summary>
        /// Maps the lower-cased control text to a subclass and sets the matching ControlType
        /// through the ref argument. Unmatched text returns the given question and leaves
        /// controlType as it was.
        /// </summary>
        private static Question GetQuestion(string controlTypeString, string displayType, Question question, string questionCommentType, ref ControlType controlType)
        {
            switch (controlTypeString.ToLower())
            {
                case "label":
                    // A button display with comment type "page" (both case-insensitive) turns a
                    // label into a page button; any other label stays a Label.
                    if (!string.IsNullOrEmpty(displayType) && displayType.ToLower() == "button" && questionCommentType?.ToLower() == "page")
                    {
                        controlType = ControlType.PageButton;
                        question = new PageButton();
                    }
                    else
                    {
                        controlType = ControlType.Label;
                        question = new Label();
                    }

                    break;
                case "textbox":
                    controlType = ControlType.TextBox;
                    question = new TextBox();
                    break;
                case "radiobuttonlist":
                    // Display types here are compared case-sensitively, unlike the label branch:
                    // "ButtonWithHeader" gives a slider, "Vertical" a vertical list, and anything
                    // else a plain list.
                    if (displayType == "ButtonWithHeader")
                    {
                        controlType = ControlType.ClickableSlider;
                        question = new ClickableSlider();
                    }
                    else if (displayType == "Vertical")
                    {
                        controlType = ControlType.RadioButtonListVertical;
                        question = new RadioButtonList();
                    }
                    else
                    {
                        controlType = ControlType.RadioButtonList;
                        question = new RadioButtonList();
                    }
                    break;
                case "checkbox":
                    controlType = ControlType.CheckBox;
                    question = new CheckBox();
                    break;
                case "checkboxlist":
                    controlType = ControlType.CheckBoxList;
                    question = new CheckBoxList();
                    break;
                case "stomachache":
                    controlType = ControlType.StomachAche;
                    question = new Stomache();
                    break;
                case "vpss":
                    controlType = ControlType.VPSS;
                    question = new VPSS();
                    break;
                case "linkbuttoncheckbox":
                    controlType = ControlType.LinkButtonCheckBox;
                    question = new LinkButtonCheckBox();
                    break;
                case "labelbutton":
                    controlType = ControlType.LabelButton;
                    question = new LabelButton();
                    break;
                case "labelvalue":
                    controlType = ControlType.LabelValue;
                    question = new LabelValue();
                    break;
                case "list":
                    controlType = ControlType.List;
                    question = new List();
                    break;
                case "sum":
                    controlType = ControlType.Sum;
                    question = new Sum();
                    break;
                case "timestamp":
                    controlType = ControlType.TimeStamp;
                    question = new TimeStamp();
                    break;
                case "scalelabel":
                    // Scale labels create a ScaleLabel instance but report the ClickableSlider
                    // control type.
                    controlType = ControlType.ClickableSlider;
                    question = new ScaleLabel();
                    break;
                case "survey":
                    controlType = ControlType.Survey;
                    question = new Survey();
                    break;
                case "bristolchart":
                    controlType = ControlType.BristolChart;
                    question = new BristolControl();
                    break;
                case "table":
                    controlType = ControlType.Table;
                    question = new Table();
                    break;
                case "image":
                    controlType = ControlType.Image;
                    question = new Image();
                    break;
                case "dropdownlist":
                    controlType = ControlType.DropDownBox;
                    question = new DropDownBox();
                    break;
            }
            return question;
        }

        /// <summary>
        /// Recognises only "bristolchart" in any case; null and all other text give Label.
        /// </summary>
        private static ControlType GetControlType(string controlType)
        {
            if (controlType == null)
                return ControlType.Label;

            switch (controlType.ToLower())
            {
                case "bristolchart":
                    return ControlType.BristolChart;
                default:
                    return ControlType.Label;
            }
        }
    }
}

namespace SurveyEngine.Models.Questions
{
    public class RadioButtonList : Question
    {
        public string QuestionToDisplay { get { return Text; } }

        /// <summary>
        /// Same list as Scales, so the answers appear in Ranking order.
        /// </summary>
        public List<Scale> PossibleAnswers
        {
            get { return Scales; }
        }

        public string Tooltip { get { return Comment; } }
    }
}

namespace SurveyEngine.Models.Questions
{
    public class ScaleLabel : Question
    {
        public string LabelToDisplay { get { return Text; } }

        public string Score
        {
            get { return Answer; }
        }

        /// <summary>
        /// Converts Score to int and returns the label of the first scale with that value. A null
        /// answer converts to 0, non-numeric text throws, and no matching scale makes First throw.
        /// </summary>
        public string MeaningOfScore
        {
            get { return Scales.First(s => s.value == Convert.ToInt32(Score)).Label; }
        }
    }
}

namespace SurveyEngine.Models.Questions
{
    public class VPSS : Question
    {
        /// <summary>
        /// Set by GetQuestions to a vertical radio button list that carries the scales.
        /// </summary>
        public Question Question { get; set; }
    }
}

namespace SurveyEngine.Models.Questions
{
    public class Stomache : Question
    {
        public List<Question> CheckBoxItems { get; set; }
    }
}

namespace SurveyEngine.Models.Questions
{
    public class Sum : Question
    {
        /// <summary>
        /// Same conversion rules as LabelButton.PageToShow: null gives 0, non-numeric text throws.
        /// </summary>
        public int PageToPopup { get { return Convert.ToInt32(Comment); } }

        public string SumScore
        {
            get
            {
                // Reading this property also writes Answer, which sends CheckIsAnswered. Answers
                // of members of this group are summed, so "2", "3" and null give "5", since a null
                // string converts to 0; an empty string throws FormatException.
                Answer = AllQuestions.Where(q => q.GroupId == QuestionId).ToList().Sum(q => Convert.ToInt32(q.Answer)).ToString();
                return Answer;
            }
        }

        public string LabelToDisplay { get { return Text; } }
    }
}

namespace SurveyEngine.Models.Questions
{
    public class Survey : Question
    {
        public int PageToStart { get { return Convert.ToInt32(Comment); } }

        /// <summary>
        /// Builds one Survey question per survey package event, with no scales attached. pageId
        /// ends up as the PAGE of the last event's item, or -1 when there are no events.
        /// </summary>
        public static List<Question> GetCurrentSurveys(IEnumerable<ITEM_ITEM> itemItems, out int pageId)
        {
            pageId = -1;
            var currentSurveys = SurveyEngine.Database.Model.SURVEY_PACKAGE_EVENT.GetItems();

            if (!currentSurveys.Any())
                return new List<Question>();

            List<int> ids = new List<int>();

            foreach (var surveyPackageEvent in currentSurveys)
            {
                // Package rows are reloaded for each event; First throws when an event's package
                // has no item row.
                var surveyPackage = SurveyEngine.Database.Model.SURVEY_PACKAGE_ITEM.GetItems().First(sp => sp.SURVEY_PACKAGE_ID == surveyPackageEvent.SURVEY_PACKAGE_ID);
                int itemId = surveyPackage.ITEM_ID;

                // Each loop pass overwrites pageId, so only the last event's page is returned.
                pageId = itemItems.First(i => i.CHILDITEM_ID == itemId).PAGE;

                ids.Add(itemId);
            }

            // Uses the item and meta rows from DatabaseSync rather than the itemItems argument.
            // Sorting the ids does not order the result, because GetQuestions follows metaItems
            // order.
            return Questions.GetQuestions(SurveyEngine.Database.DatabaseSync.GetInstance().ItemItems(), SurveyEngine.Database.DatabaseSync.GetInstance().MetaItems(), new List<META_SCALE>(), ids.OrderBy(i => i).ToList());
        }
    }
}

namespace SurveyEngine.Models.Questions
{
    public class Table : Question
    {
        public List<string> Columns { get; set; }

        /// <summary>
        /// Starts with three fixed column headers; RowItems stays null until a caller sets it.
        /// </summary>
        public Table()
        {
            Columns = new List<string>
            {
                "Naam",
                "Hoeveelheid per keer",
                "Hoe vaak"
            };
        }

        public List<List<string>> RowItems { get; set; }
    }
}

namespace SurveyEngine.Models.Questions
{
    public class TextBox : Question
    {

    }
}

namespace SurveyEngine.Models.Questions
{
    public class TimeStamp : Question
    {
        /// <summary>
        /// Stamps Answer with the current time in invariant format, which also sends
        /// CheckIsAnswered, then inserts a row only if none exists yet. currentSurveyId fills both
        /// the SURVEYEVENT_ID and SURVEY_ID columns.
        /// </summary>
        public void Save(string clientID, string researcher, int currentSurveyId, IZalletroDatabase zalletroDatabase, IDatabase localDatabase)
        {
            Answer = DateTime.Now.ToString(CultureInfo.InvariantCulture);

            // Text values sit inside quoted literals with single quotes doubled, while the numeric
            // ids are joined in as they are.
            string exists = "select count(*) from QUESTION_VALUES where client_id = '" + EscapeSqlText(clientID) + "' AND SURVEYEVENT_ID = " + currentSurveyId +
                                " AND SURVEY_ID = " + currentSurveyId + " AND QUESTION_ID = " + QuestionId + " AND RESEARCHER_ID = '" + EscapeSqlText(researcher) + "'";
            
            // Returns early once a matching row exists, so repeated saves keep the first stored
            // time even though Answer has already changed.
            if (localDatabase.ExecuteScalarInt(exists) > 0)
                return;

            Dictionary<string, object> values = new Dictionary<string, object>()
            {
                {"CLIENT_ID", clientID},
                {"SURVEYEVENT_ID", currentSurveyId},
                {"SURVEY_ID", currentSurveyId},
                {"QUESTION_ID", QuestionId},
                {"QUESTION_VALUE", Answer},
                {"RESEARCHER_ID", researcher},
            };

            localDatabase.ExecuteInsert("QUESTION_VALUES", values);
        }

        /// <summary>
        /// Doubles each single quote, so "O'Neil" becomes "O''Neil"; null stays null and appears as
        /// an empty string when concatenated.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
