/*
 * Keeps a local SQLite copy of survey package items and rebuilds it from a remote query.
 * Synchronize empties the table, fetches rows through the given IZalletroDatabase and passes the
 * result to the ISQLiteDatabase service's InsertBulk. For the Measure project it fetches every
 * row; otherwise it fetches only rows of the given study. InsertItems separately maps import rows
 * to items by column name and inserts them in one transaction. Each helper opens and disposes its
 * own connection.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using SQLite;
using System.Linq;

using Plugin.Connectivity;
using Plugin.Settings;
using SurveyEngine.QuestionEngineServiceReference;

namespace SurveyEngine.Database.Model
{
    /// <summary>
    /// No property is marked as a primary key, so the table accepts identical rows and has no key
    /// for updating a single row.
    /// </summary>
    public class SURVEY_PACKAGE_ITEM
    {
        public int SURVEY_PACKAGE_ID { get; set; }
        public int PAGE { get; set; }
        public int RANKED { get; set; }
        public int ITEM_ID { get; set; }
        public int MAX_SHOWS { get; set; }
        public int SHOW { get; set; }
        public int TURNON { get; set; }
        public string EVALUATION { get; set; }
        public DateTime INSERT_DATETIME { get; set; }
        public DateTime UPDATE_DATETIME { get; set; }
        public int USER_ID { get; set; }
        public int STUDY_ID { get; set; }


        public static void CreateTable()
        {
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                connection.CreateTable<SURVEY_PACKAGE_ITEM>();
            }
        }


        public static IEnumerable<SURVEY_PACKAGE_ITEM> GetItems()
        {


            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // ToList reads all rows before the connection is disposed, so the caller gets a
                // filled list rather than a query on a closed connection.
                return (from i in connection.Table<SURVEY_PACKAGE_ITEM>() select i).ToList();
            }
        }

        public static void Synchronize(IZalletroDatabase zalletroDatabase,int studyId)
        {
            ImportDataModel importDataModel =null;
            //clear all rows of the table
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // The delete happens before the download. If the query or the bulk insert throws,
                // the table is left empty.
                connection.DeleteAll<SURVEY_PACKAGE_ITEM>();
            }

            //download the data from the service

            if (Constants.CurrentProject == Project.Measure)
            {
                // The Measure project downloads the items of all studies and ignores studyId.
                importDataModel = zalletroDatabase.GetQueryDataTable("SELECT * FROM SURVEY_PACKAGE_ITEM", Constants.ConnectionNameEnq);
            }
            else
            {
                // For example, with studyId 7 the query becomes "SELECT * FROM SURVEY_PACKAGE_ITEM
                // WHERE STUDY_ID = 7".
                importDataModel = zalletroDatabase.GetQueryDataTable("SELECT * FROM SURVEY_PACKAGE_ITEM WHERE STUDY_ID = " +studyId, Constants.ConnectionNameEnq);
    
            }
            
      
            //insert all the data.
            DependencyService.Get<ISQLiteDatabase>().InsertBulk(importDataModel);
        }


        public static void InsertItems(ImportDataModel importDataModel)
        {
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // BeginTransaction and Commit wrap all inserts, so the batch is written as one
                // transaction.
                connection.BeginTransaction();

                var surveyPackageItemList = new List<SURVEY_PACKAGE_ITEM>();

                foreach (ImportDataRowModel importDataRowModel in importDataModel.ImportDataRowModels)
                {
                    // Every listed column must be present in each row, or First throws before
                    // Commit is reached. Null integer or date values convert to 0 or
                    // DateTime.MinValue instead of throwing.
                    var surveyPackageItem = new SURVEY_PACKAGE_ITEM()
                    {
                        SURVEY_PACKAGE_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "SURVEY_PACKAGE_ID").Value),
                        PAGE = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "PAGE").Value),
                        RANKED = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "RANKED").Value),
                        ITEM_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "ITEM_ID").Value),
                        MAX_SHOWS = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "MAX_SHOWS").Value),
                        SHOW = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "SHOW").Value),
                        TURNON = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "TURNON").Value),
                        EVALUATION = Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "EVALUATION").Value),
                        INSERT_DATETIME = Convert.ToDateTime(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "INSERT_DATETIME").Value),
                        UPDATE_DATETIME = Convert.ToDateTime(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "UPDATE_DATETIME").Value),
                        USER_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "USER_ID").Value),
                        STUDY_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "STUDY_ID").Value)
                    };


                    surveyPackageItemList.Add(surveyPackageItem);
                }

                // InsertAll writes the whole list within the open transaction. An empty import
                // inserts nothing but still commits.
                connection.InsertAll(surveyPackageItemList, true);
                connection.Commit();


            }
        }
    }
}
