using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SurveyEngine.Other;
using SurveyEngine.QuestionEngineServiceReference;

namespace SurveyEngine.Database
{
	public class ZalletroDatabase : IZalletroDatabase, IDatabase
	{
		private readonly AutoResetEvent _resetEvent = new AutoResetEvent(false);
		private ImportDataModel _importDataModel;
		private int _result;
		private string _stringResult;
		private DateTime _dateTimeResult;
		private List<string> _listResult;

		public void InsertLogging(string subjectId, string logging, bool async)
		{
			if (!Connectivity.GetInstance().ConnectionAvailable(false)) return;
			var valuesToInsert = new Dictionary<string, object>();
			valuesToInsert.Add("LOG", logging);
			valuesToInsert.Add("TIMESTAMP", DateTime.Now);
			valuesToInsert.Add("SUBJECT_ID", subjectId);
			if (async)
			{
				ExecuteInsertAsync("CUSTOM_LOGGING", valuesToInsert);
			}
			else
			{
				ExecuteInsert("CUSTOM_LOGGING", valuesToInsert);
			}
		}

		public static void ExecuteInsertAsync(string tableName, Dictionary<string, object> valuesToSet)
		{
			try
			{
				var wc = new QuestionEngineClient();
				wc.ExecuteInsertAsync(tableName, valuesToSet, Constants.ConnectionNameEnq);
			}
			catch (Exception)
			{
			}
		}

		public static void ExecuteNonQueryAsync(string query)
		{
			try
			{
				QuestionEngineClient wc = new QuestionEngineClient();
				wc.ExecuteNonQueryAsync(query, Constants.ConnectionNameEnq);
			}
			catch (Exception)
			{
			}
		}

		public bool RetrieveStartDate(int subjectID, int eventActionId, out DateTime startDate)
		{
			startDate = DateTime.MinValue;
			if (!Connectivity.GetInstance().ConnectionAvailable(false))
			{
				return false;
			}
			try
			{
				_dateTimeResult = DateTime.MinValue;
				var succeeded = true;

				var wc = new QuestionEngineClient();
				wc.RetrieveStartDateCompleted +=
					(sender, args) =>
					{
						try
						{
							_dateTimeResult = args.Result;
							_resetEvent.Set();
						}
						catch (Exception)
						{
							succeeded = false;
						}
					};

				wc.RetrieveStartDateAsync(subjectID, eventActionId, Constants.ConnectionNameLdot);
				_resetEvent.WaitOne(10000);

				if (succeeded)
				{
					startDate = _dateTimeResult;
					return true;
				}
			}
			catch (Exception)
			{
			}
			return false;
		}

		public int GetSubjectID(string registrationId)
		{
			_result = -1;
			try
			{
				var wc = new QuestionEngineClient();
				wc.GetSubjectIDCompleted +=
					(sender, args) =>
					{
						try
						{
							_result = args.Result;
							_resetEvent.Set();
						}
						catch (Exception)
						{
							_result = -1;
						}
					};

				wc.GetSubjectIDAsync(registrationId, Constants.ConnectionNameLdot);

				_resetEvent.WaitOne(10000);
			}
			catch (Exception)
			{
				_result = -1;
			}

			return _result;
		}

		public int GetSubjectID(string registrationId, int studyId)
		{
			_result = -1;
			try
			{
				var wc = new QuestionEngineClient();
				wc.GetSubjectIDForStudyCompleted +=
					(sender, args) =>
					{
						try
						{
							_result = args.Result;
							_resetEvent.Set();
						}
						catch (Exception)
						{
							_result = -1;
						}
					};

				wc.GetSubjectIDForStudyAsync(registrationId, studyId, Constants.ConnectionNameLdot);

				_resetEvent.WaitOne(10000);
			}
			catch (Exception)
			{
				_result = -1;
			}

			return _result;
		}

		public int GetStudyID(int subjectId)
		{
			_result = -1;
			try
			{
				var wc = new QuestionEngineClient();
				wc.GetStudyIDCompleted +=
					(sender, args) =>
					{
						try
						{
							_result = args.Result;
							_resetEvent.Set();
						}
						catch (Exception)
						{
							_result = -1;
						}
					};

				wc.GetStudyIDAsync(subjectId, Constants.ConnectionNameLdot);

				_resetEvent.WaitOne(10000);
			}
			catch (Exception)
			{
				_result = -1;
			}

			return _result;
		}

		public string GetRegistrationID(int subjectId)
		{
			_stringResult = string.Empty;
			try
			{
				var wc = new QuestionEngineClient();
				wc.GetRegistrationIdCompleted +=
					(sender, args) =>
					{
						try
						{
							_stringResult = args.Result;
							_resetEvent.Set();
						}
						catch (Exception)
						{
							_stringResult = string.Empty;
						}
					};

				wc.GetRegistrationIdAsync(subjectId, Constants.ConnectionNameLdot);

				_resetEvent.WaitOne(10000);
			}
			catch (Exception)
			{
				_stringResult = string.Empty;
			}

			return _stringResult;
		}

		public ImportDataModel GetDataTable(string tableName)
		{
			try
			{
				_importDataModel = new ImportDataModel();

				try
				{
					var wc = new QuestionEngineClient();
					wc.GetDataTableCompleted +=
						(sender, args) =>
						{
							try
							{
								_importDataModel = args.Result;
								_resetEvent.Set();
							}
							catch (Exception)
							{
								_importDataModel = new ImportDataModel();
							}
						};

					wc.GetDataTableAsync(tableName, Constants.ConnectionNameEnq);

					_resetEvent.WaitOne(20000);
				}
				catch (Exception)
				{
					_importDataModel = new ImportDataModel();
				}

				return _importDataModel;
			}
			catch (Exception e)
			{
				throw new Exception("GetDataTable failure: ", e);
			}
		}

