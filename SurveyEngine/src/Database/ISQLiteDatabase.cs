using SQLite;
using SurveyEngine.QuestionEngineServiceReference;

namespace SurveyEngine.Database
{
    /// <summary>
    /// These methods need to be implemented on the specific platform
    /// </summary>
    public interface ISQLiteDatabase
    {
        int InsertBulk(ImportDataModel dataTable);
        SQLiteConnection GetConnection();

        string GetUsername();
        string GetPassword();
        void SaveCredentials(string userName, string password);
        void DeleteCredentials();

        string GetVersion();

        string GetDeviceId();
    }
}
