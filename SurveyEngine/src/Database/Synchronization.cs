/*
 * Moves survey data between the server database and the local SQLite tables. The static
 * Synchronize rebuilds every local table for a study when the database version check fails, and
 * SynchronizeLanguages does the same for languages and translations. The background methods go the
 * other way: they upload answers and completed event actions that exist locally but not on the
 * server. Uploads of question values are kept to one at a time by the _isSyncing flag, which is
 * only read or changed under _locker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Settings;
using SQLite;
using SurveyEngine.Database.Model;
using SurveyEngine.Other;
using Xamarin.Forms;

namespace SurveyEngine.Database
{
    public class Synchronization
    {
        /// <summary>
        /// The _isSyncing guard is per instance, so it only keeps uploads apart when callers go
        /// through this shared instance.
        /// </summary>
        public static Synchronization SynchronizationInstance => SingletonBase<Synchronization>.Instance;

        /// <summary>
        /// Returns false for a study id of zero or less and when any step throws; true when the
        /// version already matches or all steps finish.
        /// </summary>
        public static bool Synchronize(int subjectId, int studyId, IZalletroDatabase zalletroDatabase)
        {
            if (studyId <= 0)
            {
                return false;
            }

            // Stored before the version check, so the setting holds the requested study even when
            // no data is reloaded.
            CrossSettings.Current.AddOrUpdateValue("StudyId", studyId);

            if (VERSION.IsRightDatabaseVersion(zalletroDatabase))
            {
                return true;
            }

            CustomLogging.Log(subjectId, "All tables are recreated!!!");

            // All tables are created before any Synchronize call, since those calls delete from
            // and insert into them.
            ITEM_ITEM.CreateTable();
            META_ITEM.CreateTable();
            META_SCALE.CreateTable();
            META_SURVEY_PACKAGE.CreateTable();
            QUESTION_VALUES.CreateTable();
            SURVEY_PACKAGE_EVENT.CreateTable();
            SURVEY_PACKAGE_ITEM.CreateTable();
            STARTDATE_ITEM.CreateTable();
            SURVEY_QUESTION_ROUTING.CreateTable();
            VERSION.CreateTable();
            STUDY_INFO.CreateTable();

            if (Constants.CurrentProject == Project.Tender || Constants.CurrentProject == Project.Fortitude)
            {
                SURVEY_PACKAGE_LDOT.CreateTable();
                LDOT_EVENT_ACTIONS.CreateTable();
            }

            try
            {
                // Order matters at the end: LDOT_EVENT_ACTIONS reads the study's
                // SURVEY_PACKAGE_LDOT rows, so it must run after SURVEY_PACKAGE_LDOT.
                ITEM_ITEM.Synchronize(zalletroDatabase, studyId);
                META_ITEM.Synchronize(zalletroDatabase, studyId);
                META_SCALE.Synchronize(zalletroDatabase, studyId);
                META_SURVEY_PACKAGE.Synchronize(zalletroDatabase, studyId);
                SURVEY_PACKAGE_ITEM.Synchronize(zalletroDatabase, studyId);
                SURVEY_QUESTION_ROUTING.Synchronize(zalletroDatabase, studyId);
                QUESTION_VALUES.Synchronize(zalletroDatabase, studyId, subjectId);
                VERSION.Synchronize(zalletroDatabase, studyId);
                STUDY_INFO.Synchronize(zalletroDatabase, studyId);

                if (Constants.CurrentProject == Project.Tender || Constants.CurrentProject == Project.Fortitude)
                {
                    SURVEY_PACKAGE_LDOT.Synchronize(zalletroDatabase, studyId);
                    LDOT_EVENT_ACTIONS.Synchronize(zalletroDatabase, studyId);
                }
            }
            catch (Exception)
            {
                // There is no rollback: tables synchronized before the failing step keep their new
                // contents while VERSION is cleared.
                VERSION.Delete();
                return false;
            }

            return true;
        }

        /// <summary>
        /// True while SynchronizeQuestionValuesInBackground is running on this instance.
        /// </summary>
        private bool _isSyncing;
        private readonly object _locker = new object();

        /// <summary>
        /// Runs both uploads one after the other on the calling thread and returns false whether or
        /// not they ran.
        /// </summary>
        public bool SynchronizeItemsInBackground(int subjectId, string passWord, Dictionary<int, int> eventActionIds)
        {

            if (!Connectivity.GetInstance().ConnectionAvailable(true))
            {
                return false;
            }

            var ts = new CancellationTokenSource();
            Task.Delay(1000, ts.Token);

            // Each upload catches its own exceptions, so the event-action upload runs even when
            // the first one fails.
            SynchronizeQuestionValuesInBackground(subjectId, passWord);
            SynchronizeLdotInBackgroundToServer(subjectId, eventActionIds);

            return false;
        }


        public void SynchronizeQuestionValuesInBackground(int subjectId, string passWord)
        {
            // Checking and setting the flag in one lock keeps two callers from both starting; the
            // later one returns at once.
            lock (_locker)
            {
                if (_isSyncing)
                {
                    return;
                }

                if (!Connectivity.GetInstance().ConnectionAvailable(false))
                {
                    return;
                }

                _isSyncing = true;
            }

            try
            {
                var sqlSubjectServerKeys = $"select KEY from QUESTION_VALUES where SUBJECT_ID = {subjectId}";
                List<string> subjectServerKeys;

                var zalletroDatabase = new ZalletroDatabase();
                var filled = zalletroDatabase.RetrieveKeys(sqlSubjectServerKeys, Constants.ConnectionNameEnq, out subjectServerKeys);

                // Returning here still passes through finally, so the flag is cleared.
                if (!filled)
                {
                    return;
                }

                 var subjectMobileKeys = QUESTION_VALUES.GetKeysForSubject(subjectId);

                // Uploads only keys held locally but missing on the server, e.g. local {a, b, c}
                // and server {b} upload a and c.
                foreach (var key in subjectMobileKeys.Except(subjectServerKeys).Distinct())
                {
                    // SaveToServer swallows its own errors, so one failed row does not stop the
                    // rest.
                    SaveToServer(QUESTION_VALUES.GetItem(key));
                }
            }
            catch (Exception)
            {
                
            }
            finally
            {
                lock (_locker)
                {
                    _isSyncing = false;
                }
            }
        }


        /// <summary>
        /// Asks the server which of the given event action ids it has registered for the subject,
        /// then registers every locally completed id the server lacks.
        /// </summary>
        public static void SynchronizeLdotInBackgroundToServer(int subjectId, Dictionary<int, int> eventActionIds)
        {
            try
            {
                var sqlServerEventActionIds = $"select STUDY_EVENT_ACTION_ID from SUBJECT_EVENT_ACTION_REGISTRY where SUBJECT_ID = {subjectId} AND STUDY_EVENT_ACTION_ID IN ({CreateInStatement(eventActionIds)})";
                var zalletroDatabase = new ZalletroDatabase();

                List<string> serverEventActionIds;

                if (!zalletroDatabase.RetrieveKeys(sqlServerEventActionIds, Constants.ConnectionNameLdot, out serverEventActionIds))
                {
                    return;
                }
                if (serverEventActionIds == null)
                {
                    return;
                }

                // Compared as strings, e.g. completed {"5", "9"} against server {"5"} calls
                // SetEventAction for 9 only.
                var completedEventActions = SURVEY_PACKAGE_EVENT.GetCompletedEventActionIds();

                foreach (var eaid in completedEventActions.Except(serverEventActionIds))
                {
                    new ZalletroDatabase().SetEventAction(subjectId, Convert.ToInt32(eaid));
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Both keys and values go into the list, e.g. {1:2, 3:4} gives "1,2,3,4"; the last
        /// character removed is the trailing comma.
        /// </summary>
        public static string CreateInStatement(Dictionary<int, int> eventActionIds)
        {
            var statementPiece = string.Empty;

            foreach (var eventActionId in eventActionIds)
            {
                statementPiece = statementPiece + eventActionId.Key + "," + eventActionId.Value + ",";
            }

            statementPiece = statementPiece.Remove(statementPiece.Length - 1);

            return statementPiece;
        }

        public static bool SynchronizeLanguages(IZalletroDatabase zalletroDatabase)
        {
            try
            {
                // VERSION is created here as well, since its data is deleted when either language
                // step throws.
                VERSION.CreateTable();
                LANGUAGE.CreateTable();
                TRANSLATION.CreateTable();

                LANGUAGE.Synchronize(zalletroDatabase);
                TRANSLATION.Synchronize(zalletroDatabase);
            }
            catch (Exception)
            {
                VERSION.Delete();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies one local answer into a column map for the server; a null or empty answer is sent
        /// as an empty string and UPDATE_DATETIME is the upload time, not a stored value.
        /// </summary>
        private static void SaveToServer(QUESTION_VALUES questionValue)
        {
            try
            {
                var dictionaryForUpload = new Dictionary<string, object>
                {
                    {"SUBJECT_ID", questionValue.SUBJECT_ID},
                    {"SURVEY_PACKAGE_ID", questionValue.SURVEY_PACKAGE_ID},
                    {"SURVEY_PACKAGE_EVENT_ID", questionValue.SURVEY_PACKAGE_EVENT_ID},
                    {"SURVEY_ID", questionValue.SURVEY_ID},
                    {"BLOCK_ID", questionValue.BLOCK_ID},
                    {"BLOCK_SEQ", questionValue.BLOCK_SEQ},
                    {"GROUP_ID", questionValue.GROUP_ID},
                    {"QUESTION_ID", questionValue.QUESTION_ID},
                    {"QUESTION_VALUE", string.IsNullOrEmpty(questionValue.QUESTION_VALUE) ? string.Empty : questionValue.QUESTION_VALUE},
                    {"INSERT_DATETIME", questionValue.INSERT_DATETIME},
                    {"KEY", questionValue.KEY},
                    {"UPDATE_DATETIME", DateTime.Now}
                };

                var zalletroDatabase = new ZalletroDatabase();
                zalletroDatabase.ExecuteInsert("QUESTION_VALUES", dictionaryForUpload);
            }
            catch (Exception)
            {

            }
        }

         
    }
}
