/*
 * Mirrors a remote scale table into a local SQLite table and reads it back. Synchronize clears the
 * local rows, queries the remote store, and hands the result to the shared bulk inserter.
 * InsertItems turns imported rows into objects by matching column names and writes them in one
 * transaction. Each method opens its own connection from the dependency service and disposes it on
 * return, so there is no shared state between calls.
 */
using Plugin.Settings;
using SurveyEngine.QuestionEngineServiceReference;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace SurveyEngine.Database.Model
{
    /// <summary>
    /// Each property maps to a column of the same name in both the local and remote tables; no
    /// attribute marks a key column here.
    /// </summary>
    public class META_SCALE
    {
        #region Properties
        /// <summary>
        /// Gets or sets the scale identifier.
        /// </summary>
        /// <value>
        /// The scale identifier.
        /// </value>
        public int SCALE_ID { get; set; }
        public string SCALE_DESCRIPTION { get; set; }
        public int RANKED { get; set; }
        public string VALUE { get; set; }
        public string LABEL { get; set; }
        public int ISACTIVE { get; set; }
        public DateTime INSERT_DATETIME { get; set; }
        public DateTime UPDATE_DATETIME { get; set; }
        public int USER_ID { get; set; }
        public int ID { get; set; }
        public int STUDY_ID { get; set; }
        #endregion
        #region Static Methods
        /// <summary>
        /// Creates the table.
        /// </summary>
        public static void CreateTable()
        {
            using (SQLiteConnection sqLiteConnection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // The table shape comes from the public properties above, so renaming a property
                // changes the local column name.
                sqLiteConnection.CreateTable<META_SCALE>();
            }
        }
        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<META_SCALE> GetItems()
        {
            using (SQLiteConnection sqLiteConnection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // ToList runs the query now, while the connection is still open; returning the
                // deferred query would read from a disposed connection.
                return (from i in sqLiteConnection.Table<META_SCALE>() select i).ToList();
            }
        }
        /// <summary>
        /// Synchronizes the specified zalletro database.
        /// </summary>
        /// <param name="zalletroDatabase">The zalletro database.</param>
        public static void Synchronize(IZalletroDatabase zalletroDatabase, int studyId)
        {
            // The delete finishes and its connection closes before the remote fetch, so if the
            // fetch throws, the local table is left empty.
            using (SQLiteConnection sqLiteConnection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                sqLiteConnection.DeleteAll<META_SCALE>();
            }

            ImportDataModel scale = null;
            // Only these three projects load scales from every study; for any other project,
            // studyId narrows the rows. For example, a studyId of 7 produces "WHERE STUDY_ID = 7".
            if (Constants.CurrentProject == Project.Measure || Constants.CurrentProject == Project.MeasureLinaclotide || Constants.CurrentProject == Project.Tender)
            {
                scale = zalletroDatabase.GetQueryDataTable("SELECT * FROM META_SCALE", Constants.ConnectionNameEnq);
            }
            else
            {
                // The study number is joined into the SQL text as a decimal integer, so no quoting
                // is needed.
                scale = zalletroDatabase.GetQueryDataTable("SELECT * FROM META_SCALE WHERE STUDY_ID = " + studyId, Constants.ConnectionNameEnq);
            }

            DependencyService.Get<ISQLiteDatabase>().InsertBulk(scale);
        }
        /// <summary>
        /// Inserts the items.
        /// </summary>
        /// <param name="importDataModel">The import data model.</param>
        public static void InsertItems(ImportDataModel importDataModel)
        {
            using (SQLiteConnection sqLiteConnection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // All rows go into one transaction, so a large import commits once rather than
                // once per row.
                sqLiteConnection.BeginTransaction();
                List<META_SCALE> items = new List<META_SCALE>();
                foreach (ImportDataRowModel importDataRowModel in importDataModel.ImportDataRowModels)
                {
                    // Each column is found by exact, case-sensitive name with First, which throws
                    // if the column is missing from the row, so a missing column aborts the whole
                    // batch before InsertAll.
                    META_SCALE item = new META_SCALE
                    {
                        SCALE_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => (id.ColumnName == "SCALE_ID")).Value),
                        SCALE_DESCRIPTION = Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => (id.ColumnName == "SCALE_DESCRIPTION")).Value),
                        RANKED = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => (id.ColumnName == "RANKED")).Value),
                        VALUE = Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => (id.ColumnName == "VALUE")).Value),
                        LABEL = Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => (id.ColumnName == "LABEL")).Value),
                        ISACTIVE = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => (id.ColumnName == "ISACTIVE")).Value),
                        INSERT_DATETIME = Convert.ToDateTime(importDataRowModel.ImportDataItemModels.First(id => (id.ColumnName == "INSERT_DATETIME")).Value),
                        UPDATE_DATETIME = Convert.ToDateTime(importDataRowModel.ImportDataItemModels.First(id => (id.ColumnName == "UPDATE_DATETIME")).Value),
                        USER_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => (id.ColumnName == "USER_ID")).Value),
                        ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => (id.ColumnName == "ID")).Value),
                        STUDY_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => (id.ColumnName == "STUDY_ID")).Value),

                    };

                    items.Add(item);

                }

                // For an empty import the list is empty, nothing is inserted, and the empty
                // transaction still commits.
                sqLiteConnection.InsertAll(items);
                // If an exception is thrown before this line, Commit is skipped and the rows
                // written so far are not committed.
                sqLiteConnection.Commit();
            }
        }
        #endregion
    }
}
