using System.Collections.Generic;
using SurveyEngine.QuestionEngineServiceReference;

namespace SurveyEngine.Database
{
    /// <summary>
    /// The server database (QuestionEngine service) as the synchronisation uses it
    /// </summary>
    public interface IZalletroDatabase
    {
        ImportDataModel GetQueryDataTable(string query, string connectionName);
        ImportDataModel GetDataTable(string tableName);
        int ExecuteInsert(string tableName, Dictionary<string, object> valuesToSet);
        bool RetrieveKeys(string query, string connectionString, out List<string> keys);
    }
}
