/*
 * Stores rows that pair a parent item id with a child item id, plus page, ranking, show and
 * evaluation settings, in a local SQLite table reached through a connection from the Xamarin.Forms
 * dependency service. Every method opens its own connection and disposes it before returning, so
 * no connection state is shared between calls. CreateTable must run before the reads or writes.
 * Synchronize clears the local table, fetches rows from the remote database and passes them to
 * InsertBulk, while InsertItems converts an import model that has already been fetched, field by
 * field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;

namespace SurveyEngine.Database.Model
{
    /// <summary>
    /// No property carries a primary key attribute, so the table accepts duplicate rows.
    /// </summary>
    public class ITEM_ITEM
    {
        public int PARENTITEM_ID { set; get; }
        public int PAGE { set; get; }
        public int RANKED { set; get; }
        public int CHILDITEM_ID { set; get; }
        public int MAX_SHOWS { set; get; }
        public int SHOW { set; get; }
        public int TURNON { set; get; }
        public string EVALUATION { set; get; }
        public DateTime INSERT_DATETIME { set; get; }
        public DateTime UPDATE_DATETIME { set; get; }
        public int USER_ID { set; get; }
        public int STUDY_ID { set; get; }

        public static void CreateTable()
        {
            using (var conn = Xamarin.Forms.DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                conn.CreateTable<ITEM_ITEM>();
            }
        }

        public static IEnumerable<ITEM_ITEM> GetItems()
        {
            using (var conn = Xamarin.Forms.DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // ToList runs the query while the connection is still open; a deferred query would
                // be enumerated only after the using block had disposed the connection.
                return conn.Table<ITEM_ITEM>().Select(i => i).ToList().AsEnumerable();
            }
        }

        public static void InsertItems(SurveyEngine.QuestionEngineServiceReference.ImportDataModel importDataModel)
        {
            using (var conn = Xamarin.Forms.DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // Nothing is committed until every row has converted, so an exception in the loop
                // leaves the table as it was.
                conn.BeginTransaction();

                List<ITEM_ITEM> itemList = new List<ITEM_ITEM>();
                foreach (SurveyEngine.QuestionEngineServiceReference.ImportDataRowModel importDataRowModel in importDataModel.ImportDataRowModels)
                {
                    // Each column is found by name with First, which throws
                    // InvalidOperationException if the row lacks it; through Convert a null value
                    // becomes 0 for integers and DateTime.MinValue for dates.
                    ITEM_ITEM item = new ITEM_ITEM()
                    {
                        PARENTITEM_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "PARENTITEM_ID").Value),
                        PAGE = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "PAGE").Value),
                        RANKED = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "RANKED").Value),
                        CHILDITEM_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "CHILDITEM_ID").Value),
                        MAX_SHOWS = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "MAX_SHOWS").Value),
                        SHOW = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "SHOW").Value),
                        TURNON = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "TURNON").Value),
                        EVALUATION = Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "EVALUATION").Value),
                        INSERT_DATETIME = Convert.ToDateTime(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "INSERT_DATETIME").Value),
                        UPDATE_DATETIME = Convert.ToDateTime(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "UPDATE_DATETIME").Value),
                        USER_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "USER_ID").Value),
                        STUDY_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "STUDY_ID").Value)
                    };

                    itemList.Add(item);
                }
                // The true argument makes InsertAll wrap its inserts in its own transaction,
                // nested inside the one begun above.
                conn.InsertAll(itemList, true);
                conn.Commit();
            }
        }

        /// <summary>
        /// Deletes every local row, not only those of studyId, before refilling the table.
        /// </summary>
        public static void Synchronize(IZalletroDatabase zalletroDatabase, int studyId)
        {
            using (var conn = Xamarin.Forms.DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // This delete is finished and its connection closed before the remote query runs,
                // so a failure below leaves the table empty.
                conn.DeleteAll<ITEM_ITEM>();
            }

            // For the Measure and MeasureLinaclotide projects the whole remote table is fetched
            // and studyId is ignored; for any other project only rows whose STUDY_ID equals
            // studyId are fetched, with the id appended as text to the query.
            SurveyEngine.QuestionEngineServiceReference.ImportDataModel importDataModel = Constants.CurrentProject == Project.Measure || Constants.CurrentProject == Project.MeasureLinaclotide ? zalletroDatabase.GetQueryDataTable("SELECT * FROM ITEM_ITEM", Constants.ConnectionNameEnq) : zalletroDatabase.GetQueryDataTable("SELECT * FROM ITEM_ITEM WHERE STUDY_ID = " + studyId, Constants.ConnectionNameEnq);
            // Rows go in through InsertBulk with the raw import model, not through InsertItems.
            Xamarin.Forms.DependencyService.Get<ISQLiteDatabase>().InsertBulk(importDataModel);
        }
    }
}
