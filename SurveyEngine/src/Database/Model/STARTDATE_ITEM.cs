/*
 * Stores timestamps in a local SQLite table, one row per InsertItem call, with static helpers to
 * create the table, read every row and update a row. Each helper opens its own connection from the
 * ISQLiteDatabase dependency service and disposes it before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using SQLite;
using Plugin.Connectivity;
using Plugin.Settings;
using SurveyEngine.QuestionEngineServiceReference;

namespace SurveyEngine.Database.Model
{
   public class STARTDATE_ITEM
    {
        /// <summary>
        /// SQLite assigns ID on insert, so InsertItem leaves it at zero. UpdateItem therefore needs
        /// an item read back through GetItems to find its row.
        /// </summary>
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int ID { get; set; }


        public DateTime TimeStamp { get; set; }

        public static void CreateTable()
        {
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
               connection.CreateTable<STARTDATE_ITEM>();
            }
        }

        public static List<STARTDATE_ITEM> GetItems()
        {
            List<STARTDATE_ITEM> startDateItems;
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // ToList runs the query while the connection is still open. Returning the lazy
                // query instead would make it execute after the connection is disposed.
                startDateItems = (from i in connection.Table<STARTDATE_ITEM>()
                                 select i).ToList();
            }

            return startDateItems;
        }


        public static void InsertItem(DateTime timeStamp)
        {

            var startDateItem = new STARTDATE_ITEM()
            {
                TimeStamp = timeStamp,
            };

            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // The single item is wrapped in a list so InsertAll can write it inside its own
                // transaction.
                connection.InsertAll(new List<STARTDATE_ITEM>() { startDateItem }, true);
            }

        }

        public static void UpdateItem(STARTDATE_ITEM startDateItem)
        {
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                connection.Update(startDateItem);
            }
        }
    }
}
