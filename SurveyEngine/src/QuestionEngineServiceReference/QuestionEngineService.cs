namespace SurveyEngine.QuestionEngineServiceReference {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OracleDbType", Namespace="http://schemas.datacontract.org/2004/07/Oracle.DataAccess.Client")]
    public enum OracleDbType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BFile = 101,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Blob = 102,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Byte = 103,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Char = 104,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Clob = 105,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Date = 106,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Decimal = 107,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Double = 108,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Long = 109,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LongRaw = 110,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Int16 = 111,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Int32 = 112,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Int64 = 113,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IntervalDS = 114,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IntervalYM = 115,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NClob = 116,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NChar = 117,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NVarchar2 = 119,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Raw = 120,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RefCursor = 121,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Single = 122,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TimeStamp = 123,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TimeStampLTZ = 124,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TimeStampTZ = 125,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Varchar2 = 126,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        XmlType = 127,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Array = 128,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Object = 129,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ref = 130,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BinaryDouble = 132,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BinaryFloat = 133,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Boolean = 134,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="QuestionEngineServiceReference.IQuestionEngine")]
    public interface IQuestionEngine {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IQuestionEngine/GetDataTable", ReplyAction="http://tempuri.org/IQuestionEngine/GetDataTableResponse")]
        System.IAsyncResult BeginGetDataTable(string tableName, string connectionString, System.AsyncCallback callback, object asyncState);
        
        ImportDataModel EndGetDataTable(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IQuestionEngine/GetQueryDataTable", ReplyAction="http://tempuri.org/IQuestionEngine/GetQueryDataTableResponse")]
        System.IAsyncResult BeginGetQueryDataTable(string query, string connectionString, System.AsyncCallback callback, object asyncState);
        
        ImportDataModel EndGetQueryDataTable(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IQuestionEngine/ExecuteNonQuery", ReplyAction="http://tempuri.org/IQuestionEngine/ExecuteNonQueryResponse")]
        System.IAsyncResult BeginExecuteNonQuery(string query, string connectionString, System.AsyncCallback callback, object asyncState);
        
        int EndExecuteNonQuery(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IQuestionEngine/ExecuteInsert", ReplyAction="http://tempuri.org/IQuestionEngine/ExecuteInsertResponse")]
        System.IAsyncResult BeginExecuteInsert(string tableName, System.Collections.Generic.Dictionary<string, object> valuesToSet, string connectionString, System.AsyncCallback callback, object asyncState);
        
        int EndExecuteInsert(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IQuestionEngine/ExecuteUpdateOrInsert", ReplyAction="http://tempuri.org/IQuestionEngine/ExecuteUpdateOrInsertResponse")]
        System.IAsyncResult BeginExecuteUpdateOrInsert(string tableName, System.Collections.Generic.Dictionary<string, object> valuesToSet, System.Collections.ObjectModel.ObservableCollection<string> primaryKeys, string connectionString, System.AsyncCallback callback, object asyncState);
        
        int EndExecuteUpdateOrInsert(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IQuestionEngine/ExecuteScalarString", ReplyAction="http://tempuri.org/IQuestionEngine/ExecuteScalarStringResponse")]
        System.IAsyncResult BeginExecuteScalarString(string query, string connectionString, System.AsyncCallback callback, object asyncState);
        
        string EndExecuteScalarString(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IQuestionEngine/ExecuteScalarInt", ReplyAction="http://tempuri.org/IQuestionEngine/ExecuteScalarIntResponse")]
        System.IAsyncResult BeginExecuteScalarInt(string query, string connectionString, System.AsyncCallback callback, object asyncState);
        
        int EndExecuteScalarInt(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IQuestionEngine/UpdateOrInsertImportDataModel", ReplyAction="http://tempuri.org/IQuestionEngine/UpdateOrInsertImportDataModelResponse")]
        System.IAsyncResult BeginUpdateOrInsertImportDataModel(ImportDataModel importDataModel, string connectionString, System.AsyncCallback callback, object asyncState);
        
        void EndUpdateOrInsertImportDataModel(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IQuestionEngine/GetImages", ReplyAction="http://tempuri.org/IQuestionEngine/GetImagesResponse")]
        System.IAsyncResult BeginGetImages(System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.Dictionary<string, byte[]> EndGetImages(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IQuestionEngine/GetSubjectID", ReplyAction="http://tempuri.org/IQuestionEngine/GetSubjectIDResponse")]
        System.IAsyncResult BeginGetSubjectID(string registrationId, string connectionString, System.AsyncCallback callback, object asyncState);

        int EndGetSubjectID(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IQuestionEngine/GetSubjectIDForStudy", ReplyAction="http://tempuri.org/IQuestionEngine/GetSubjectIDForStudyResponse")]
        System.IAsyncResult BeginGetSubjectIDForStudy(string registrationId, int studyId, string connectionString, System.AsyncCallback callback, object asyncState);

        int EndGetSubjectIDForStudy(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IQuestionEngine/GetRegistrationId", ReplyAction="http://tempuri.org/IQuestionEngine/GetRegistrationIdResponse")]
        System.IAsyncResult BeginGetRegistrationId(int subjectId, string connectionString, System.AsyncCallback callback, object asyncState);
        
        string EndGetRegistrationId(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IQuestionEngine/GetStudyID", ReplyAction="http://tempuri.org/IQuestionEngine/GetStudyIDResponse")]
        System.IAsyncResult BeginGetStudyID(int subjectId, string connectionString, System.AsyncCallback callback, object asyncState);
        
        int EndGetStudyID(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IQuestionEngine/RetrieveStartDate", ReplyAction="http://tempuri.org/IQuestionEngine/RetrieveStartDateResponse")]
        System.IAsyncResult BeginRetrieveStartDate(int subjectID, int eventActionId, string connectionString, System.AsyncCallback callback, object asyncState);
        
        System.DateTime EndRetrieveStartDate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IQuestionEngine/SetEventAction", ReplyAction="http://tempuri.org/IQuestionEngine/SetEventActionResponse")]
        System.IAsyncResult BeginSetEventAction(int subjectId, int eventActionId, string connectionString, System.AsyncCallback callback, object asyncState);
        
        void EndSetEventAction(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IQuestionEngine/IsIncluded", ReplyAction="http://tempuri.org/IQuestionEngine/IsIncludedResponse")]
        System.IAsyncResult BeginIsIncluded(string subjectId, int inclusionConfirmedEventActionId, int inclusionRejectedEventActionId, string connectionString, System.AsyncCallback callback, object asyncState);
        
        int EndIsIncluded(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IQuestionEngine/RetrieveKeys", ReplyAction="http://tempuri.org/IQuestionEngine/RetrieveKeysResponse")]
        System.IAsyncResult BeginRetrieveKeys(string query, string connectionString, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<string> EndRetrieveKeys(System.IAsyncResult result);
    }
}
