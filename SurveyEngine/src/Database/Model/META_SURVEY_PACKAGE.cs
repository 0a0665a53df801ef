using Plugin.Settings;
using SurveyEngine.QuestionEngineServiceReference;
using Xamarin.Forms;

namespace SurveyEngine.Database.Model
{
    #region Using Directives

    using SQLite;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    #endregion

    public class META_SURVEY_PACKAGE
    {
        #region Properties

        /// <summary>
        /// Gets or sets the survey package identifier.
        /// </summary>
        /// <value>
        /// The survey package identifier.
        /// </value>
        public int SURVEY_PACKAGE_ID { get; set; }

        /// <summary>
        /// Gets or sets the m name.
        /// </summary>
        /// <value>
        /// The m name.
        /// </value>
        public string MNAME { get; set; }

        /// <summary>
        /// Gets or sets the intro.
        /// </summary>
        /// <value>
        /// The intro.
        /// </value>
        public string INTRO { get; set; }

        /// <summary>
        /// Gets or sets the outro.
        /// </summary>
        /// <value>
        /// The outro.
        /// </value>
        public string OUTRO { get; set; }

        /// <summary>
        /// Gets or sets the question bullets.
        /// </summary>
        /// <value>
        /// The question bullets.
        /// </value>
        public int QUESTION_BULLETS { get; set; }

        /// <summary>
        /// Gets or sets the question numbers.
        /// </summary>
        /// <value>
        /// The question numbers.
        /// </value>
        public int QUESTION_NUMBERS { get; set; }

        /// <summary>
        /// Gets or sets the progress bar.
        /// </summary>
        /// <value>
        /// The progress bar.
        /// </value>
        public int PROGRESS_BAR { get; set; }

        /// <summary>
        /// Gets or sets the failcriterea.
        /// </summary>
        /// <value>
        /// The failcriterea.
        /// </value>
        public string FAILCRITEREA { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string DESCRIPTION { get; set; }

        /// <summary>
        /// Gets or sets the evaluation.
        /// </summary>
        /// <value>
        /// The evaluation.
        /// </value>
        public int EVALUATION { get; set; }

        /// <summary>
        /// Gets or sets the insert datetime.
        /// </summary>
        /// <value>
        /// The insert datetime.
        /// </value>
        public DateTime INSERT_DATETIME { get; set; }

        /// <summary>
        /// Gets or sets the update datetime.
        /// </summary>
        /// <value>
        /// The update datetime.
        /// </value>
        public DateTime UPDATE_DATETIME { get; set; }

        /// <summary>
        /// Gets or sets the user identifier.
        /// </summary>
        /// <value>
        /// The user identifier.
        /// </value>
        public int USER_ID { get; set; }

        /// <summary>
        /// Gets or sets the study identifier.
        /// </summary>
        /// <value>
        /// The study identifier.
        /// </value>
        public int STUDY_ID { get; set; }

        #endregion

        #region Static Methods

        /// <summary>
        /// Inserts all active user.
        /// </summary>
        /// <param name="importDataModel">The import data model.</param>
        public static void InsertItems(ImportDataModel importDataModel)
        {
            using (SQLiteConnection sqLiteConnection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                sqLiteConnection.BeginTransaction();
                var items = new List<META_SURVEY_PACKAGE>();
                foreach (var importDataRowModel in importDataModel.ImportDataRowModels)
                {
                    var item = new META_SURVEY_PACKAGE
                    {
                        SURVEY_PACKAGE_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => (id.ColumnName == "SURVEY_PACKAGE_ID")).Value),
                        MNAME = Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => (id.ColumnName == "MNAME")).Value),
                        INTRO = Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => (id.ColumnName == "INTRO")).Value),
                        OUTRO = Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => (id.ColumnName == "OUTRO")).Value),
                        QUESTION_BULLETS = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => (id.ColumnName == "QUESTION_BULLETS")).Value),
                        QUESTION_NUMBERS = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => (id.ColumnName == "QUESTION_NUMBERS")).Value),
                        PROGRESS_BAR = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => (id.ColumnName == "PROGRESS_BAR")).Value),
                        FAILCRITEREA = Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => (id.ColumnName == "FAILCRITEREA")).Value),
                        DESCRIPTION = Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => (id.ColumnName == "DESCRIPTION")).Value),
                        EVALUATION = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => (id.ColumnName == "EVALUATION")).Value),
                        INSERT_DATETIME = Convert.ToDateTime(importDataRowModel.ImportDataItemModels.First(id => (id.ColumnName == "INSERT_DATETIME")).Value),
                        UPDATE_DATETIME = Convert.ToDateTime(importDataRowModel.ImportDataItemModels.First(id => (id.ColumnName == "UPDATE_DATETIME")).Value),
                        USER_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => (id.ColumnName == "USER_ID")).Value),
                        STUDY_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => (id.ColumnName == "STUDY_ID")).Value)
                    };

                    items.Add(item);

                }

                sqLiteConnection.InsertAll(items);
                sqLiteConnection.Commit();
            }
        }

        /// <summary>
        /// Creates the table.
        /// </summary>
        public static void CreateTable()
        {
            using (SQLiteConnection sqLiteConnection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                sqLiteConnection.CreateTable<META_SURVEY_PACKAGE>();
            }
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<META_SURVEY_PACKAGE> GetItems()
        {
            using (SQLiteConnection sqLiteConnection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                return (from i in sqLiteConnection.Table<META_SURVEY_PACKAGE>() select i).ToList();
            }
        }

        /// <summary>
        /// Synchronizes the specified zalletro database.
        /// </summary>
        /// <param name="zalletroDatabase">The zalletro database.</param>
        public static void Synchronize(IZalletroDatabase zalletroDatabase, int studyId)
        {
            using (SQLiteConnection sqLiteConnection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                sqLiteConnection.DeleteAll<META_SURVEY_PACKAGE>();
            }

            ImportDataModel surveyPackages = null;
            if (Constants.CurrentProject == Project.Measure || Constants.CurrentProject == Project.MeasureLinaclotide)
            {
                surveyPackages = zalletroDatabase.GetQueryDataTable("SELECT * FROM META_SURVEY_PACKAGE", Constants.ConnectionNameEnq);
            }
            else
            {
                surveyPackages = zalletroDatabase.GetQueryDataTable("SELECT * FROM META_SURVEY_PACKAGE WHERE STUDY_ID = " + studyId, Constants.ConnectionNameEnq);
            }

            DependencyService.Get<ISQLiteDatabase>().InsertBulk(surveyPackages);
        }

        #endregion
    }
}
