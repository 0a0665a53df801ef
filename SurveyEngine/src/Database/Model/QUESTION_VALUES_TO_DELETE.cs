/*
 * Keeps a local SQLite list of answer KEYs marked for deletion, each with its subject and its
 * insert and update times, apart from the answers themselves. As in QUESTION_VALUES, each method
 * opens and disposes its own connection from the ISQLiteDatabase supplied by DependencyService.
 * InsertItems writes imported rows in one transaction, GetItems returns just the keys, and
 * GetFullItems returns whole rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using SurveyEngine.QuestionEngineServiceReference;
using SQLite;

namespace SurveyEngine.Database.Model
{
    public class QUESTION_VALUES_TO_DELETE
    {
        public string KEY { get; set; }
        public int SUBJECT_ID { get; set; }
        public DateTime INSERT_DATETIME { get; set; }
        public DateTime UPDATE_DATETIME { get; set; }

        public static void CreateTable()
        {
            using (var conn = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                conn.CreateTable<QUESTION_VALUES_TO_DELETE>();
            }
        }

        public static QUESTION_VALUES_TO_DELETE GetItem(string key)
        {
            using (var conn = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // Unlike QUESTION_VALUES.GetItem, which returns null, this throws when no row has
                // the key.
                return conn.Table<QUESTION_VALUES_TO_DELETE>().First(q => q.KEY == key);
            }
        }

        public static IEnumerable<string> GetItems()
        {
            using (var conn = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // Loads whole rows and then keeps only KEY in memory, so the result follows the
                // table's row count.
                return conn.Table<QUESTION_VALUES_TO_DELETE>().ToList().Select(k=>k.KEY).ToList();
            }
        }

        public static IEnumerable<QUESTION_VALUES_TO_DELETE> GetFullItems()
        {
            using (var conn = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                return conn.Table<QUESTION_VALUES_TO_DELETE>().ToList();
            }
        }

        public static void Insert(QUESTION_VALUES_TO_DELETE questionValueToDelete)
        {
            using (var conn = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                conn.Insert(questionValueToDelete);
            }
        }

        /// <summary>
        /// Reads only the SUBJECT_ID, INSERT_DATETIME, UPDATE_DATETIME and KEY columns of each
        /// import row, and throws if any of them is missing.
        /// </summary>
        public static void InsertItems(ImportDataModel importDataModel)
        {
            using (var conn = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                conn.BeginTransaction();
                var questionValuesList = new List<QUESTION_VALUES_TO_DELETE>();

                // Unlike QUESTION_VALUES.InsertItems, nothing here skips keys already in the
                // table; every imported row is queued.
                foreach (var importDataRowModel in importDataModel.ImportDataRowModels)
                {
                    var questionValue = new QUESTION_VALUES_TO_DELETE
                    {
                        SUBJECT_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "SUBJECT_ID").Value),
                        INSERT_DATETIME = Convert.ToDateTime(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "INSERT_DATETIME").Value),
                        UPDATE_DATETIME = Convert.ToDateTime(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "UPDATE_DATETIME").Value),
                        KEY = Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "KEY").Value),
                    };

                    questionValuesList.Add(questionValue);
                }
                // The queued rows are written in one InsertAll call, and Commit closes the
                // transaction begun above.
                conn.InsertAll(questionValuesList, true);
                conn.Commit();
            }
        }

        public static bool TableExists()
        {
            using (var conn = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // An empty column list from GetTableInfo means the table is missing, so a false
                // result tells callers to run CreateTable first.
                return conn.GetTableInfo("QUESTION_VALUES_TO_DELETE").Any();
            }
        }
    }
}
