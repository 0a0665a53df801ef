/*
 * Stand-in for the QuestionEngine server, which can't be had here: its databases. Each connection
 * name that a call sends (TENDER_ENQ_PRO, TENDER_LDOT_PRO, ...) is one SQLite file in the data
 * folder. A missing file is created from the seed folder when first used: oracle.sql (what Oracle
 * has built in), then schema-ldot.sql for a name with LDOT in it or schema-enq.sql for any other,
 * then NAME.sql when there is one.
 */
using System.IO;
using Microsoft.Data.Sqlite;

namespace QuestionEngineService
{
    public class Databases
    {
        private readonly object _locker = new object();

        public Databases(string dataFolder)
        {
            DataFolder = dataFolder;
            Directory.CreateDirectory(dataFolder);
        }

        public string DataFolder { get; }

        public static string SeedFolder => Path.Combine(System.AppContext.BaseDirectory, "seed");

        public SqliteConnection Open(string connectionName)
        {
            var file = Path.Combine(DataFolder, connectionName + ".db");
            lock (_locker)
            {
                if (!File.Exists(file))
                {
                    Create(file, connectionName);
                }
            }

            var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Mode = SqliteOpenMode.ReadWrite }.ToString());
            connection.Open();
            return connection;
        }

        private static void Create(string file, string connectionName)
        {
            var schema = connectionName.Contains("LDOT") ? "schema-ldot.sql" : "schema-enq.sql";
            var content = Path.Combine(SeedFolder, connectionName + ".sql");
            var building = file + ".new";
            File.Delete(building);

            using (var connection = new SqliteConnection("Data Source=" + building + ";Pooling=False"))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    Run(transaction, Path.Combine(SeedFolder, "oracle.sql"));
                    Run(transaction, Path.Combine(SeedFolder, schema));
                    if (File.Exists(content))
                    {
                        Run(transaction, content);
                    }
                    transaction.Commit();
                }
            }

            // Built aside and moved in whole, so that a seed that fails leaves no half-made database.
            File.Move(building, file);
        }

        private static void Run(SqliteTransaction transaction, string sqlFile)
        {
            using (var command = transaction.Connection.CreateCommand())
            {
                command.Transaction = transaction;
                command.CommandText = File.ReadAllText(sqlFile);
                command.ExecuteNonQuery();
            }
        }
    }
}
