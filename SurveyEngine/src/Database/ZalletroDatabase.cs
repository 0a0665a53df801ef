/*
 * Turns an event-based web service client into blocking calls for subject lookups, table reads,
 * inserts, queries and event actions. Most methods follow one pattern: create a fresh
 * QuestionEngineClient, attach a Completed handler that copies args.Result into an instance field
 * and signals an AutoResetEvent, start the async call, then wait a bounded time and return the
 * field. Failures and timeouts are not thrown but become sentinel values such as -1, an empty
 * string, an empty ImportDataModel, null keys or false. The two static methods start a call and
 * return without waiting.
 */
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
		/// <summary>
		/// These fields carry results from the Completed handlers back to the waiting method; each
		/// method resets its field first, so a timeout yields the failure value rather than an
		/// earlier call's result.
		/// </summary>
		private ImportDataModel _importDataModel;
		private int _result;
		private string _stringResult;
		private DateTime _dateTimeResult;
		private List<string> _listResult;

		public void InsertLogging(string subjectId, string logging, bool async)
		{
			// With no connection the entry is not sent and no error is raised.
			if (!Connectivity.GetInstance().ConnectionAvailable(false)) return;
			var valuesToInsert = new Dictionary<string, object>();
			valuesToInsert.Add("LOG", logging);
			valuesToInsert.Add("TIMESTAMP", DateTime.Now);
			valuesToInsert.Add("SUBJECT_ID", subjectId);
			// The async path returns at once and never sees the insert outcome; the sync path
			// blocks up to 10 seconds inside ExecuteInsert.
			if (async)
			{
				ExecuteInsertAsync("CUSTOM_LOGGING", valuesToInsert);
			}
			else
			{
				ExecuteInsert("CUSTOM_LOGGING", valuesToInsert);
			}
		}

		/// <summary>
		/// Attaches no Completed handler, so the service's result or error is never observed; only
		/// exceptions thrown while starting the call are caught.
		/// </summary>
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
			// startDate is set before any early return because out parameters must be assigned on
			// every path.
			startDate = DateTime.MinValue;
			if (!Connectivity.GetInstance().ConnectionAvailable(false))
			{
				return false;
			}
			try
			{
				_dateTimeResult = DateTime.MinValue;
				var succeeded = true;

				var resetEvent = new AutoResetEvent(false);
				var wc = new QuestionEngineClient();
				wc.RetrieveStartDateCompleted +=
					(sender, args) =>
					{
						// If reading args.Result throws, the catch still sets the event so the
						// caller stops waiting instead of running out the full timeout.
						try
						{
							_dateTimeResult = args.Result;
							resetEvent.Set();
						}
						catch (Exception)
						{
							succeeded = false;
							resetEvent.Set();
						}
					};

				wc.RetrieveStartDateAsync(subjectID, eventActionId, Constants.ConnectionNameLdot);
				// WaitOne is evaluated first, so the handler's write to succeeded is read only
				// after the wait; with the operands swapped, succeeded would be read as true
				// before the callback ran. A timeout makes WaitOne return false.
				succeeded = resetEvent.WaitOne(10000) && succeeded;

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
			// -1 is the failure value for every int-returning method here, whether the call
			// throws, the handler fails or the wait times out.
			_result = -1;
			try
			{
				var resetEvent = new AutoResetEvent(false);
				var wc = new QuestionEngineClient();
				wc.GetSubjectIDCompleted +=
					(sender, args) =>
					{
						try
						{
							_result = args.Result;
							resetEvent.Set();
						}
						catch (Exception)
						{
							_result = -1;
							resetEvent.Set();
						}
					};

				wc.GetSubjectIDAsync(registrationId, Constants.ConnectionNameLdot);

				// The WaitOne result is ignored; after a timeout _result still holds the -1 set at
				// the start.
				resetEvent.WaitOne(10000);
			}
			catch (Exception)
			{
				_result = -1;
			}

			return _result;
		}

		/// <summary>
		/// Same flow as the single-argument overload but calls the study-specific service operation
		/// with studyId.
		/// </summary>
		public int GetSubjectID(string registrationId, int studyId)
		{
			_result = -1;
			try
			{
				var resetEvent = new AutoResetEvent(false);
				var wc = new QuestionEngineClient();
				wc.GetSubjectIDForStudyCompleted +=
					(sender, args) =>
					{
						try
						{
							_result = args.Result;
							resetEvent.Set();
						}
						catch (Exception)
						{
							_result = -1;
							resetEvent.Set();
						}
					};

				wc.GetSubjectIDForStudyAsync(registrationId, studyId, Constants.ConnectionNameLdot);

				resetEvent.WaitOne(10000);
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
				var resetEvent = new AutoResetEvent(false);
				var wc = new QuestionEngineClient();
				wc.GetStudyIDCompleted +=
					(sender, args) =>
					{
						try
						{
							_result = args.Result;
							resetEvent.Set();
						}
						catch (Exception)
						{
							_result = -1;
							resetEvent.Set();
						}
					};

				wc.GetStudyIDAsync(subjectId, Constants.ConnectionNameLdot);

				resetEvent.WaitOne(10000);
			}
			catch (Exception)
			{
				_result = -1;
			}

			return _result;
		}

		public string GetRegistrationID(int subjectId)
		{
			// An empty string, not null, signals failure or timeout.
			_stringResult = string.Empty;
			try
			{
				var resetEvent = new AutoResetEvent(false);
				var wc = new QuestionEngineClient();
				wc.GetRegistrationIdCompleted +=
					(sender, args) =>
					{
						try
						{
							_stringResult = args.Result;
							resetEvent.Set();
						}
						catch (Exception)
						{
							_stringResult = string.Empty;
							resetEvent.Set();
						}
					};

				wc.GetRegistrationIdAsync(subjectId, Constants.ConnectionNameLdot);

				resetEvent.WaitOne(10000);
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
				// Starting with an empty model means a timeout returns an empty model rather than
				// null.
				_importDataModel = new ImportDataModel();

				try
				{
					var resetEvent = new AutoResetEvent(false);
					var wc = new QuestionEngineClient();
					wc.GetDataTableCompleted +=
						(sender, args) =>
						{
							try
							{
								_importDataModel = args.Result;
								resetEvent.Set();
							}
							catch (Exception)
							{
								_importDataModel = new ImportDataModel();
								resetEvent.Set();
							}
						};

					wc.GetDataTableAsync(tableName, Constants.ConnectionNameEnq);

					// Table reads get 20 seconds, twice the 10 seconds used by the lookup and
					// insert methods.
					resetEvent.WaitOne(20000);
				}
				catch (Exception)
				{
					_importDataModel = new ImportDataModel();
				}

				return _importDataModel;
			}
			catch (Exception e)
			{
				// Any failure that escapes the inner catch is rethrown wrapped, with the original
				// as the inner exception.
				throw new Exception("GetDataTable failure: ", e);
			}
		}

		/// <summary>
		/// Unlike GetDataTable, the connection name comes from the caller.
		/// </summary>
		public ImportDataModel GetQueryDataTable(string query, string connectionName)
		{
			try
			{
				_importDataModel = new ImportDataModel();

				try
				{
					var resetEvent = new AutoResetEvent(false);
					var wc = new QuestionEngineClient();
					wc.GetQueryDataTableCompleted +=
						(sender, args) =>
						{
							try
							{
								_importDataModel = args.Result;
								resetEvent.Set();
							}
							catch (Exception)
							{
								_importDataModel = new ImportDataModel();
								resetEvent.Set();
							}
						};

					wc.GetQueryDataTableAsync(query, connectionName);

					resetEvent.WaitOne(20000);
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
				var resetEvent = new AutoResetEvent(false);
				var client = new QuestionEngineClient();
				client.ExecuteNonQueryCompleted +=
					(sender, args) =>
					{
						try
						{
							_result = args.Result;
							resetEvent.Set();
						}
						catch (Exception)
						{
							_result = -1;
							resetEvent.Set();
						}
					};

				client.ExecuteNonQueryAsync(query, Constants.ConnectionNameEnq);

				resetEvent.WaitOne(10000);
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
				var resetEvent = new AutoResetEvent(false);
				var wc = new QuestionEngineClient();
				wc.ExecuteInsertCompleted +=
					(sender, args) =>
					{
						try
						{
							_result = args.Result;
							resetEvent.Set();
						}
						catch (Exception)
						{
							_result = -1;
							resetEvent.Set();
						}
					};

				wc.ExecuteInsertAsync(tableName, valuesToSet, Constants.ConnectionNameEnq);

				resetEvent.WaitOne(10000);
			}
			catch (Exception)
			{
				_result = -1;
			}

			return _result;
		}

		public bool RetrieveKeys(string query, string connectionString, out List<string> keys)
		{
			// keys stays null and the method returns false unless the handler stored a list within
			// 10 seconds.
			keys = null;
			_listResult = null;

			bool result = false;

			try
			{
				var resetEvent = new AutoResetEvent(false);
				var wc = new QuestionEngineClient();
				wc.RetrieveKeysCompleted +=
					(sender, args) =>
					{
						try
						{
							// A null or faulted result makes this line throw, leaving _listResult
							// null so the check after the wait reports failure.
							_listResult = args.Result.ToList();
							resetEvent.Set();
						}
						catch (Exception)
						{
							result = false;
							resetEvent.Set();
						}
					};

				wc.RetrieveKeysAsync(query, connectionString);

				resetEvent.WaitOne(10000);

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
				var resetEvent = new AutoResetEvent(false);
				QuestionEngineClient wc = new QuestionEngineClient();
				wc.ExecuteScalarIntCompleted +=
					(sender, args) =>
					{
						try
						{
							_result = args.Result;
							resetEvent.Set();
						}
						catch (Exception)
						{
							_result = -1;
							resetEvent.Set();
						}
					};

				wc.ExecuteScalarIntAsync(query, Constants.ConnectionNameEnq);

				// Waits only 2.5 seconds, which bounds how long CheckConnection can block.
				resetEvent.WaitOne(2500);
			}
			catch (Exception)
			{
				_result = -1;
			}
			return _result;
		}

		/// <summary>
		/// Waits up to 2 seconds for completion but returns no status; failures and timeouts look
		/// the same to the caller.
		/// </summary>
		public void UpdateOrInsertImportDataModel(ImportDataModel importDataModel)
		{
			try
			{
				var resetEvent = new AutoResetEvent(false);
				var wc = new QuestionEngineClient();
				wc.UpdateOrInsertImportDataModelCompleted +=
					(sender, args) =>
					{
						try
						{
							resetEvent.Set();
						}
						catch (Exception)
						{
						}
					};

				wc.UpdateOrInsertImportDataModelAsync(importDataModel, Constants.ConnectionNameEnq);

				resetEvent.WaitOne(2000);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Returns the service's integer unchanged, or -1 on failure or timeout.
		/// </summary>
		public int IsIncluded(string subjectId, int inclusionConfirmedEventActionId, int inclusionRejectedEventActionId)
		{
			_result = -1;
			try
			{
				var resetEvent = new AutoResetEvent(false);
				var wc = new QuestionEngineClient();
				wc.IsIncludedCompleted +=
					(sender, args) =>
					{
						try
						{
							_result = args.Result;
							resetEvent.Set();
						}
						catch (Exception)
						{
							_result = -1;
							resetEvent.Set();
						}
					};

				wc.IsIncludedAsync(subjectId, inclusionConfirmedEventActionId, inclusionRejectedEventActionId, Constants.ConnectionNameLdot);

				resetEvent.WaitOne(10000);
			}
			catch (Exception)
			{
				_result = -1;
			}

			return _result;
		}

		public void SetEventAction(int subjectId, int eventActionId)
		{
			// When no connection is available the event action is not sent and the caller gets no
			// indication.
			if (Connectivity.GetInstance().ConnectionAvailable(false))
			{
				try
				{
					var resetEvent = new AutoResetEvent(false);
					var wc = new QuestionEngineClient();
					wc.SetEventActionCompleted +=
						(sender, args) =>
						{
							try
							{
								resetEvent.Set();
							}
							catch (Exception)
							{
							}
						};

					wc.SetEventActionAsync(subjectId, eventActionId, Constants.ConnectionNameLdot);

					resetEvent.WaitOne(10000);
				}
				catch (Exception)
				{
				}
			}
		}

		public bool CheckConnection()
		{
			// Any failure or timeout in ExecuteScalarInt yields -1, so this returns false within
			// about 2.5 seconds.
			return ExecuteScalarInt("select * from dual") != -1;
		}
	}
}
