/*
 * Keeps a local SQLite copy of survey package events that arrive as import rows of named column
 * values, with helpers to create, check, read, insert, update and clear the table. InsertItems
 * maps each import row to an event by column name and writes the batch in one transaction.
 * GetCompletedEventActionIds reads every stored event and turns each completed one into a single
 * action id string. Every method opens and disposes its own connection from the ISQLiteDatabase
 * dependency service, so the methods share no state beyond the database itself.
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
    public class SURVEY_PACKAGE_EVENT
    {
        /// <summary>
        /// The key is not auto-incremented, so imported ids are kept as given, and inserting an id
        /// that is already stored fails.
        /// </summary>
        [SQLite.PrimaryKey]
        public int SURVEY_PACKAGE_EVENT_ID { get; set; }
        public int SURVEY_PACKAGE_ID { get; set; }
        public DateTime STARTDATE { get; set; }
        public DateTime ENDDATE { get; set; }
        /// <summary>
        /// InsertItems never sets NOTIFICATIONTIME, IsNotification, DayOfSurvey or NotificationId.
        /// Imported events keep default values in these columns until a changed event is passed to
        /// UpdateItem.
        /// </summary>
        public DateTime NOTIFICATIONTIME { get; set; }
        public int DAYSBETWEEN { get; set; }
        public int COMPLETED_SURVEYEVENT { get; set; }
        public int DAYSOPEN { get; set; }
        public int LDOT_REQUIRED_EAID { get; set; }
        public int LDOT_DEACTIVATE_EAID { get; set; }
        public int LDOT_SETSTARTED_EAID { get; set; }
        public int LDOT_SETFINISHED_EAID { get; set; }
        public int LDOT_LASTACTION_EAID { get; set; }
        public DateTime INSERT_DATETIME { get; set; }
        public DateTime UPDATE_DATETIME { get; set; }
        public int USER_ID { get; set; }
        public bool IsNotification { get; set; }
        public int DayOfSurvey { get; set; }
        public int NotificationId { get; set; }


        public static void CreateTable()
        {
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                connection.CreateTable<SURVEY_PACKAGE_EVENT>();
            }
        }

        public static bool TableExists()
        {
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // GetTableInfo lists the table's columns. The list is empty when no table of that
                // name exists, which makes Any() false.
                return connection.GetTableInfo("SURVEY_PACKAGE_EVENT").Any();
            }
        }

      

        public static IEnumerable<SURVEY_PACKAGE_EVENT> GetItems()
        {


            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // ToList reads every row before the using block disposes the connection.
                return (from i in connection.Table<SURVEY_PACKAGE_EVENT>() select i).ToList();
            }
        }

        public static void InsertItems(ImportDataModel importDataModel)
        {
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // BeginTransaction and Commit wrap the whole batch, so the rows are written
                // together rather than each in a separate implicit transaction.
                connection.BeginTransaction();

                var surveyPackageEventList = new List<SURVEY_PACKAGE_EVENT>();
                foreach (var importDataRowModel in importDataModel.ImportDataRowModels)
                {
                    // Each value is looked up by column name. First throws if a row lacks any of
                    // these columns, which stops the import before Commit. A null value does not
                    // throw: it converts to 0 for integer columns and to DateTime.MinValue for
                    // date columns.
                    var surveyPackageEvent = new SURVEY_PACKAGE_EVENT()
                    {
                        SURVEY_PACKAGE_EVENT_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "SURVEY_PACKAGE_EVENT_ID").Value),
                        SURVEY_PACKAGE_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "SURVEY_PACKAGE_ID").Value),
                        STARTDATE = Convert.ToDateTime(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "STARTDATE").Value),
                        ENDDATE = Convert.ToDateTime(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "ENDDATE").Value),
                        DAYSBETWEEN = Convert.ToInt32( importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "DAYSBETWEEN").Value),
                        COMPLETED_SURVEYEVENT = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "COMPLETED_SURVEYEVENT").Value),
                        DAYSOPEN = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "DAYSOPEN").Value),
                        LDOT_REQUIRED_EAID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "LDOT_REQUIRED_EAID").Value),
                        LDOT_SETFINISHED_EAID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "LDOT_SETFINISHED_EAID").Value),
                        LDOT_DEACTIVATE_EAID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "LDOT_DEACTIVATE_EAID").Value),
                        LDOT_SETSTARTED_EAID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "LDOT_SETSTARTED_EAID").Value),
                        LDOT_LASTACTION_EAID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "LDOT_LASTACTION_EAID").Value),
                        INSERT_DATETIME = Convert.ToDateTime(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "INSERT_DATETIME").Value),
                        UPDATE_DATETIME = Convert.ToDateTime(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "UPDATE_DATETIME").Value),
                        USER_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "USER_ID").Value)
                    };


                    surveyPackageEventList.Add(surveyPackageEvent);
                }

                // InsertAll writes the whole list inside the open transaction. An empty import
                // inserts nothing but still commits.
                connection.InsertAll(surveyPackageEventList, true);
                connection.Commit();


            }
        }

        public static void UpdateItem(SURVEY_PACKAGE_EVENT surveyPackageEvent)
        {
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // Update finds the row by SURVEY_PACKAGE_EVENT_ID, so that key must match a stored
                // row for the change to be written.
                connection.Update(surveyPackageEvent);
            }

        }

        public static void InsertItem(SURVEY_PACKAGE_EVENT surveyPackageEvent)
        {
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // Insert fails if this SURVEY_PACKAGE_EVENT_ID is already stored, because the key
                // comes from the caller.
                connection.Insert(surveyPackageEvent);
            }
        }

        public static void DeleteItems()
        {
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                connection.DeleteAll<SURVEY_PACKAGE_EVENT>();
            }
        }
		
		/// <summary>
		/// Events whose COMPLETED_SURVEYEVENT is 0 are skipped. Completion type TakenTooLate yields
		/// LDOT_DEACTIVATE_EAID, and any other nonzero value yields LDOT_SETFINISHED_EAID. For
		/// example, an event taken too late with LDOT_DEACTIVATE_EAID 42 gives "42". The Select is
		/// deferred, but it runs over the in-memory list, so enumerating the result makes no
		/// further database reads.
		/// </summary>
		public static IEnumerable<string> GetCompletedEventActionIds()
        {
            return GetItems().Where(spe => spe.COMPLETED_SURVEYEVENT != 0).ToList().Select(spe => spe.COMPLETED_SURVEYEVENT == (int)CompletedSurveyEventType.TakenTooLate ? spe.LDOT_DEACTIVATE_EAID.ToString(): spe.LDOT_SETFINISHED_EAID.ToString());
        }
    }
}
