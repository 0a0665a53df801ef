/*
 * Stand-in for the QuestionEngine server, which can't be had here: the server side of the contract
 * that the app's generated client (SurveyEngine/src/QuestionEngineServiceReference) calls, with
 * the same operation names, Actions and parameter names, in synchronous form.
 */
using System.Collections.Generic;
using System.ServiceModel;
using SurveyEngine.QuestionEngineServiceReference;

namespace QuestionEngineService
{
    [ServiceContract(Namespace = "http://tempuri.org/", Name = "IQuestionEngine")]
    public interface IQuestionEngine
    {
        [OperationContract(Action = "http://tempuri.org/IQuestionEngine/GetDataTable", ReplyAction = "http://tempuri.org/IQuestionEngine/GetDataTableResponse")]
        ImportDataModel GetDataTable(string tableName, string connectionString);

        [OperationContract(Action = "http://tempuri.org/IQuestionEngine/GetQueryDataTable", ReplyAction = "http://tempuri.org/IQuestionEngine/GetQueryDataTableResponse")]
        ImportDataModel GetQueryDataTable(string query, string connectionString);

        [OperationContract(Action = "http://tempuri.org/IQuestionEngine/ExecuteNonQuery", ReplyAction = "http://tempuri.org/IQuestionEngine/ExecuteNonQueryResponse")]
        int ExecuteNonQuery(string query, string connectionString);

        [OperationContract(Action = "http://tempuri.org/IQuestionEngine/ExecuteInsert", ReplyAction = "http://tempuri.org/IQuestionEngine/ExecuteInsertResponse")]
        int ExecuteInsert(string tableName, Dictionary<string, object> valuesToSet, string connectionString);

        [OperationContract(Action = "http://tempuri.org/IQuestionEngine/ExecuteUpdateOrInsert", ReplyAction = "http://tempuri.org/IQuestionEngine/ExecuteUpdateOrInsertResponse")]
        int ExecuteUpdateOrInsert(string tableName, Dictionary<string, object> valuesToSet, List<string> primaryKeys, string connectionString);

        [OperationContract(Action = "http://tempuri.org/IQuestionEngine/ExecuteScalarString", ReplyAction = "http://tempuri.org/IQuestionEngine/ExecuteScalarStringResponse")]
        string ExecuteScalarString(string query, string connectionString);

        [OperationContract(Action = "http://tempuri.org/IQuestionEngine/ExecuteScalarInt", ReplyAction = "http://tempuri.org/IQuestionEngine/ExecuteScalarIntResponse")]
        int ExecuteScalarInt(string query, string connectionString);

        [OperationContract(Action = "http://tempuri.org/IQuestionEngine/UpdateOrInsertImportDataModel", ReplyAction = "http://tempuri.org/IQuestionEngine/UpdateOrInsertImportDataModelResponse")]
        void UpdateOrInsertImportDataModel(ImportDataModel importDataModel, string connectionString);

        [OperationContract(Action = "http://tempuri.org/IQuestionEngine/GetImages", ReplyAction = "http://tempuri.org/IQuestionEngine/GetImagesResponse")]
        Dictionary<string, byte[]> GetImages();

        [OperationContract(Action = "http://tempuri.org/IQuestionEngine/GetSubjectID", ReplyAction = "http://tempuri.org/IQuestionEngine/GetSubjectIDResponse")]
        int GetSubjectID(string registrationId, string connectionString);

        [OperationContract(Action = "http://tempuri.org/IQuestionEngine/GetSubjectIDForStudy", ReplyAction = "http://tempuri.org/IQuestionEngine/GetSubjectIDForStudyResponse")]
        int GetSubjectIDForStudy(string registrationId, int studyId, string connectionString);

        [OperationContract(Action = "http://tempuri.org/IQuestionEngine/GetRegistrationId", ReplyAction = "http://tempuri.org/IQuestionEngine/GetRegistrationIdResponse")]
        string GetRegistrationId(int subjectId, string connectionString);

        [OperationContract(Action = "http://tempuri.org/IQuestionEngine/GetStudyID", ReplyAction = "http://tempuri.org/IQuestionEngine/GetStudyIDResponse")]
        int GetStudyID(int subjectId, string connectionString);

        [OperationContract(Action = "http://tempuri.org/IQuestionEngine/RetrieveStartDate", ReplyAction = "http://tempuri.org/IQuestionEngine/RetrieveStartDateResponse")]
        System.DateTime RetrieveStartDate(int subjectID, int eventActionId, string connectionString);

        [OperationContract(Action = "http://tempuri.org/IQuestionEngine/SetEventAction", ReplyAction = "http://tempuri.org/IQuestionEngine/SetEventActionResponse")]
        void SetEventAction(int subjectId, int eventActionId, string connectionString);

        [OperationContract(Action = "http://tempuri.org/IQuestionEngine/IsIncluded", ReplyAction = "http://tempuri.org/IQuestionEngine/IsIncludedResponse")]
        int IsIncluded(string subjectId, int inclusionConfirmedEventActionId, int inclusionRejectedEventActionId, string connectionString);

        [OperationContract(Action = "http://tempuri.org/IQuestionEngine/RetrieveKeys", ReplyAction = "http://tempuri.org/IQuestionEngine/RetrieveKeysResponse")]
        List<string> RetrieveKeys(string query, string connectionString);
    }
}
