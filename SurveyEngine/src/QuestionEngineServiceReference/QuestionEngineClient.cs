namespace SurveyEngine.QuestionEngineServiceReference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class QuestionEngineClient : System.ServiceModel.ClientBase<IQuestionEngine>, IQuestionEngine {
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate onBeginGetDataTableDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate onEndGetDataTableDelegate;
        
        private System.Threading.SendOrPostCallback onGetDataTableCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate onBeginGetQueryDataTableDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate onEndGetQueryDataTableDelegate;
        
        private System.Threading.SendOrPostCallback onGetQueryDataTableCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate onBeginExecuteNonQueryDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate onEndExecuteNonQueryDelegate;
        
        private System.Threading.SendOrPostCallback onExecuteNonQueryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate onBeginExecuteInsertDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate onEndExecuteInsertDelegate;
        
        private System.Threading.SendOrPostCallback onExecuteInsertCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate onBeginExecuteUpdateOrInsertDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate onEndExecuteUpdateOrInsertDelegate;
        
        private System.Threading.SendOrPostCallback onExecuteUpdateOrInsertCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate onBeginExecuteScalarStringDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate onEndExecuteScalarStringDelegate;
        
        private System.Threading.SendOrPostCallback onExecuteScalarStringCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate onBeginExecuteScalarIntDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate onEndExecuteScalarIntDelegate;
        
        private System.Threading.SendOrPostCallback onExecuteScalarIntCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate onBeginUpdateOrInsertImportDataModelDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate onEndUpdateOrInsertImportDataModelDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateOrInsertImportDataModelCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate onBeginGetImagesDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate onEndGetImagesDelegate;
        
        private System.Threading.SendOrPostCallback onGetImagesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate onBeginGetSubjectIDDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate onEndGetSubjectIDDelegate;
        
        private System.Threading.SendOrPostCallback onGetSubjectIDCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate onBeginGetSubjectIDForStudyDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate onEndGetSubjectIDForStudyDelegate;
        
        private System.Threading.SendOrPostCallback onGetSubjectIDForStudyCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate onBeginGetRegistrationIdDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate onEndGetRegistrationIdDelegate;
        
        private System.Threading.SendOrPostCallback onGetRegistrationIdCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate onBeginGetStudyIDDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate onEndGetStudyIDDelegate;
        
        private System.Threading.SendOrPostCallback onGetStudyIDCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate onBeginRetrieveStartDateDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate onEndRetrieveStartDateDelegate;
        
        private System.Threading.SendOrPostCallback onRetrieveStartDateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate onBeginSetEventActionDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate onEndSetEventActionDelegate;
        
        private System.Threading.SendOrPostCallback onSetEventActionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate onBeginIsIncludedDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate onEndIsIncludedDelegate;
        
        private System.Threading.SendOrPostCallback onIsIncludedCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate onBeginRetrieveKeysDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate onEndRetrieveKeysDelegate;
        
        private System.Threading.SendOrPostCallback onRetrieveKeysCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public QuestionEngineClient() : 
                base(QuestionEngineClient.GetDefaultBinding(), QuestionEngineClient.GetDefaultEndpointAddress()) {
        }
        
        public QuestionEngineClient(EndpointConfiguration endpointConfiguration) : 
                base(QuestionEngineClient.GetBindingForEndpoint(endpointConfiguration), QuestionEngineClient.GetEndpointAddress(endpointConfiguration)) {
        }
        
        public QuestionEngineClient(EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(QuestionEngineClient.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
        }
        
        public QuestionEngineClient(EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(QuestionEngineClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
        }
        
        public QuestionEngineClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpC" +
                            "ookieContainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<GetDataTableCompletedEventArgs> GetDataTableCompleted;
        
        public event System.EventHandler<GetQueryDataTableCompletedEventArgs> GetQueryDataTableCompleted;
        
        public event System.EventHandler<ExecuteNonQueryCompletedEventArgs> ExecuteNonQueryCompleted;
        
        public event System.EventHandler<ExecuteInsertCompletedEventArgs> ExecuteInsertCompleted;
        
        public event System.EventHandler<ExecuteUpdateOrInsertCompletedEventArgs> ExecuteUpdateOrInsertCompleted;
        
        public event System.EventHandler<ExecuteScalarStringCompletedEventArgs> ExecuteScalarStringCompleted;
        
        public event System.EventHandler<ExecuteScalarIntCompletedEventArgs> ExecuteScalarIntCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UpdateOrInsertImportDataModelCompleted;
        
        public event System.EventHandler<GetImagesCompletedEventArgs> GetImagesCompleted;
        
        public event System.EventHandler<GetSubjectIDCompletedEventArgs> GetSubjectIDCompleted;
        
        public event System.EventHandler<GetSubjectIDForStudyCompletedEventArgs> GetSubjectIDForStudyCompleted;
        
        public event System.EventHandler<GetRegistrationIdCompletedEventArgs> GetRegistrationIdCompleted;
        
        public event System.EventHandler<GetStudyIDCompletedEventArgs> GetStudyIDCompleted;
        
        public event System.EventHandler<RetrieveStartDateCompletedEventArgs> RetrieveStartDateCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetEventActionCompleted;
        
        public event System.EventHandler<IsIncludedCompletedEventArgs> IsIncludedCompleted;
        
        public event System.EventHandler<RetrieveKeysCompletedEventArgs> RetrieveKeysCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IQuestionEngine.BeginGetDataTable(string tableName, string connectionString, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDataTable(tableName, connectionString, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ImportDataModel IQuestionEngine.EndGetDataTable(System.IAsyncResult result) {
            return base.Channel.EndGetDataTable(result);
        }
        
        private System.IAsyncResult OnBeginGetDataTable(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tableName = ((string)(inValues[0]));
            string connectionString = ((string)(inValues[1]));
            return ((IQuestionEngine)(this)).BeginGetDataTable(tableName, connectionString, callback, asyncState);
        }
        
        private object[] OnEndGetDataTable(System.IAsyncResult result) {
            ImportDataModel retVal = ((IQuestionEngine)(this)).EndGetDataTable(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetDataTableCompleted(object state) {
            if ((this.GetDataTableCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetDataTableCompleted(this, new GetDataTableCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDataTableAsync(string tableName, string connectionString) {
            this.GetDataTableAsync(tableName, connectionString, null);
        }
        
        public void GetDataTableAsync(string tableName, string connectionString, object userState) {
            if ((this.onBeginGetDataTableDelegate == null)) {
                this.onBeginGetDataTableDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate(this.OnBeginGetDataTable);
            }
            if ((this.onEndGetDataTableDelegate == null)) {
                this.onEndGetDataTableDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate(this.OnEndGetDataTable);
            }
            if ((this.onGetDataTableCompletedDelegate == null)) {
                this.onGetDataTableCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDataTableCompleted);
            }
            base.InvokeAsync(this.onBeginGetDataTableDelegate, new object[] {
                        tableName,
                        connectionString}, this.onEndGetDataTableDelegate, this.onGetDataTableCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IQuestionEngine.BeginGetQueryDataTable(string query, string connectionString, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetQueryDataTable(query, connectionString, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ImportDataModel IQuestionEngine.EndGetQueryDataTable(System.IAsyncResult result) {
            return base.Channel.EndGetQueryDataTable(result);
        }
        
        private System.IAsyncResult OnBeginGetQueryDataTable(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string query = ((string)(inValues[0]));
            string connectionString = ((string)(inValues[1]));
            return ((IQuestionEngine)(this)).BeginGetQueryDataTable(query, connectionString, callback, asyncState);
        }
        
        private object[] OnEndGetQueryDataTable(System.IAsyncResult result) {
            ImportDataModel retVal = ((IQuestionEngine)(this)).EndGetQueryDataTable(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetQueryDataTableCompleted(object state) {
            if ((this.GetQueryDataTableCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetQueryDataTableCompleted(this, new GetQueryDataTableCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetQueryDataTableAsync(string query, string connectionString) {
            this.GetQueryDataTableAsync(query, connectionString, null);
        }
        
        public void GetQueryDataTableAsync(string query, string connectionString, object userState) {
            if ((this.onBeginGetQueryDataTableDelegate == null)) {
                this.onBeginGetQueryDataTableDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate(this.OnBeginGetQueryDataTable);
            }
            if ((this.onEndGetQueryDataTableDelegate == null)) {
                this.onEndGetQueryDataTableDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate(this.OnEndGetQueryDataTable);
            }
            if ((this.onGetQueryDataTableCompletedDelegate == null)) {
                this.onGetQueryDataTableCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetQueryDataTableCompleted);
            }
            base.InvokeAsync(this.onBeginGetQueryDataTableDelegate, new object[] {
                        query,
                        connectionString}, this.onEndGetQueryDataTableDelegate, this.onGetQueryDataTableCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IQuestionEngine.BeginExecuteNonQuery(string query, string connectionString, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExecuteNonQuery(query, connectionString, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        int IQuestionEngine.EndExecuteNonQuery(System.IAsyncResult result) {
            return base.Channel.EndExecuteNonQuery(result);
        }
        
        private System.IAsyncResult OnBeginExecuteNonQuery(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string query = ((string)(inValues[0]));
            string connectionString = ((string)(inValues[1]));
            return ((IQuestionEngine)(this)).BeginExecuteNonQuery(query, connectionString, callback, asyncState);
        }
        
        private object[] OnEndExecuteNonQuery(System.IAsyncResult result) {
            int retVal = ((IQuestionEngine)(this)).EndExecuteNonQuery(result);
            return new object[] {
                    retVal};
        }
        
        private void OnExecuteNonQueryCompleted(object state) {
            if ((this.ExecuteNonQueryCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ExecuteNonQueryCompleted(this, new ExecuteNonQueryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExecuteNonQueryAsync(string query, string connectionString) {
            this.ExecuteNonQueryAsync(query, connectionString, null);
        }
        
        public void ExecuteNonQueryAsync(string query, string connectionString, object userState) {
            if ((this.onBeginExecuteNonQueryDelegate == null)) {
                this.onBeginExecuteNonQueryDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate(this.OnBeginExecuteNonQuery);
            }
            if ((this.onEndExecuteNonQueryDelegate == null)) {
                this.onEndExecuteNonQueryDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate(this.OnEndExecuteNonQuery);
            }
            if ((this.onExecuteNonQueryCompletedDelegate == null)) {
                this.onExecuteNonQueryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExecuteNonQueryCompleted);
            }
            base.InvokeAsync(this.onBeginExecuteNonQueryDelegate, new object[] {
                        query,
                        connectionString}, this.onEndExecuteNonQueryDelegate, this.onExecuteNonQueryCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IQuestionEngine.BeginExecuteInsert(string tableName, System.Collections.Generic.Dictionary<string, object> valuesToSet, string connectionString, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExecuteInsert(tableName, valuesToSet, connectionString, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        int IQuestionEngine.EndExecuteInsert(System.IAsyncResult result) {
            return base.Channel.EndExecuteInsert(result);
        }
        
        private System.IAsyncResult OnBeginExecuteInsert(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tableName = ((string)(inValues[0]));
            System.Collections.Generic.Dictionary<string, object> valuesToSet = ((System.Collections.Generic.Dictionary<string, object>)(inValues[1]));
            string connectionString = ((string)(inValues[2]));
            return ((IQuestionEngine)(this)).BeginExecuteInsert(tableName, valuesToSet, connectionString, callback, asyncState);
        }
        
        private object[] OnEndExecuteInsert(System.IAsyncResult result) {
            int retVal = ((IQuestionEngine)(this)).EndExecuteInsert(result);
            return new object[] {
                    retVal};
        }
        
        private void OnExecuteInsertCompleted(object state) {
            if ((this.ExecuteInsertCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ExecuteInsertCompleted(this, new ExecuteInsertCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExecuteInsertAsync(string tableName, System.Collections.Generic.Dictionary<string, object> valuesToSet, string connectionString) {
            this.ExecuteInsertAsync(tableName, valuesToSet, connectionString, null);
        }
        
        public void ExecuteInsertAsync(string tableName, System.Collections.Generic.Dictionary<string, object> valuesToSet, string connectionString, object userState) {
            if ((this.onBeginExecuteInsertDelegate == null)) {
                this.onBeginExecuteInsertDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate(this.OnBeginExecuteInsert);
            }
            if ((this.onEndExecuteInsertDelegate == null)) {
                this.onEndExecuteInsertDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate(this.OnEndExecuteInsert);
            }
            if ((this.onExecuteInsertCompletedDelegate == null)) {
                this.onExecuteInsertCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExecuteInsertCompleted);
            }
            base.InvokeAsync(this.onBeginExecuteInsertDelegate, new object[] {
                        tableName,
                        valuesToSet,
                        connectionString}, this.onEndExecuteInsertDelegate, this.onExecuteInsertCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IQuestionEngine.BeginExecuteUpdateOrInsert(string tableName, System.Collections.Generic.Dictionary<string, object> valuesToSet, System.Collections.ObjectModel.ObservableCollection<string> primaryKeys, string connectionString, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExecuteUpdateOrInsert(tableName, valuesToSet, primaryKeys, connectionString, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        int IQuestionEngine.EndExecuteUpdateOrInsert(System.IAsyncResult result) {
            return base.Channel.EndExecuteUpdateOrInsert(result);
        }
        
        private System.IAsyncResult OnBeginExecuteUpdateOrInsert(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tableName = ((string)(inValues[0]));
            System.Collections.Generic.Dictionary<string, object> valuesToSet = ((System.Collections.Generic.Dictionary<string, object>)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<string> primaryKeys = ((System.Collections.ObjectModel.ObservableCollection<string>)(inValues[2]));
            string connectionString = ((string)(inValues[3]));
            return ((IQuestionEngine)(this)).BeginExecuteUpdateOrInsert(tableName, valuesToSet, primaryKeys, connectionString, callback, asyncState);
        }
        
        private object[] OnEndExecuteUpdateOrInsert(System.IAsyncResult result) {
            int retVal = ((IQuestionEngine)(this)).EndExecuteUpdateOrInsert(result);
            return new object[] {
                    retVal};
        }
        
        private void OnExecuteUpdateOrInsertCompleted(object state) {
            if ((this.ExecuteUpdateOrInsertCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ExecuteUpdateOrInsertCompleted(this, new ExecuteUpdateOrInsertCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExecuteUpdateOrInsertAsync(string tableName, System.Collections.Generic.Dictionary<string, object> valuesToSet, System.Collections.ObjectModel.ObservableCollection<string> primaryKeys, string connectionString) {
            this.ExecuteUpdateOrInsertAsync(tableName, valuesToSet, primaryKeys, connectionString, null);
        }
        
        public void ExecuteUpdateOrInsertAsync(string tableName, System.Collections.Generic.Dictionary<string, object> valuesToSet, System.Collections.ObjectModel.ObservableCollection<string> primaryKeys, string connectionString, object userState) {
            if ((this.onBeginExecuteUpdateOrInsertDelegate == null)) {
                this.onBeginExecuteUpdateOrInsertDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate(this.OnBeginExecuteUpdateOrInsert);
            }
            if ((this.onEndExecuteUpdateOrInsertDelegate == null)) {
                this.onEndExecuteUpdateOrInsertDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate(this.OnEndExecuteUpdateOrInsert);
            }
            if ((this.onExecuteUpdateOrInsertCompletedDelegate == null)) {
                this.onExecuteUpdateOrInsertCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExecuteUpdateOrInsertCompleted);
            }
            base.InvokeAsync(this.onBeginExecuteUpdateOrInsertDelegate, new object[] {
                        tableName,
                        valuesToSet,
                        primaryKeys,
                        connectionString}, this.onEndExecuteUpdateOrInsertDelegate, this.onExecuteUpdateOrInsertCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IQuestionEngine.BeginExecuteScalarString(string query, string connectionString, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExecuteScalarString(query, connectionString, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string IQuestionEngine.EndExecuteScalarString(System.IAsyncResult result) {
            return base.Channel.EndExecuteScalarString(result);
        }
        
        private System.IAsyncResult OnBeginExecuteScalarString(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string query = ((string)(inValues[0]));
            string connectionString = ((string)(inValues[1]));
            return ((IQuestionEngine)(this)).BeginExecuteScalarString(query, connectionString, callback, asyncState);
        }
        
        private object[] OnEndExecuteScalarString(System.IAsyncResult result) {
            string retVal = ((IQuestionEngine)(this)).EndExecuteScalarString(result);
            return new object[] {
                    retVal};
        }
        
        private void OnExecuteScalarStringCompleted(object state) {
            if ((this.ExecuteScalarStringCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ExecuteScalarStringCompleted(this, new ExecuteScalarStringCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExecuteScalarStringAsync(string query, string connectionString) {
            this.ExecuteScalarStringAsync(query, connectionString, null);
        }
        
        public void ExecuteScalarStringAsync(string query, string connectionString, object userState) {
            if ((this.onBeginExecuteScalarStringDelegate == null)) {
                this.onBeginExecuteScalarStringDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate(this.OnBeginExecuteScalarString);
            }
            if ((this.onEndExecuteScalarStringDelegate == null)) {
                this.onEndExecuteScalarStringDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate(this.OnEndExecuteScalarString);
            }
            if ((this.onExecuteScalarStringCompletedDelegate == null)) {
                this.onExecuteScalarStringCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExecuteScalarStringCompleted);
            }
            base.InvokeAsync(this.onBeginExecuteScalarStringDelegate, new object[] {
                        query,
                        connectionString}, this.onEndExecuteScalarStringDelegate, this.onExecuteScalarStringCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IQuestionEngine.BeginExecuteScalarInt(string query, string connectionString, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExecuteScalarInt(query, connectionString, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        int IQuestionEngine.EndExecuteScalarInt(System.IAsyncResult result) {
            return base.Channel.EndExecuteScalarInt(result);
        }
        
        private System.IAsyncResult OnBeginExecuteScalarInt(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string query = ((string)(inValues[0]));
            string connectionString = ((string)(inValues[1]));
            return ((IQuestionEngine)(this)).BeginExecuteScalarInt(query, connectionString, callback, asyncState);
        }
        
        private object[] OnEndExecuteScalarInt(System.IAsyncResult result) {
            int retVal = ((IQuestionEngine)(this)).EndExecuteScalarInt(result);
            return new object[] {
                    retVal};
        }
        
        private void OnExecuteScalarIntCompleted(object state) {
            if ((this.ExecuteScalarIntCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ExecuteScalarIntCompleted(this, new ExecuteScalarIntCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExecuteScalarIntAsync(string query, string connectionString) {
            this.ExecuteScalarIntAsync(query, connectionString, null);
        }
        
        public void ExecuteScalarIntAsync(string query, string connectionString, object userState) {
            if ((this.onBeginExecuteScalarIntDelegate == null)) {
                this.onBeginExecuteScalarIntDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate(this.OnBeginExecuteScalarInt);
            }
            if ((this.onEndExecuteScalarIntDelegate == null)) {
                this.onEndExecuteScalarIntDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate(this.OnEndExecuteScalarInt);
            }
            if ((this.onExecuteScalarIntCompletedDelegate == null)) {
                this.onExecuteScalarIntCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExecuteScalarIntCompleted);
            }
            base.InvokeAsync(this.onBeginExecuteScalarIntDelegate, new object[] {
                        query,
                        connectionString}, this.onEndExecuteScalarIntDelegate, this.onExecuteScalarIntCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IQuestionEngine.BeginUpdateOrInsertImportDataModel(ImportDataModel importDataModel, string connectionString, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateOrInsertImportDataModel(importDataModel, connectionString, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IQuestionEngine.EndUpdateOrInsertImportDataModel(System.IAsyncResult result) {
            base.Channel.EndUpdateOrInsertImportDataModel(result);
        }
        
        private System.IAsyncResult OnBeginUpdateOrInsertImportDataModel(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ImportDataModel importDataModel = ((ImportDataModel)(inValues[0]));
            string connectionString = ((string)(inValues[1]));
            return ((IQuestionEngine)(this)).BeginUpdateOrInsertImportDataModel(importDataModel, connectionString, callback, asyncState);
        }
        
        private object[] OnEndUpdateOrInsertImportDataModel(System.IAsyncResult result) {
            ((IQuestionEngine)(this)).EndUpdateOrInsertImportDataModel(result);
            return null;
        }
        
        private void OnUpdateOrInsertImportDataModelCompleted(object state) {
            if ((this.UpdateOrInsertImportDataModelCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdateOrInsertImportDataModelCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateOrInsertImportDataModelAsync(ImportDataModel importDataModel, string connectionString) {
            this.UpdateOrInsertImportDataModelAsync(importDataModel, connectionString, null);
        }
        
        public void UpdateOrInsertImportDataModelAsync(ImportDataModel importDataModel, string connectionString, object userState) {
            if ((this.onBeginUpdateOrInsertImportDataModelDelegate == null)) {
                this.onBeginUpdateOrInsertImportDataModelDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate(this.OnBeginUpdateOrInsertImportDataModel);
            }
            if ((this.onEndUpdateOrInsertImportDataModelDelegate == null)) {
                this.onEndUpdateOrInsertImportDataModelDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate(this.OnEndUpdateOrInsertImportDataModel);
            }
            if ((this.onUpdateOrInsertImportDataModelCompletedDelegate == null)) {
                this.onUpdateOrInsertImportDataModelCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateOrInsertImportDataModelCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateOrInsertImportDataModelDelegate, new object[] {
                        importDataModel,
                        connectionString}, this.onEndUpdateOrInsertImportDataModelDelegate, this.onUpdateOrInsertImportDataModelCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IQuestionEngine.BeginGetImages(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetImages(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.Dictionary<string, byte[]> IQuestionEngine.EndGetImages(System.IAsyncResult result) {
            return base.Channel.EndGetImages(result);
        }
        
        private System.IAsyncResult OnBeginGetImages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((IQuestionEngine)(this)).BeginGetImages(callback, asyncState);
        }
        
        private object[] OnEndGetImages(System.IAsyncResult result) {
            System.Collections.Generic.Dictionary<string, byte[]> retVal = ((IQuestionEngine)(this)).EndGetImages(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetImagesCompleted(object state) {
            if ((this.GetImagesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetImagesCompleted(this, new GetImagesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetImagesAsync() {
            this.GetImagesAsync(null);
        }
        
        public void GetImagesAsync(object userState) {
            if ((this.onBeginGetImagesDelegate == null)) {
                this.onBeginGetImagesDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate(this.OnBeginGetImages);
            }
            if ((this.onEndGetImagesDelegate == null)) {
                this.onEndGetImagesDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate(this.OnEndGetImages);
            }
            if ((this.onGetImagesCompletedDelegate == null)) {
                this.onGetImagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetImagesCompleted);
            }
            base.InvokeAsync(this.onBeginGetImagesDelegate, null, this.onEndGetImagesDelegate, this.onGetImagesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IQuestionEngine.BeginGetSubjectID(string registrationId, string connectionString, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSubjectID(registrationId, connectionString, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        int IQuestionEngine.EndGetSubjectID(System.IAsyncResult result) {
            return base.Channel.EndGetSubjectID(result);
        }
        
        private System.IAsyncResult OnBeginGetSubjectID(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string registrationId = ((string)(inValues[0]));
            string connectionString = ((string)(inValues[1]));
            return ((IQuestionEngine)(this)).BeginGetSubjectID(registrationId, connectionString, callback, asyncState);
        }
        
        private object[] OnEndGetSubjectID(System.IAsyncResult result) {
            int retVal = ((IQuestionEngine)(this)).EndGetSubjectID(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSubjectIDCompleted(object state) {
            if ((this.GetSubjectIDCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetSubjectIDCompleted(this, new GetSubjectIDCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSubjectIDAsync(string registrationId, string connectionString) {
            this.GetSubjectIDAsync(registrationId, connectionString, null);
        }
        
        public void GetSubjectIDAsync(string registrationId, string connectionString, object userState) {
            if ((this.onBeginGetSubjectIDDelegate == null)) {
                this.onBeginGetSubjectIDDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate(this.OnBeginGetSubjectID);
            }
            if ((this.onEndGetSubjectIDDelegate == null)) {
                this.onEndGetSubjectIDDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate(this.OnEndGetSubjectID);
            }
            if ((this.onGetSubjectIDCompletedDelegate == null)) {
                this.onGetSubjectIDCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSubjectIDCompleted);
            }
            base.InvokeAsync(this.onBeginGetSubjectIDDelegate, new object[] {
                        registrationId,
                        connectionString}, this.onEndGetSubjectIDDelegate, this.onGetSubjectIDCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IQuestionEngine.BeginGetSubjectIDForStudy(string registrationId, int studyId, string connectionString, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSubjectIDForStudy(registrationId, studyId, connectionString, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        int IQuestionEngine.EndGetSubjectIDForStudy(System.IAsyncResult result) {
            return base.Channel.EndGetSubjectIDForStudy(result);
        }
        
        private System.IAsyncResult OnBeginGetSubjectIDForStudy(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string registrationId = ((string)(inValues[0]));
            int studyId = ((int)(inValues[1]));
            string connectionString = ((string)(inValues[2]));
            return ((IQuestionEngine)(this)).BeginGetSubjectIDForStudy(registrationId, studyId, connectionString, callback, asyncState);
        }
        
        private object[] OnEndGetSubjectIDForStudy(System.IAsyncResult result) {
            int retVal = ((IQuestionEngine)(this)).EndGetSubjectIDForStudy(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSubjectIDForStudyCompleted(object state) {
            if ((this.GetSubjectIDForStudyCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetSubjectIDForStudyCompleted(this, new GetSubjectIDForStudyCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSubjectIDForStudyAsync(string registrationId, int studyId, string connectionString) {
            this.GetSubjectIDForStudyAsync(registrationId, studyId, connectionString, null);
        }
        
        public void GetSubjectIDForStudyAsync(string registrationId, int studyId, string connectionString, object userState) {
            if ((this.onBeginGetSubjectIDForStudyDelegate == null)) {
                this.onBeginGetSubjectIDForStudyDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate(this.OnBeginGetSubjectIDForStudy);
            }
            if ((this.onEndGetSubjectIDForStudyDelegate == null)) {
                this.onEndGetSubjectIDForStudyDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate(this.OnEndGetSubjectIDForStudy);
            }
            if ((this.onGetSubjectIDForStudyCompletedDelegate == null)) {
                this.onGetSubjectIDForStudyCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSubjectIDForStudyCompleted);
            }
            base.InvokeAsync(this.onBeginGetSubjectIDForStudyDelegate, new object[] {
                        registrationId,
                        studyId,
                        connectionString}, this.onEndGetSubjectIDForStudyDelegate, this.onGetSubjectIDForStudyCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IQuestionEngine.BeginGetRegistrationId(int subjectId, string connectionString, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRegistrationId(subjectId, connectionString, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string IQuestionEngine.EndGetRegistrationId(System.IAsyncResult result) {
            return base.Channel.EndGetRegistrationId(result);
        }
        
        private System.IAsyncResult OnBeginGetRegistrationId(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int subjectId = ((int)(inValues[0]));
            string connectionString = ((string)(inValues[1]));
            return ((IQuestionEngine)(this)).BeginGetRegistrationId(subjectId, connectionString, callback, asyncState);
        }
        
        private object[] OnEndGetRegistrationId(System.IAsyncResult result) {
            string retVal = ((IQuestionEngine)(this)).EndGetRegistrationId(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetRegistrationIdCompleted(object state) {
            if ((this.GetRegistrationIdCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetRegistrationIdCompleted(this, new GetRegistrationIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetRegistrationIdAsync(int subjectId, string connectionString) {
            this.GetRegistrationIdAsync(subjectId, connectionString, null);
        }
        
        public void GetRegistrationIdAsync(int subjectId, string connectionString, object userState) {
            if ((this.onBeginGetRegistrationIdDelegate == null)) {
                this.onBeginGetRegistrationIdDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate(this.OnBeginGetRegistrationId);
            }
            if ((this.onEndGetRegistrationIdDelegate == null)) {
                this.onEndGetRegistrationIdDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate(this.OnEndGetRegistrationId);
            }
            if ((this.onGetRegistrationIdCompletedDelegate == null)) {
                this.onGetRegistrationIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRegistrationIdCompleted);
            }
            base.InvokeAsync(this.onBeginGetRegistrationIdDelegate, new object[] {
                        subjectId,
                        connectionString}, this.onEndGetRegistrationIdDelegate, this.onGetRegistrationIdCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IQuestionEngine.BeginGetStudyID(int subjectId, string connectionString, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetStudyID(subjectId, connectionString, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        int IQuestionEngine.EndGetStudyID(System.IAsyncResult result) {
            return base.Channel.EndGetStudyID(result);
        }
        
        private System.IAsyncResult OnBeginGetStudyID(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int subjectId = ((int)(inValues[0]));
            string connectionString = ((string)(inValues[1]));
            return ((IQuestionEngine)(this)).BeginGetStudyID(subjectId, connectionString, callback, asyncState);
        }
        
        private object[] OnEndGetStudyID(System.IAsyncResult result) {
            int retVal = ((IQuestionEngine)(this)).EndGetStudyID(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetStudyIDCompleted(object state) {
            if ((this.GetStudyIDCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetStudyIDCompleted(this, new GetStudyIDCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetStudyIDAsync(int subjectId, string connectionString) {
            this.GetStudyIDAsync(subjectId, connectionString, null);
        }
        
        public void GetStudyIDAsync(int subjectId, string connectionString, object userState) {
            if ((this.onBeginGetStudyIDDelegate == null)) {
                this.onBeginGetStudyIDDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate(this.OnBeginGetStudyID);
            }
            if ((this.onEndGetStudyIDDelegate == null)) {
                this.onEndGetStudyIDDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate(this.OnEndGetStudyID);
            }
            if ((this.onGetStudyIDCompletedDelegate == null)) {
                this.onGetStudyIDCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetStudyIDCompleted);
            }
            base.InvokeAsync(this.onBeginGetStudyIDDelegate, new object[] {
                        subjectId,
                        connectionString}, this.onEndGetStudyIDDelegate, this.onGetStudyIDCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IQuestionEngine.BeginRetrieveStartDate(int subjectID, int eventActionId, string connectionString, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRetrieveStartDate(subjectID, eventActionId, connectionString, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.DateTime IQuestionEngine.EndRetrieveStartDate(System.IAsyncResult result) {
            return base.Channel.EndRetrieveStartDate(result);
        }
        
        private System.IAsyncResult OnBeginRetrieveStartDate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int subjectID = ((int)(inValues[0]));
            int eventActionId = ((int)(inValues[1]));
            string connectionString = ((string)(inValues[2]));
            return ((IQuestionEngine)(this)).BeginRetrieveStartDate(subjectID, eventActionId, connectionString, callback, asyncState);
        }
        
        private object[] OnEndRetrieveStartDate(System.IAsyncResult result) {
            System.DateTime retVal = ((IQuestionEngine)(this)).EndRetrieveStartDate(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRetrieveStartDateCompleted(object state) {
            if ((this.RetrieveStartDateCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RetrieveStartDateCompleted(this, new RetrieveStartDateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RetrieveStartDateAsync(int subjectID, int eventActionId, string connectionString) {
            this.RetrieveStartDateAsync(subjectID, eventActionId, connectionString, null);
        }
        
        public void RetrieveStartDateAsync(int subjectID, int eventActionId, string connectionString, object userState) {
            if ((this.onBeginRetrieveStartDateDelegate == null)) {
                this.onBeginRetrieveStartDateDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate(this.OnBeginRetrieveStartDate);
            }
            if ((this.onEndRetrieveStartDateDelegate == null)) {
                this.onEndRetrieveStartDateDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate(this.OnEndRetrieveStartDate);
            }
            if ((this.onRetrieveStartDateCompletedDelegate == null)) {
                this.onRetrieveStartDateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRetrieveStartDateCompleted);
            }
            base.InvokeAsync(this.onBeginRetrieveStartDateDelegate, new object[] {
                        subjectID,
                        eventActionId,
                        connectionString}, this.onEndRetrieveStartDateDelegate, this.onRetrieveStartDateCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IQuestionEngine.BeginSetEventAction(int subjectId, int eventActionId, string connectionString, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetEventAction(subjectId, eventActionId, connectionString, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IQuestionEngine.EndSetEventAction(System.IAsyncResult result) {
            base.Channel.EndSetEventAction(result);
        }
        
        private System.IAsyncResult OnBeginSetEventAction(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int subjectId = ((int)(inValues[0]));
            int eventActionId = ((int)(inValues[1]));
            string connectionString = ((string)(inValues[2]));
            return ((IQuestionEngine)(this)).BeginSetEventAction(subjectId, eventActionId, connectionString, callback, asyncState);
        }
        
        private object[] OnEndSetEventAction(System.IAsyncResult result) {
            ((IQuestionEngine)(this)).EndSetEventAction(result);
            return null;
        }
        
        private void OnSetEventActionCompleted(object state) {
            if ((this.SetEventActionCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetEventActionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetEventActionAsync(int subjectId, int eventActionId, string connectionString) {
            this.SetEventActionAsync(subjectId, eventActionId, connectionString, null);
        }
        
        public void SetEventActionAsync(int subjectId, int eventActionId, string connectionString, object userState) {
            if ((this.onBeginSetEventActionDelegate == null)) {
                this.onBeginSetEventActionDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate(this.OnBeginSetEventAction);
            }
            if ((this.onEndSetEventActionDelegate == null)) {
                this.onEndSetEventActionDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate(this.OnEndSetEventAction);
            }
            if ((this.onSetEventActionCompletedDelegate == null)) {
                this.onSetEventActionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetEventActionCompleted);
            }
            base.InvokeAsync(this.onBeginSetEventActionDelegate, new object[] {
                        subjectId,
                        eventActionId,
                        connectionString}, this.onEndSetEventActionDelegate, this.onSetEventActionCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IQuestionEngine.BeginIsIncluded(string subjectId, int inclusionConfirmedEventActionId, int inclusionRejectedEventActionId, string connectionString, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginIsIncluded(subjectId, inclusionConfirmedEventActionId, inclusionRejectedEventActionId, connectionString, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        int IQuestionEngine.EndIsIncluded(System.IAsyncResult result) {
            return base.Channel.EndIsIncluded(result);
        }
        
        private System.IAsyncResult OnBeginIsIncluded(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string subjectId = ((string)(inValues[0]));
            int inclusionConfirmedEventActionId = ((int)(inValues[1]));
            int inclusionRejectedEventActionId = ((int)(inValues[2]));
            string connectionString = ((string)(inValues[3]));
            return ((IQuestionEngine)(this)).BeginIsIncluded(subjectId, inclusionConfirmedEventActionId, inclusionRejectedEventActionId, connectionString, callback, asyncState);
        }
        
        private object[] OnEndIsIncluded(System.IAsyncResult result) {
            int retVal = ((IQuestionEngine)(this)).EndIsIncluded(result);
            return new object[] {
                    retVal};
        }
        
        private void OnIsIncludedCompleted(object state) {
            if ((this.IsIncludedCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.IsIncludedCompleted(this, new IsIncludedCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void IsIncludedAsync(string subjectId, int inclusionConfirmedEventActionId, int inclusionRejectedEventActionId, string connectionString) {
            this.IsIncludedAsync(subjectId, inclusionConfirmedEventActionId, inclusionRejectedEventActionId, connectionString, null);
        }
        
        public void IsIncludedAsync(string subjectId, int inclusionConfirmedEventActionId, int inclusionRejectedEventActionId, string connectionString, object userState) {
            if ((this.onBeginIsIncludedDelegate == null)) {
                this.onBeginIsIncludedDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate(this.OnBeginIsIncluded);
            }
            if ((this.onEndIsIncludedDelegate == null)) {
                this.onEndIsIncludedDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate(this.OnEndIsIncluded);
            }
            if ((this.onIsIncludedCompletedDelegate == null)) {
                this.onIsIncludedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIsIncludedCompleted);
            }
            base.InvokeAsync(this.onBeginIsIncludedDelegate, new object[] {
                        subjectId,
                        inclusionConfirmedEventActionId,
                        inclusionRejectedEventActionId,
                        connectionString}, this.onEndIsIncludedDelegate, this.onIsIncludedCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IQuestionEngine.BeginRetrieveKeys(string query, string connectionString, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRetrieveKeys(query, connectionString, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<string> IQuestionEngine.EndRetrieveKeys(System.IAsyncResult result) {
            return base.Channel.EndRetrieveKeys(result);
        }
        
        private System.IAsyncResult OnBeginRetrieveKeys(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string query = ((string)(inValues[0]));
            string connectionString = ((string)(inValues[1]));
            return ((IQuestionEngine)(this)).BeginRetrieveKeys(query, connectionString, callback, asyncState);
        }
        
        private object[] OnEndRetrieveKeys(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<string> retVal = ((IQuestionEngine)(this)).EndRetrieveKeys(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRetrieveKeysCompleted(object state) {
            if ((this.RetrieveKeysCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RetrieveKeysCompleted(this, new RetrieveKeysCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RetrieveKeysAsync(string query, string connectionString) {
            this.RetrieveKeysAsync(query, connectionString, null);
        }
        
        public void RetrieveKeysAsync(string query, string connectionString, object userState) {
            if ((this.onBeginRetrieveKeysDelegate == null)) {
                this.onBeginRetrieveKeysDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate(this.OnBeginRetrieveKeys);
            }
            if ((this.onEndRetrieveKeysDelegate == null)) {
                this.onEndRetrieveKeysDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate(this.OnEndRetrieveKeys);
            }
            if ((this.onRetrieveKeysCompletedDelegate == null)) {
                this.onRetrieveKeysCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRetrieveKeysCompleted);
            }
            base.InvokeAsync(this.onBeginRetrieveKeysDelegate, new object[] {
                        query,
                        connectionString}, this.onEndRetrieveKeysDelegate, this.onRetrieveKeysCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<IQuestionEngine>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override IQuestionEngine CreateChannel() {
            return new QuestionEngineClientChannel(this);
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.BasicHttpsBinding_IQuestionEngine)) {
                System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.MaxReceivedMessageSize = int.MaxValue;
                result.Security.Mode = QuestionEngineClient.GetEndpointAddress(endpointConfiguration).Uri.Scheme == "http" ? System.ServiceModel.BasicHttpSecurityMode.None : System.ServiceModel.BasicHttpSecurityMode.Transport;
                return result;
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.BasicHttpsBinding_IQuestionEngine)) {
                // QUESTION_ENGINE_ADDRESS points the app at another service (this machine's stand-in)
                return new System.ServiceModel.EndpointAddress(System.Environment.GetEnvironmentVariable("QUESTION_ENGINE_ADDRESS") ?? "https://survey-service.example/QuestionEngineService/QuestionEngineService.svc");
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.Channels.Binding GetDefaultBinding() {
            return QuestionEngineClient.GetBindingForEndpoint(EndpointConfiguration.BasicHttpsBinding_IQuestionEngine);
        }
        
        private static System.ServiceModel.EndpointAddress GetDefaultEndpointAddress() {
            return QuestionEngineClient.GetEndpointAddress(EndpointConfiguration.BasicHttpsBinding_IQuestionEngine);
        }
        
        private class QuestionEngineClientChannel : ChannelBase<IQuestionEngine>, IQuestionEngine {
            
            public QuestionEngineClientChannel(System.ServiceModel.ClientBase<IQuestionEngine> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginGetDataTable(string tableName, string connectionString, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = tableName;
                _args[1] = connectionString;
                System.IAsyncResult _result = base.BeginInvoke("GetDataTable", _args, callback, asyncState);
                return _result;
            }
            
            public ImportDataModel EndGetDataTable(System.IAsyncResult result) {
                object[] _args = new object[0];
                ImportDataModel _result = ((ImportDataModel)(base.EndInvoke("GetDataTable", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetQueryDataTable(string query, string connectionString, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = query;
                _args[1] = connectionString;
                System.IAsyncResult _result = base.BeginInvoke("GetQueryDataTable", _args, callback, asyncState);
                return _result;
            }
            
            public ImportDataModel EndGetQueryDataTable(System.IAsyncResult result) {
                object[] _args = new object[0];
                ImportDataModel _result = ((ImportDataModel)(base.EndInvoke("GetQueryDataTable", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginExecuteNonQuery(string query, string connectionString, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = query;
                _args[1] = connectionString;
                System.IAsyncResult _result = base.BeginInvoke("ExecuteNonQuery", _args, callback, asyncState);
                return _result;
            }
            
            public int EndExecuteNonQuery(System.IAsyncResult result) {
                object[] _args = new object[0];
                int _result = ((int)(base.EndInvoke("ExecuteNonQuery", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginExecuteInsert(string tableName, System.Collections.Generic.Dictionary<string, object> valuesToSet, string connectionString, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = tableName;
                _args[1] = valuesToSet;
                _args[2] = connectionString;
                System.IAsyncResult _result = base.BeginInvoke("ExecuteInsert", _args, callback, asyncState);
                return _result;
            }
            
            public int EndExecuteInsert(System.IAsyncResult result) {
                object[] _args = new object[0];
                int _result = ((int)(base.EndInvoke("ExecuteInsert", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginExecuteUpdateOrInsert(string tableName, System.Collections.Generic.Dictionary<string, object> valuesToSet, System.Collections.ObjectModel.ObservableCollection<string> primaryKeys, string connectionString, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = tableName;
                _args[1] = valuesToSet;
                _args[2] = primaryKeys;
                _args[3] = connectionString;
                System.IAsyncResult _result = base.BeginInvoke("ExecuteUpdateOrInsert", _args, callback, asyncState);
                return _result;
            }
            
            public int EndExecuteUpdateOrInsert(System.IAsyncResult result) {
                object[] _args = new object[0];
                int _result = ((int)(base.EndInvoke("ExecuteUpdateOrInsert", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginExecuteScalarString(string query, string connectionString, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = query;
                _args[1] = connectionString;
                System.IAsyncResult _result = base.BeginInvoke("ExecuteScalarString", _args, callback, asyncState);
                return _result;
            }
            
            public string EndExecuteScalarString(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("ExecuteScalarString", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginExecuteScalarInt(string query, string connectionString, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = query;
                _args[1] = connectionString;
                System.IAsyncResult _result = base.BeginInvoke("ExecuteScalarInt", _args, callback, asyncState);
                return _result;
            }
            
            public int EndExecuteScalarInt(System.IAsyncResult result) {
                object[] _args = new object[0];
                int _result = ((int)(base.EndInvoke("ExecuteScalarInt", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginUpdateOrInsertImportDataModel(ImportDataModel importDataModel, string connectionString, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = importDataModel;
                _args[1] = connectionString;
                System.IAsyncResult _result = base.BeginInvoke("UpdateOrInsertImportDataModel", _args, callback, asyncState);
                return _result;
            }
            
            public void EndUpdateOrInsertImportDataModel(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("UpdateOrInsertImportDataModel", _args, result);
            }
            
            public System.IAsyncResult BeginGetImages(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetImages", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.Dictionary<string, byte[]> EndGetImages(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.Dictionary<string, byte[]> _result = ((System.Collections.Generic.Dictionary<string, byte[]>)(base.EndInvoke("GetImages", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetSubjectID(string registrationId, string connectionString, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = registrationId;
                _args[1] = connectionString;
                System.IAsyncResult _result = base.BeginInvoke("GetSubjectID", _args, callback, asyncState);
                return _result;
            }
            
            public int EndGetSubjectID(System.IAsyncResult result) {
                object[] _args = new object[0];
                int _result = ((int)(base.EndInvoke("GetSubjectID", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetSubjectIDForStudy(string registrationId, int studyId, string connectionString, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = registrationId;
                _args[1] = studyId;
                _args[2] = connectionString;
                System.IAsyncResult _result = base.BeginInvoke("GetSubjectIDForStudy", _args, callback, asyncState);
                return _result;
            }
            
            public int EndGetSubjectIDForStudy(System.IAsyncResult result) {
                object[] _args = new object[0];
                int _result = ((int)(base.EndInvoke("GetSubjectIDForStudy", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetRegistrationId(int subjectId, string connectionString, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = subjectId;
                _args[1] = connectionString;
                System.IAsyncResult _result = base.BeginInvoke("GetRegistrationId", _args, callback, asyncState);
                return _result;
            }
            
            public string EndGetRegistrationId(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("GetRegistrationId", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetStudyID(int subjectId, string connectionString, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = subjectId;
                _args[1] = connectionString;
                System.IAsyncResult _result = base.BeginInvoke("GetStudyID", _args, callback, asyncState);
                return _result;
            }
            
            public int EndGetStudyID(System.IAsyncResult result) {
                object[] _args = new object[0];
                int _result = ((int)(base.EndInvoke("GetStudyID", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginRetrieveStartDate(int subjectID, int eventActionId, string connectionString, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = subjectID;
                _args[1] = eventActionId;
                _args[2] = connectionString;
                System.IAsyncResult _result = base.BeginInvoke("RetrieveStartDate", _args, callback, asyncState);
                return _result;
            }
            
            public System.DateTime EndRetrieveStartDate(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.DateTime _result = ((System.DateTime)(base.EndInvoke("RetrieveStartDate", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginSetEventAction(int subjectId, int eventActionId, string connectionString, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = subjectId;
                _args[1] = eventActionId;
                _args[2] = connectionString;
                System.IAsyncResult _result = base.BeginInvoke("SetEventAction", _args, callback, asyncState);
                return _result;
            }
            
            public void EndSetEventAction(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SetEventAction", _args, result);
            }
            
            public System.IAsyncResult BeginIsIncluded(string subjectId, int inclusionConfirmedEventActionId, int inclusionRejectedEventActionId, string connectionString, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = subjectId;
                _args[1] = inclusionConfirmedEventActionId;
                _args[2] = inclusionRejectedEventActionId;
                _args[3] = connectionString;
                System.IAsyncResult _result = base.BeginInvoke("IsIncluded", _args, callback, asyncState);
                return _result;
            }
            
            public int EndIsIncluded(System.IAsyncResult result) {
                object[] _args = new object[0];
                int _result = ((int)(base.EndInvoke("IsIncluded", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginRetrieveKeys(string query, string connectionString, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = query;
                _args[1] = connectionString;
                System.IAsyncResult _result = base.BeginInvoke("RetrieveKeys", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<string> EndRetrieveKeys(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<string> _result = ((System.Collections.ObjectModel.ObservableCollection<string>)(base.EndInvoke("RetrieveKeys", _args, result)));
                return _result;
            }
        }
        
        public enum EndpointConfiguration {
            
            BasicHttpsBinding_IQuestionEngine,
        }
    }
}
