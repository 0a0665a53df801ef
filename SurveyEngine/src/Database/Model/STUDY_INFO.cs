/*
 * Keeps a local SQLite copy of the study's settings row, reached through the ISQLiteDatabase
 * dependency service. Synchronize replaces the local rows with the server's rows for one study,
 * GetItem reads one back by study id, and Delete empties the table. Each method opens its own
 * connection and disposes it before returning.
 */
using System;
using System.Linq;
using Xamarin.Forms;

namespace SurveyEngine.Database.Model
{
    public class STUDY_INFO
    {
        public Int32 ID { get; set; }
        public String NAME { get; set; }
        public Int32 STUDY_ID { get; set; }
        public String MAIN_VIEW { get; set; }
        public String LAYOUT { get; set; }
        public Int32 TEST_SURVEY_ID { get; set; }
        public Int32 START_SURVEY_ID { get; set; }

        public static void CreateTable()
        {
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                connection.CreateTable<STUDY_INFO>();
            }
        }

        /// <summary>
        /// First throws when no local row has this STUDY_ID, for example before Synchronize has
        /// run; with several matches it returns the first.
        /// </summary>
        public static STUDY_INFO GetItem(int studyId)
        {
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                return connection.Table<STUDY_INFO>().First(s => s.STUDY_ID == studyId);
                
            }
        }

        /// <summary>
        /// The server query runs before anything local is touched, so a failing query leaves the
        /// old local rows in place.
        /// </summary>
        public static void Synchronize(IZalletroDatabase zalletroDatabase, int studyId)
        {
            var importDataModel = zalletroDatabase.GetQueryDataTable("SELECT * FROM STUDY_INFO WHERE STUDY_ID = " + studyId, Constants.ConnectionNameEnq);

            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // The table is emptied before any row is converted; if a later row fails to
                // convert, only the rows inserted before it remain.
                connection.DeleteAll<STUDY_INFO>();
            }

            foreach (var importDataRowModel in importDataModel.ImportDataRowModels)
            {
                // Every column must be present, or First throws. A null value becomes 0 for the
                // Convert.ToInt32 columns and stays null for MAIN_VIEW, but throws for NAME and
                // LAYOUT.
                var entry = new STUDY_INFO
                {
                    ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "ID").Value),
                    NAME = importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "NAME").Value.ToString(),
                    STUDY_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "STUDY_ID").Value),
                    MAIN_VIEW = importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "MAIN_VIEW").Value?.ToString(),
                    LAYOUT = importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "LAYOUT").Value.ToString(),
                    TEST_SURVEY_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "TEST_SURVEY_ID").Value),
                    START_SURVEY_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "START_SURVEY_ID").Value)
                };

                // A new connection is opened for each row, so every insert stands on its own.
                using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
                {
                    connection.Insert(entry);
                }
            }
        }

        public static void Delete()
        {
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                connection.DeleteAll<STUDY_INFO>();
            }
        }
    }
}
