/*
 * Mirrors survey item definitions into a local SQLite table with one row per ITEM_ID, including
 * display settings such as font sizes and routing rules. Synchronize clears the table, fetches
 * rows by SQL query on the Constants.ConnectionNameEnq connection and bulk-inserts them; on iOS it
 * then sets ANSWER_FONT row by row. InsertItems builds each META_ITEM by looking up every column
 * by name and turns the text of ROUTING_TYPE and ANSWER_FONT into enum members. It then inserts
 * the whole list in one transaction. CreateTable must have run before any of these methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Xamarin.Forms;

namespace SurveyEngine.Database.Model
{
    public class META_ITEM
    {
        /// <summary>
        /// ITEM_ID is the primary key, so two imported rows with the same ITEM_ID make the insert
        /// fail, and Update in Synchronize finds its row by this key.
        /// </summary>
        [PrimaryKey]
        public int ITEM_ID { get; set; }

        public int PAGE_ID { get; set; }

        public int SURVEY_ID { get; set; }

        public string MNAME { get; set; }

        public string MLABEL { get; set; }

        public string ITEMTYPE { get; set; }

        public string CONTROLTYPE { get; set; }

        public string DISPLAYTYPE { get; set; }

        public string TEXT { get; set; }

        public int ISREQUIRED { get; set; }

        public string VALUE_INFO { get; set; }

        public int SCALE_ID { get; set; }

        public string INITIAL_VALUE { get; set; }

        public string MCONSTRAINT { get; set; }

        public int MLENGTH { get; set; }

        public string DATATYPE { get; set; }

        public string MMEASURE { get; set; }

        public string MMISSING { get; set; }

        public string QUESTION_NR { get; set; }

        public int QUESTIONWIDTH { get; set; }

        public string QUESTION_COMMENT { get; set; }

        public string QUESTION_COMMENT_TYPE { get; set; }

        public string CUSTOMDISPLAY_ID { get; set; }

        public string DESCRIPTION { get; set; }

        public DateTime INSERT_DATETIME { get; set; }

        public DateTime UPDATE_DATETIME { get; set; }

        public int USER_ID { get; set; }

        public int STUDY_ID { get; set; }

        /// <summary>
        /// Has no initializer, so it holds default(FontSize) until InsertItems or the iOS pass in
        /// Synchronize sets it to Medium or Normal.
        /// </summary>
        public Models.Questions.FontSize ANSWER_FONT { get; set; }

        /// <summary>
        /// InsertItems never assigns this or ANSWERFONTSIZE, so rows built there keep Normal.
        /// </summary>
        public Models.Questions.FontSize QUESTION_FONTSIZE { get; set; } = Models.Questions.FontSize.Normal;

        public Models.Questions.FontSize ANSWERFONTSIZE { get; set; } = Models.Questions.FontSize.Normal;

        public bool IS_STOP_QUESTION { get; set; }

        public bool IS_DELETE_QUESTION { get; set; }

        /// <summary>
        /// Filled from the text column of the same name by the switch in InsertItems, where unknown
        /// text becomes NA.
        /// </summary>
        public Models.Questions.RoutingType ROUTING_TYPE { get; set; }

        public string ROUTING_VALUE { get; set; }

        public bool SHOW_ALL_FOR_STUDY { get; set; }

        public static void CreateTable()
        {
            using (var conn = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {

                conn.CreateTable<META_ITEM>();
            }
        }

        public static IEnumerable<META_ITEM> GetItems()
        {
            using (var conn = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {

                // ToList reads all rows while the connection is still open, so the returned list
                // stays usable after it is disposed.
                return conn.Table<META_ITEM>().Select(i => i).ToList();
            }

        }

        public static void Synchronize(IZalletroDatabase zalletroDatabase, int studyId)
        {
            using (var conn = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                conn.DeleteAll<META_ITEM>();
                // For Project.Measure and Project.MeasureLinaclotide every META_ITEM row is
                // fetched; for any other project only rows of the given study, e.g. studyId 12
                // gives the filter STUDY_ID = 12.
                var importDataModel = Constants.CurrentProject == Project.Measure || Constants.CurrentProject== Project.MeasureLinaclotide ? zalletroDatabase.GetQueryDataTable("SELECT * FROM META_ITEM", Constants.ConnectionNameEnq) : zalletroDatabase.GetQueryDataTable($"SELECT * FROM META_ITEM WHERE STUDY_ID = {studyId}", Constants.ConnectionNameEnq);
                DependencyService.Get<ISQLiteDatabase>().InsertBulk(importDataModel);
                // Only on iOS are the stored rows revisited to set ANSWER_FONT from the source
                // text; on other platforms the rows stay as the bulk insert stored them.
                if (Device.OS == TargetPlatform.iOS)
                {
                    // Reads back the rows just inserted. The lookup below uses First, which throws
                    // if a source row's ITEM_ID is not among them.
                    var metaItems = GetItems();
                    conn.BeginTransaction();
                    foreach (var importDataRowModel in importDataModel.ImportDataRowModels)
                    {
                        var answerFont = importDataRowModel.ImportDataItemModels.FirstOrDefault(i => i.ColumnName == "ANSWER_FONT");
                        // Rows whose ANSWER_FONT column is missing, null or empty are skipped and
                        // keep their stored value.
                        if (!string.IsNullOrEmpty(answerFont?.Value?.ToString()))
                        {
                              var font = answerFont.Value.ToString();
                            var itemId = System.Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "ITEM_ID").Value);
                            var item = metaItems.First(m => m.ITEM_ID == itemId);
                            // The match is exact and case-sensitive: "medium" gives Medium, while
                            // any other non-empty text, such as "Medium" or "large", gives Normal.
                            if (font == "medium")
                            {
                                item.ANSWER_FONT = Models.Questions.FontSize.Medium;
                            }
                            else {
                                item.ANSWER_FONT = Models.Questions.FontSize.Normal;
                            }
                            // Update rewrites every column of the row whose ITEM_ID matches, using
                            // the item as read back with only ANSWER_FONT changed.
                            conn.Update(item);
                        }

                    }
                    // All font updates are committed together in the transaction begun before the
                    // loop.
                    conn.Commit();
                }
               
            }
        }

        /// <summary>
        /// Each imported row must contain every column named below except ANSWER_FONT, or First
        /// throws. A null Value gives 0, false or DateTime.MinValue for the numeric, boolean and
        /// date columns.
        /// </summary>
        public static void InsertItems(QuestionEngineServiceReference.ImportDataModel importDataModel)
        {
            using (var conn = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // The whole list is inserted and committed in this one transaction at the end of
                // the method.
                conn.BeginTransaction();
                var lstObj = new List<META_ITEM>();

                foreach (var importDataRowModel in importDataModel.ImportDataRowModels)
                {
                    var obj = new META_ITEM()
                    {
                        ITEM_ID = System.Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "ITEM_ID").Value),
                        PAGE_ID = System.Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "PAGE_ID").Value),
                        SURVEY_ID = System.Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "SURVEY_ID").Value),
                        MNAME = System.Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "MNAME").Value),
                        MLABEL = System.Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "MLABEL").Value),
                        ITEMTYPE = System.Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "ITEMTYPE").Value),
                        CONTROLTYPE = System.Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "CONTROLTYPE").Value),
                        DISPLAYTYPE = System.Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "DISPLAYTYPE").Value),
                        TEXT = System.Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "TEXT").Value),
                        ISREQUIRED = System.Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "ISREQUIRED").Value),
                        VALUE_INFO = System.Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "VALUE_INFO").Value),
                        SCALE_ID = System.Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "SCALE_ID").Value),
                        INITIAL_VALUE = System.Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "INITIAL_VALUE").Value),
                        MCONSTRAINT = System.Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "MCONSTRAINT").Value),
                        MLENGTH = System.Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "MLENGTH").Value),
                        DATATYPE = System.Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "DATATYPE").Value),
                        MMEASURE = System.Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "MMEASURE").Value),
                        MMISSING = System.Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "MMISSING").Value),
                        QUESTION_NR = System.Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "QUESTION_NR").Value),
                        QUESTIONWIDTH = System.Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "QUESTIONWIDTH").Value),
                        QUESTION_COMMENT = System.Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "QUESTION_COMMENT").Value),
                        QUESTION_COMMENT_TYPE = System.Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "QUESTION_COMMENT_TYPE").Value),
                        CUSTOMDISPLAY_ID = System.Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "CUSTOMDISPLAY_ID").Value),
                        DESCRIPTION = System.Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "DESCRIPTION").Value),
                        INSERT_DATETIME = System.Convert.ToDateTime(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "INSERT_DATETIME").Value),
                        UPDATE_DATETIME = System.Convert.ToDateTime(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "UPDATE_DATETIME").Value),
                        USER_ID = System.Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "USER_ID").Value),
                        STUDY_ID = System.Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "STUDY_ID").Value),
                        IS_STOP_QUESTION = System.Convert.ToBoolean(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "IS_STOP_QUESTION").Value),
                        IS_DELETE_QUESTION = System.Convert.ToBoolean(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "IS_DELETE_QUESTION").Value),
                        SHOW_ALL_FOR_STUDY = System.Convert.ToBoolean(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "SHOW_ALL_FOR_STUDY").Value),
                        ROUTING_VALUE = System.Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "ROUTING_VALUE").Value),
                    };
                    // ROUTING_TYPE comes as text and is mapped to the enum apart from the
                    // initializer above.
                    var routingType = System.Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "ROUTING_TYPE").Value);
                    // Matching is exact: "StopAndDelete" gives StopAndDelete, while "stop", an
                    // empty string or any unknown text gives NA.
                    switch (routingType)
                    {
                        case "Stop":
                            obj.ROUTING_TYPE = Models.Questions.RoutingType.Stop;
                            break;
                        case "Delete":
                            obj.ROUTING_TYPE = Models.Questions.RoutingType.Delete;
                            break;
                        case "StopAndDelete":
                            obj.ROUTING_TYPE = Models.Questions.RoutingType.StopAndDelete;
                            break;
                        default:
                            obj.ROUTING_TYPE = Models.Questions.RoutingType.NA;
                            break;
                    }
                    // Sync Answer font 
                    var font = System.Convert.ToString(importDataRowModel.ImportDataItemModels.FirstOrDefault(id => id.ColumnName == "ANSWER_FONT")?.Value);
                    // FirstOrDefault makes ANSWER_FONT the only optional column: when it is
                    // missing, font is null and the item gets Normal, as it does for any text
                    // other than "medium".
                    if (font == "medium")
                    {
                        obj.ANSWER_FONT = Models.Questions.FontSize.Medium;
                    }
                    else {
                        obj.ANSWER_FONT = Models.Questions.FontSize.Normal;
                    }
                    lstObj.Add(obj);
                }
                // Items are added in the order of the imported rows, and none reach the table
                // before Commit.
                conn.InsertAll(lstObj);
                conn.Commit();
            }
        }







    }


}
