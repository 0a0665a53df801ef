/*
 * Stand-in for the QuestionEngine server, which can't be had here: the operations that the app
 * calls, doing their work on the SQLite database of the connection name that each call sends.
 * The queries that the app sends are run as they are; values always go in as SQL parameters.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using SurveyEngine.QuestionEngineServiceReference;

namespace QuestionEngineService
{
    public class QuestionEngine : IQuestionEngine
    {
        private readonly Databases _databases;

        public QuestionEngine(Databases databases)
        {
            _databases = databases;
        }

        public ImportDataModel GetDataTable(string tableName, string connectionString)
        {
            return Query("SELECT * FROM " + Quote(tableName), connectionString, tableName, null);
        }

        public ImportDataModel GetQueryDataTable(string query, string connectionString)
        {
            var from = Regex.Match(query, @"\bFROM\s+""?([\w$#.]+)", RegexOptions.IgnoreCase);
            return Query(query, connectionString, from.Success ? from.Groups[1].Value : null, null);
        }

        public int ExecuteNonQuery(string query, string connectionString)
        {
            return Execute(query, connectionString, null);
        }

        public int ExecuteInsert(string tableName, Dictionary<string, object> valuesToSet, string connectionString)
        {
            return Execute(InsertStatement("INSERT", tableName, valuesToSet.Keys), connectionString, valuesToSet);
        }

        public int ExecuteUpdateOrInsert(string tableName, Dictionary<string, object> valuesToSet, List<string> primaryKeys, string connectionString)
        {
            var set = valuesToSet.Keys.Where(c => !primaryKeys.Contains(c)).Select(c => Quote(c) + " = " + Parameter(c));
            var where = primaryKeys.Select(c => Quote(c) + " = " + Parameter(c));
            var update = "UPDATE " + Quote(tableName) + " SET " + string.Join(", ", set) + " WHERE " + string.Join(" AND ", where);

            var updated = Execute(update, connectionString, valuesToSet);
            return updated > 0 ? updated : ExecuteInsert(tableName, valuesToSet, connectionString);
        }

        public string ExecuteScalarString(string query, string connectionString)
        {
            return Convert.ToString(Scalar(query, connectionString, null), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// -1 when the query gives no row or NULL (the app reads -1 as "none", e.g. for MAX (ID)).
        /// </summary>
        public int ExecuteScalarInt(string query, string connectionString)
        {
            var value = Scalar(query, connectionString, null);
            return value == null ? -1 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Each row replaces the row with the same primary key, or is added.
        /// </summary>
        public void UpdateOrInsertImportDataModel(ImportDataModel importDataModel, string connectionString)
        {
            using (var connection = _databases.Open(connectionString))
            using (var transaction = connection.BeginTransaction())
            {
                foreach (var row in importDataModel.ImportDataRowModels)
                {
                    var values = row.ImportDataItemModels.ToDictionary(i => i.ColumnName, i => i.Value);
                    using (var command = Command(connection, InsertStatement("INSERT OR REPLACE", importDataModel.TableName, values.Keys), values))
                    {
                        command.Transaction = transaction;
                        command.ExecuteNonQuery();
                    }
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// The files of the data folder's images folder, by file name.
        /// </summary>
        public Dictionary<string, byte[]> GetImages()
        {
            var folder = Path.Combine(_databases.DataFolder, "images");
            return Directory.Exists(folder)
                ? Directory.GetFiles(folder).ToDictionary(Path.GetFileName, File.ReadAllBytes)
                : new Dictionary<string, byte[]>();
        }

        public int GetSubjectID(string registrationId, string connectionString)
        {
            var id = Scalar("SELECT ID FROM SUBJECT WHERE REGISTRATION_ID = $registrationId ORDER BY ID",
                connectionString, new Dictionary<string, object> { { "registrationId", registrationId } });
            return id == null ? -1 : Convert.ToInt32(id);
        }

        public int GetSubjectIDForStudy(string registrationId, int studyId, string connectionString)
        {
            var id = Scalar("SELECT ID FROM SUBJECT WHERE REGISTRATION_ID = $registrationId AND STUDY_ID = $studyId",
                connectionString, new Dictionary<string, object> { { "registrationId", registrationId }, { "studyId", studyId } });
            return id == null ? -1 : Convert.ToInt32(id);
        }

        public string GetRegistrationId(int subjectId, string connectionString)
        {
            var registrationId = Scalar("SELECT REGISTRATION_ID FROM SUBJECT WHERE ID = $subjectId",
                connectionString, new Dictionary<string, object> { { "subjectId", subjectId } });
            return registrationId == null ? string.Empty : registrationId.ToString();
        }

        public int GetStudyID(int subjectId, string connectionString)
        {
            var studyId = Scalar("SELECT STUDY_ID FROM SUBJECT WHERE ID = $subjectId",
                connectionString, new Dictionary<string, object> { { "subjectId", subjectId } });
            return studyId == null ? -1 : Convert.ToInt32(studyId);
        }

        /// <summary>
        /// When the event action was first registered for the subject; DateTime.MinValue when never.
        /// </summary>
        public DateTime RetrieveStartDate(int subjectID, int eventActionId, string connectionString)
        {
            var date = Scalar("SELECT REGISTRATION_DATE FROM SUBJECT_EVENT_ACTION_REGISTRY WHERE SUBJECT_ID = $subjectId AND STUDY_EVENT_ACTION_ID = $eventActionId ORDER BY REGISTRATION_DATE LIMIT 1",
                connectionString, new Dictionary<string, object> { { "subjectId", subjectID }, { "eventActionId", eventActionId } });
            return date == null ? DateTime.MinValue : (DateTime)date;
        }

        public void SetEventAction(int subjectId, int eventActionId, string connectionString)
        {
            Execute("INSERT INTO SUBJECT_EVENT_ACTION_REGISTRY (SUBJECT_ID, STUDY_EVENT_ACTION_ID, REGISTRATION_DATE) VALUES ($subjectId, $eventActionId, $now)",
                connectionString,
                new Dictionary<string, object> { { "subjectId", subjectId }, { "eventActionId", eventActionId }, { "now", DateTime.Now } });
        }

        /// <summary>
        /// 1 when the confirming event action is registered for the subject, else 0 when the
        /// rejecting one is, else -1.
        /// </summary>
        public int IsIncluded(string subjectId, int inclusionConfirmedEventActionId, int inclusionRejectedEventActionId, string connectionString)
        {
            var registered = Keys("SELECT STUDY_EVENT_ACTION_ID FROM SUBJECT_EVENT_ACTION_REGISTRY WHERE SUBJECT_ID = $subjectId AND STUDY_EVENT_ACTION_ID IN ($confirmed, $rejected)",
                connectionString,
                new Dictionary<string, object> { { "subjectId", subjectId }, { "confirmed", inclusionConfirmedEventActionId }, { "rejected", inclusionRejectedEventActionId } });

            if (registered.Contains(inclusionConfirmedEventActionId.ToString(CultureInfo.InvariantCulture)))
            {
                return 1;
            }
            return registered.Contains(inclusionRejectedEventActionId.ToString(CultureInfo.InvariantCulture)) ? 0 : -1;
        }

        public List<string> RetrieveKeys(string query, string connectionString)
        {
            return Keys(query, connectionString, null);
        }

        private List<string> Keys(string query, string connectionString, Dictionary<string, object> parameters)
        {
            return Query(query, connectionString, null, parameters).ImportDataRowModels
                .Select(r => Convert.ToString(r.ImportDataItemModels[0].Value, CultureInfo.InvariantCulture))
                .ToList();
        }

        private ImportDataModel Query(string query, string connectionString, string tableName, Dictionary<string, object> parameters)
        {
            var model = new ImportDataModel { TableName = tableName, ImportDataRowModels = new ObservableCollection<ImportDataRowModel>() };

            using (var connection = _databases.Open(connectionString))
            using (var command = Command(connection, query, parameters))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var row = new ImportDataRowModel { ImportDataItemModels = new ObservableCollection<ImportDataItemModel>() };
                    for (var i = 0; i < reader.FieldCount; i++)
                    {
                        row.ImportDataItemModels.Add(new ImportDataItemModel { ColumnName = reader.GetName(i), Value = Value(reader, i) });
                    }
                    model.ImportDataRowModels.Add(row);
                }
            }

            return model;
        }

        /// <summary>
        /// NULL as null, a column declared as a date or time as DateTime, whole numbers as int (long
        /// when too large), real numbers as double, text as string.
        /// </summary>
        private static object Value(SqliteDataReader reader, int i)
        {
            if (reader.IsDBNull(i))
            {
                return null;
            }

            var declaredType = reader.GetDataTypeName(i).ToUpperInvariant();
            if (declaredType.Contains("DATE") || declaredType.Contains("TIME"))
            {
                return reader.GetDateTime(i);
            }

            var value = reader.GetValue(i);
            return value is long number && number >= int.MinValue && number <= int.MaxValue ? (int)number : value;
        }

        private object Scalar(string query, string connectionString, Dictionary<string, object> parameters)
        {
            var rows = Query(query, connectionString, null, parameters).ImportDataRowModels;
            return rows.Count == 0 ? null : rows[0].ImportDataItemModels[0].Value;
        }

        private int Execute(string statement, string connectionString, Dictionary<string, object> parameters)
        {
            using (var connection = _databases.Open(connectionString))
            using (var command = Command(connection, statement, parameters))
            {
                return command.ExecuteNonQuery();
            }
        }

        private static SqliteCommand Command(SqliteConnection connection, string sql, Dictionary<string, object> parameters)
        {
            var command = connection.CreateCommand();
            command.CommandText = sql;
            foreach (var parameter in parameters ?? new Dictionary<string, object>())
            {
                command.Parameters.AddWithValue(Parameter(parameter.Key), parameter.Value ?? DBNull.Value);
            }
            return command;
        }

        private static string InsertStatement(string verb, string tableName, IEnumerable<string> columns)
        {
            return verb + " INTO " + Quote(tableName) + " (" + string.Join(", ", columns.Select(Quote)) + ") VALUES ("
                   + string.Join(", ", columns.Select(Parameter)) + ")";
        }

        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// The parameter of a column: its name with anything but letters, digits and '_' made '_'.
        /// </summary>
        private static string Parameter(string name)
        {
            return "$" + Regex.Replace(name, @"\W", "_");
        }
    }
}