		public ImportDataModel GetQueryDataTable(string query, string connectionName)
		{
			try
			{
				_importDataModel = new ImportDataModel();

				try
				{
					var wc = new QuestionEngineClient();
					wc.GetQueryDataTableCompleted +=
						(sender, args) =>
						{
							try
							{
								_importDataModel = args.Result;
								_resetEvent.Set();
							}
							catch (Exception)
							{
								_importDataModel = new ImportDataModel();
							}
						};

					wc.GetQueryDataTableAsync(query, connectionName);

					_resetEvent.WaitOne(20000);
				}
				catch (Exception)
				{
					_importDataModel = new ImportDataModel();
				}

				return _importDataModel;
			}
			catch (Exception e)
			{
				throw new Exception("GetDataTable failure: ", e);
			}
		}

		public int ExecuteNonQuery(string query)
		{
			_result = -1;
			try
			{
				var client = new QuestionEngineClient();
				client.ExecuteNonQueryCompleted +=
					(sender, args) =>
					{
						try
						{
							_result = args.Result;
							_resetEvent.Set();
						}
						catch (Exception)
						{
							_result = -1;
						}
					};

				client.ExecuteNonQueryAsync(query, Constants.ConnectionNameEnq);

				_resetEvent.WaitOne(10000);
			}
			catch (Exception)
			{
				_result = -1;
			}

			return _result;
		}

		public int ExecuteInsert(string tableName, Dictionary<string, object> valuesToSet)
		{
			_result = -1;
			try
			{
				var wc = new QuestionEngineClient();
				wc.ExecuteInsertCompleted +=
					(sender, args) =>
					{
						try
						{
							_result = args.Result;
							_resetEvent.Set();
						}
						catch (Exception)
						{
							_result = -1;
						}
					};

				wc.ExecuteInsertAsync(tableName, valuesToSet, Constants.ConnectionNameEnq);

				_resetEvent.WaitOne(10000);
			}
			catch (Exception)
			{
				_result = -1;
			}

			return _result;
		}

		public bool RetrieveKeys(string query, string connectionString, out List<string> keys)
		{
			keys = null;

			bool result = false;

			try
			{
				var wc = new QuestionEngineClient();
				wc.RetrieveKeysCompleted +=
					(sender, args) =>
					{
						try
						{
							_listResult = args.Result.ToList();
							_resetEvent.Set();
						}
						catch (Exception)
						{
							result = false;
						}
					};

				wc.RetrieveKeysAsync(query, connectionString);

				_resetEvent.WaitOne(10000);

				if (_listResult != null)
				{
					keys = _listResult;
					result = true;
				}
			}
			catch (Exception)
			{
				return false;
			}
			return result;
		}

		public int ExecuteScalarInt(string query)
		{
			_result = -1;
			try
			{
				QuestionEngineClient wc = new QuestionEngineClient();
				wc.ExecuteScalarIntCompleted +=
					(sender, args) =>
					{
						try
						{
							_result = args.Result;
							_resetEvent.Set();
						}
						catch (Exception)
						{
							_result = -1;
						}
					};

				wc.ExecuteScalarIntAsync(query, Constants.ConnectionNameEnq);

				_resetEvent.WaitOne(2500);
			}
			catch (Exception)
			{
				_result = -1;
			}
			return _result;
		}

		public void UpdateOrInsertImportDataModel(ImportDataModel importDataRowModel)
		{
			try
			{
				var wc = new QuestionEngineClient();
				wc.UpdateOrInsertImportDataModelCompleted +=
					(sender, args) =>
					{
						try
						{
							_resetEvent.Set();
						}
						catch (Exception)
						{
						}
					};

				wc.UpdateOrInsertImportDataModelAsync(importDataRowModel, Constants.ConnectionNameEnq);

				_resetEvent.WaitOne(2000);
			}
			catch (Exception)
			{
			}
		}

		public int IsIncluded(string subjectId, int inclusionConfirmedEventActionId, int inclusionRejectedEventActionId)
		{
			_result = -1;
			try
			{
				var wc = new QuestionEngineClient();
				wc.IsIncludedCompleted +=
					(sender, args) =>
					{
						try
						{
							_result = args.Result;
							_resetEvent.Set();
						}
						catch (Exception)
						{
							_result = -1;
						}
					};

				wc.IsIncludedAsync(subjectId, inclusionConfirmedEventActionId, inclusionRejectedEventActionId, Constants.ConnectionNameLdot);

				_resetEvent.WaitOne(10000);
			}
			catch (Exception)
			{
				_result = -1;
			}

			return _result;
		}

		public void SetEventAction(int subjectId, int eventActionId)
		{
			if (Connectivity.GetInstance().ConnectionAvailable(false))
			{
				try
				{
					var wc = new QuestionEngineClient();
					wc.SetEventActionCompleted +=
						(sender, args) =>
						{
							try
							{
								_resetEvent.Set();
							}
							catch (Exception)
							{
							}
						};

					wc.SetEventActionAsync(subjectId, eventActionId, Constants.ConnectionNameLdot);

					_resetEvent.WaitOne(10000);
				}
				catch (Exception)
				{
				}
			}
		}

		public bool CheckConnection()
		{
			return ExecuteScalarInt("select * from dual") != -1;
		}
	}
}
