/*
 * Keeps one local record of the remote database version and checks it against the server.
 * Synchronize clears the table and stores the VERSION column of the first fetched row as
 * LASTVERSION. IsRightDatabaseVersion compares that stored value with the first row of the remote
 * VERSION table. Each method opens and disposes its own connection.
 */
using System;
using System.Linq;
using Xamarin.Forms;

namespace SurveyEngine.Database.Model
{
    public class VERSION
    {
        public String LASTVERSION { get; set; }
        public Int32 ID { get; set; }
        public Int32 STUDY_ID { get; set; }
        
        public static void CreateTable()
        {
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                connection.CreateTable<VERSION>();
            }
        }

        private static VERSION GetItem()
        {
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // Only the first row is read; FirstOrDefault yields null when the table is empty.
                return connection.Table<VERSION>().AsEnumerable().Select(i => i).FirstOrDefault();
            }
        }

        public static void Synchronize(IZalletroDatabase zalletroDatabase, int studyId)
        {
            // Measure and Tender read the whole table, and other projects filter by STUDY_ID.
            // Either way only row 0 is used, and an empty result throws when it is read.
            var importDataModel = Constants.CurrentProject == Project.Measure || Constants.CurrentProject == Project.Tender
                ? zalletroDatabase.GetQueryDataTable("SELECT * FROM VERSION", Constants.ConnectionNameEnq)
                : zalletroDatabase.GetQueryDataTable("SELECT * FROM VERSION WHERE STUDY_ID = " + studyId, Constants.ConnectionNameEnq);

            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                connection.DeleteAll<VERSION>();
            }

            // Only LASTVERSION is set, so ID and STUDY_ID stay 0.
            AddItem(new VERSION
            {
                LASTVERSION = importDataModel.ImportDataRowModels[0].ImportDataItemModels.First(i => i.ColumnName == "VERSION").Value.ToString()
            });
        }

        private static void AddItem(VERSION version)
        {
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                connection.Insert(version);
            }
        }

        public static bool IsRightDatabaseVersion(IZalletroDatabase zalletroDatabase)
        {
            // This remote read sits outside the try, so its failures propagate. A missing local
            // row gives false through the null comparison, and a remote result with no rows or no
            // VERSION column is caught and also returns false.
            var importDataModel = zalletroDatabase.GetDataTable("VERSION");

            try
            {
                var item = GetItem();
                return item?.LASTVERSION == importDataModel.ImportDataRowModels[0].ImportDataItemModels.First(i => i.ColumnName == "VERSION").Value.ToString();
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void Delete()
        {
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                connection.DeleteAll<VERSION>();
            }
        }
    }
}
