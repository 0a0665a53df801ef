/*
 * Keeps a local SQLite copy of survey package settings for each study, with block timing, several
 * EAID references, a decision formula and notification options. Synchronize is the only writer
 * here. It queries APP_GEN_SURVEY_PACKAGE over the Ldot connection, removes the local rows for
 * that study, then inserts one object per returned row. GetItem and GetItems read those rows back
 * by study. CreateTable must have run before any of them, and each method opens and disposes its
 * own connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SurveyEngine.Database.Model
{
    public class SURVEY_PACKAGE_LDOT
    {
        /// <summary>
        /// ID is the primary key, so an imported row whose ID already exists in the table, even
        /// under another study, makes Insert throw.
        /// </summary>
        [SQLite.PrimaryKey]
        public int ID { get; set; }

        public int STUDY_ID { get; set; }

        public int SURVEY_ID { get; set; }

        public int SURVEY_PACKAGE_ID { get; set; }

        public int SURVEY_DURATION_IN_DAYS { get; set; }

        public DateTime FIRST_BLOCK_START_TIME { get; set; }

        public int BLOCK_COUNT { get; set; }

        public int BLOCK_SIZE { get; set; }

        public int BLOCK_MINIMUM_WINDOW_SIZE { get; set; }

        public int BLOCK_DURATION_AVAILABLE { get; set; }

        public int START_DATE_EAID { get; set; }

        public int POSITIVE_DECISION_EAID { get; set; }

        public int NEGATIVE_DECISION_EAID { get; set; }

        public int INCLUSION_EAID { get; set; }

        public int EXCLUSION_EAID { get; set; }

        public int PRELOF_EAID { get; set; }

        public int LOF_EAID { get; set; }

        public string DECISION_FORMULA { get; set; }

        public bool HAS_NOTIFICATION { get; set; }

        public int NOTIFICATION_DELAY { get; set; }

        public int PERIOD { get; set; }

        public bool ISRANDOM { get; set; }

        /// <summary>
        /// sqlite-net creates the table from the properties if it is absent, and otherwise adds any
        /// missing columns.
        /// </summary>
        public static void CreateTable()
        {
            using (var conn = Xamarin.Forms.DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                conn.CreateTable<SURVEY_PACKAGE_LDOT>();
            }
        }

        /// <summary>
        /// Returns the first row that matches both ids; First throws InvalidOperationException when
        /// none matches, rather than returning null.
        /// </summary>
        public static SURVEY_PACKAGE_LDOT GetItem(int studyId, int surveyId)
        {
            using (var conn = Xamarin.Forms.DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                return conn.Table<SURVEY_PACKAGE_LDOT>().First(s => s.STUDY_ID == studyId && s.SURVEY_ID == surveyId);
            }
        }

        /// <summary>
        /// ToList runs the query before the connection is disposed; a study with no rows gives an
        /// empty list, not null.
        /// </summary>
        public static List<SURVEY_PACKAGE_LDOT> GetItems(int studyId)
        {
            using (var conn = Xamarin.Forms.DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                return conn.Table<SURVEY_PACKAGE_LDOT>().Where(s => s.STUDY_ID == studyId).ToList();
            }
        }

        public static void Synchronize(IZalletroDatabase zalletroDatabase, int studyId)
        {
            // The remote data is fetched before anything is deleted, so if this query throws, the
            // local rows for the study stay as they were.
            SurveyEngine.QuestionEngineServiceReference.ImportDataModel importDataModel = zalletroDatabase.GetQueryDataTable("SELECT * FROM APP_GEN_SURVEY_PACKAGE WHERE STUDY_ID = " + studyId, Constants.ConnectionNameLdot);

            using (var conn = Xamarin.Forms.DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // Only rows of this study are removed; packages of other studies stay in the
                // table.
                conn.Execute("Delete from SURVEY_PACKAGE_LDOT WHERE STUDY_ID == ?", studyId);
            }

            // Each Insert runs without a surrounding transaction, so a failure part way leaves the
            // study with only the rows inserted before it.
            using (var conn = Xamarin.Forms.DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                foreach (SurveyEngine.QuestionEngineServiceReference.ImportDataRowModel importDataRowModel in importDataModel.ImportDataRowModels)
                {
                    SURVEY_PACKAGE_LDOT si = new SURVEY_PACKAGE_LDOT();
                    // Columns are looked up by name with First, which throws when one is missing;
                    // through Convert a null becomes 0, DateTime.MinValue or false, depending on
                    // the property type.
                    si.ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "ID").Value);
                    si.STUDY_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "STUDY_ID").Value);
                    si.SURVEY_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "SURVEY_ID").Value);
                    si.SURVEY_PACKAGE_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "SURVEY_PACKAGE_ID").Value);
                    si.SURVEY_DURATION_IN_DAYS = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "SURVEY_DURATION_IN_DAYS").Value);
                    // FIRST_BLOCK_START_TIME is kept as a full DateTime, so both the date and the
                    // time of day from the source are stored.
                    si.FIRST_BLOCK_START_TIME = Convert.ToDateTime(importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "FIRST_BLOCK_START_TIME").Value);
                    si.BLOCK_COUNT = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "BLOCK_COUNT").Value);
                    si.BLOCK_SIZE = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "BLOCK_SIZE").Value);
                    si.BLOCK_MINIMUM_WINDOW_SIZE = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "BLOCK_MINIMUM_WINDOW_SIZE").Value);
                    si.BLOCK_DURATION_AVAILABLE = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "BLOCK_DURATION_AVAILABLE").Value);
                    si.START_DATE_EAID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "START_DATE_EAID").Value);
                    si.POSITIVE_DECISION_EAID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "POSITIVE_DECISION_EAID").Value);
                    si.NEGATIVE_DECISION_EAID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "NEGATIVE_DECISION_EAID").Value);
                    si.INCLUSION_EAID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "INCLUSION_EAID").Value);
                    si.EXCLUSION_EAID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "EXCLUSION_EAID").Value);
                    si.PRELOF_EAID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "PRELOF_EAID").Value);
                    si.LOF_EAID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "LOF_EAID").Value);
                    // Convert.ToBoolean turns a nonzero number into true and a null into false; a
                    // string must read True or False, in any letter case, or it throws
                    // FormatException.
                    si.HAS_NOTIFICATION = Convert.ToBoolean(importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "HAS_NOTIFICATION").Value);
                    si.NOTIFICATION_DELAY = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "NOTIFICATION_DELAY").Value);
                    // The null-conditional ToString keeps a null formula as null instead of
                    // converting it.
                    si.DECISION_FORMULA = importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "DECISION_FORMULA").Value?.ToString();
                    si.PERIOD = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "PERIOD").Value);
                    // The source column is IS_RANDOM, which is spelled differently from the
                    // property.
                    si.ISRANDOM = Convert.ToBoolean(importDataRowModel.ImportDataItemModels.First(i => i.ColumnName == "IS_RANDOM").Value);

                    // Each object is written as soon as it is built, on the second connection
                    // opened for the inserts.
                    conn.Insert(si);
                }
            }
        }
    }
}
