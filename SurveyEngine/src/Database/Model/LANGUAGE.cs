/*
 * Keeps a local SQLite table of LANGUAGE rows, each an ID and a CODE, filled from imported data.
 * CreateTable must run before the other methods. Synchronize empties the table and refills it
 * through the bulk insert of the ISQLiteDatabase service. InsertItems maps imported rows by column
 * name and inserts them in one transaction.
 */
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace SurveyEngine.Database.Model
{

    public class LANGUAGE
    {
        public int ID { get; set; }

        public string CODE { get; set; }

        public static void CreateTable()
        {
            using (var conn = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {

                conn.CreateTable<LANGUAGE>();
            }
        }

        public static IEnumerable<LANGUAGE> GetItems()
        {
            using (var conn = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {

                // ToList reads all rows before the using block disposes the connection, so callers
                // can enumerate the result afterwards.
                return conn.Table<LANGUAGE>().Select(i => i).ToList();
            }

        }

        public static void Synchronize(IZalletroDatabase zalletroDatabase)
        {
            using (var conn = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                conn.DeleteAll<LANGUAGE>();
                var tableName = typeof(LANGUAGE).Name;
                var importDataModel = zalletroDatabase.GetDataTable(tableName);
                // The source table is chosen by the class name, so renaming the class changes
                // which table GetDataTable reads.
                DependencyService.Get<ISQLiteDatabase>().InsertBulk(importDataModel);
            }

        }

        public static void InsertItems(QuestionEngineServiceReference.ImportDataModel importDataModel)
        {
            using (var conn = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                conn.BeginTransaction();
                var lstObj = new List<LANGUAGE>();

                foreach (var importDataRowModel in importDataModel.ImportDataRowModels)
                {

                    // First throws when a row lacks an ID or CODE column, so every imported row
                    // must carry both.
                    var obj = new LANGUAGE()
                    {
                        ID = System.Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "ID").Value),
                        CODE = importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "CODE").Value.ToString(),
                    }; lstObj.Add(obj);
                }
                conn.InsertAll(lstObj);
                conn.Commit();
            }
        }

    }
}
