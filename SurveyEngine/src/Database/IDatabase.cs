/*
 * Declares reads that return tables or query results as ImportDataModel rows, and statement,
 * insert and scalar calls that each return an int.
 */
using System.Collections.Generic;
using Plugin.Settings;
using SurveyEngine.QuestionEngineServiceReference;
using Xamarin.Forms;

namespace SurveyEngine.Database
{
    public interface IDatabase
    {
        ImportDataModel GetQueryDataTable(string query, string connectionName);
        ImportDataModel GetDataTable(string tableName);
        int ExecuteNonQuery(string query);
        int ExecuteInsert(string tableName, Dictionary<string, object> valuesToSet);
        int ExecuteScalarInt(string query);
    }
}
