/*
 * Mirrors the SURVEY_QUESTION_ROUTING table in the local SQLite store and refreshes it from a
 * remote IZalletroDatabase. Each static method opens and disposes its own connection obtained
 * through DependencyService, so no connection is shared between calls. Synchronize empties the
 * local table and then passes the fetched rows to the platform's InsertBulk. InsertItems instead
 * builds typed rows from an ImportDataModel itself and inserts them as one batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using SurveyEngine.QuestionEngineServiceReference;
using Xamarin.Forms;

namespace SurveyEngine.Database.Model
{
    public class SURVEY_QUESTION_ROUTING
    {
        public Int32 QUESTION_ID { get; set; }
        public String REQUIRED_VALUE1 { get; set; }
        public Int32 QUESTION_ID1 { get; set; }
        public String TURNON { get; set; }
        public Int32 SURVEY_ID { get; set; }
        public String RANKED { get; set; }
        public String VISIBILITY_MODE { get; set; }
        public String ONCONDITION1 { get; set; }
        public String QUESTION_ID2 { get; set; }
        public String REQUIRED_VALUE2 { get; set; }
        public String ONCONDITION2 { get; set; }
        public String ONCOMPARISON { get; set; }
        public String QUESTION_ID3 { get; set; }
        public String REQUIRED_VALUE3 { get; set; }
        public String ONCONDITION3 { get; set; }
        public String ONCOMPARISON2 { get; set; }
        public String INSERT_DATETIME { get; set; }
        public String UPDATE_DATETIME { get; set; }
        public String USER_ID { get; set; }
        public Int32 STUDY_ID { get; set; }

        public static void CreateTable()
        {
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                connection.CreateTable<SURVEY_QUESTION_ROUTING>();
            }
        }

        public static IEnumerable<SURVEY_QUESTION_ROUTING> GetItems()
        {
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // ToList runs the query while the connection is still open; returning the deferred
                // query would read through a disposed connection.
                return connection.Table<SURVEY_QUESTION_ROUTING>().ToList();
            }
        }

        public static void InsertItems(ImportDataModel importDataModel)
        {
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // Rows are inserted inside one transaction so the batch is committed together; if
                // mapping any row throws, Commit is never reached.
                connection.BeginTransaction();
                var tableEntriesQuestions = new List<SURVEY_QUESTION_ROUTING>();
                foreach (var importDataRowModel in importDataModel.ImportDataRowModels)
                {
                    // Only five columns are mapped, so the other properties keep their defaults (0
                    // or null). First throws if a column is missing from the row, while a null
                    // value converts to 0 for ints and to an empty string for strings.
                    var entry = new SURVEY_QUESTION_ROUTING
                    {
                        QUESTION_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "QUESTION_ID").Value),
                        REQUIRED_VALUE1 = Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "REQUIRED_VALUE1").Value),
                        QUESTION_ID1 = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "QUESTION_ID1").Value),
                        TURNON = Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "TURNON").Value),
                        SURVEY_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "SURVEY_ID").Value)
                    };

                    tableEntriesQuestions.Add(entry);
                }
                connection.InsertAll(tableEntriesQuestions);
                connection.Commit();
            }
        }

        public static void Synchronize(IZalletroDatabase zalletroDatabase, int studyId)
        {
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // The local table is cleared before the remote read, so a fetch that fails leaves
                // it empty.
                connection.DeleteAll<SURVEY_QUESTION_ROUTING>();
            }

            // Measure and MeasureLinaclotide load routing for every study; other projects append a
            // filter, e.g. studyId 7 gives "... WHERE STUDY_ID = 7".
            var importDataModel = Constants.CurrentProject == Project.Measure || Constants.CurrentProject == Project.MeasureLinaclotide
                ? zalletroDatabase.GetQueryDataTable("SELECT * FROM SURVEY_QUESTION_ROUTING", Constants.ConnectionNameEnq)
                : zalletroDatabase.GetQueryDataTable("SELECT * FROM SURVEY_QUESTION_ROUTING WHERE STUDY_ID = " + studyId, Constants.ConnectionNameEnq);

            // Insertion goes through the platform InsertBulk rather than InsertItems.
            DependencyService.Get<ISQLiteDatabase>().InsertBulk(importDataModel);
        }
    }
}
