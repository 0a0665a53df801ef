/*
 * Keeps survey answers in a local SQLite table. Each row holds its subject, survey package event,
 * survey, block, group and question positions, plus the answer text. Every static method gets an
 * ISQLiteDatabase through DependencyService, opens its own connection and disposes it before
 * returning, so calls share no connection. Synchronize pulls a subject's rows from the remote
 * database as an ImportDataModel and passes them to InsertItems, which adds only rows whose KEY is
 * not yet stored. The readers filter by subject, block or event, and TableExists lets callers
 * check that the table exists before querying it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using SurveyEngine.QuestionEngineServiceReference;
using SQLite;
using SurveyEngine.Database;

namespace SurveyEngine.Database.Model
{
    /// <summary>
    /// sqlite-net maps each public property below to a column with the same name.
    /// </summary>
    public class QUESTION_VALUES
    {
        /// <summary>
        /// String identity of a row: InsertItems uses it to skip rows already stored, and GetItem
        /// looks rows up by it.
        /// </summary>
        public string KEY { get; set; }
        public int SUBJECT_ID { get; set; }
        public int SURVEY_PACKAGE_ID { get; set; }
        public int SURVEY_PACKAGE_EVENT_ID { get; set; }
        public int SURVEY_ID { get; set; }
        public int SURVEY_SEQ { get; set; }
        public int BLOCK_ID { get; set; }
        public int BLOCK_SEQ { get; set; }
        public int GROUP_ID { get; set; }
        public int GROUP_SEQ { get; set; }
        public int QUESTION_ID { get; set; }
        public int QUESTION_SEQ { get; set; }
        public string QUESTION_VALUE { get; set; }
        public DateTime INSERT_DATETIME { get; set; }
        public DateTime UPDATE_DATETIME { get; set; }
        public int USER_ID { get; set; }

        public static void CreateTable()
        {
            using (var conn = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                conn.CreateTable<QUESTION_VALUES>();   
            }
        }

        public static IEnumerable<QUESTION_VALUES> GetItems()
        {
            using (var conn = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // ToList runs the query while the connection is still open; the connection is
                // disposed when the using block ends.
                return conn.Table<QUESTION_VALUES>().ToList();
            }
        }

        public static IEnumerable<QUESTION_VALUES> GetItemsForBlock(int subjectId, int blockId,int blockSeq,  int surveyPackageEventId)
        {
            using (var conn = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // A row is returned only if all four values match, so the same block at another
                // BLOCK_SEQ or event is left out.
                return conn.Table<QUESTION_VALUES>().Where(qv => qv.SUBJECT_ID == subjectId && qv.BLOCK_ID == blockId && qv.BLOCK_SEQ==blockSeq &&qv.SURVEY_PACKAGE_EVENT_ID == surveyPackageEventId).ToList();
            }
        }

        /// <summary>
        /// Returns true as soon as one stored answer for this subject and event has a QUESTION_ID
        /// outside the ignore list, and false otherwise.
        /// </summary>
        public static bool AreItemsForSurveyPackageEventIdAvailable(int subjectId,int surveyPackageEventId,List<int> questionValueIdsToIgnore)
        {
            // Returns false before any query when the table is missing, so the table query below
            // only runs against a table that exists.
            if (!TableExists())
            {
                return false;
            }

            using (var conn = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                var surveyPackageEventAnswers =
                    conn.Table<QUESTION_VALUES>()
                        .Where(
                            qv =>
                                qv.SUBJECT_ID == subjectId && qv.SURVEY_PACKAGE_EVENT_ID == surveyPackageEventId)
                        .ToList();
                
                foreach (var surveyPackageEventAnswer in surveyPackageEventAnswers)
                {
                    // With an ignore list of 5 and 7, answers with QUESTION_ID 5 and 7 give false,
                    // but an extra answer with QUESTION_ID 9 gives true. An empty list makes any
                    // matching row give true. A null list throws here only if at least one row
                    // matched.
                    if (questionValueIdsToIgnore.All(qv => qv != surveyPackageEventAnswer.QUESTION_ID))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public static IEnumerable<string> GetKeysForSubject(int subjectId)
        {
            // Loads every row of the table and filters by subject in memory.
            return GetItems().Where(qv => qv.SUBJECT_ID == subjectId).Select(qv => qv.KEY).ToList();
        }

        public static QUESTION_VALUES GetItem(string key)
        {
            using (var conn = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // Returns null when no row has the key.
                return conn.Table<QUESTION_VALUES>().FirstOrDefault(q => q.KEY == key);
            }
        }

        public static void Synchronize(IZalletroDatabase zalletroDatabase, int studyId, int subjectId)
        {
            // The subject id is an int, so the query text only ever holds digits there.
            // Constants.ConnectionNameEnq picks the remote connection to use.
            var importDataModel = zalletroDatabase.GetQueryDataTable("SELECT * FROM QUESTION_VALUES WHERE SUBJECT_ID = " + subjectId, Constants.ConnectionNameEnq);
            InsertItems(importDataModel);
        }

        public static void InsertItems(ImportDataModel importDataModel)
        {
            using (var conn = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // Keys are read once, through GetItems' own connection, before the transaction
                // starts. Keys queued in the loop are not added to this set, so two import rows
                // with the same new KEY are both queued.
                var currentKeys = GetItems().Select(q => q.KEY);
                conn.BeginTransaction();

                var questionValuesList = new List<QUESTION_VALUES>();

                foreach (var importDataRowModel in importDataModel.ImportDataRowModels)
                {
                    // Every row must contain a KEY column; First throws when a named column is
                    // absent, and the same holds for each column read below.
                    var key = Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "KEY").Value);
                    
                    if (!currentKeys.Any(k => k == key))
                    {
                        var questionValue = new QUESTION_VALUES
                        {
                            SUBJECT_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "SUBJECT_ID").Value),
                            SURVEY_PACKAGE_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "SURVEY_PACKAGE_ID").Value),
                            SURVEY_PACKAGE_EVENT_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "SURVEY_PACKAGE_EVENT_ID").Value),
                            SURVEY_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "SURVEY_ID").Value),
                            SURVEY_SEQ = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "SURVEY_SEQ").Value),
                            BLOCK_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "BLOCK_ID").Value),
                            BLOCK_SEQ = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "BLOCK_SEQ").Value),
                            GROUP_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "GROUP_ID").Value),
                            GROUP_SEQ = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "GROUP_SEQ").Value),
                            QUESTION_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "QUESTION_ID").Value),
                            QUESTION_SEQ = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "QUESTION_SEQ").Value),
                            QUESTION_VALUE = Convert.ToString(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "QUESTION_VALUE").Value),
                            INSERT_DATETIME = Convert.ToDateTime(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "INSERT_DATETIME").Value),
                            UPDATE_DATETIME = Convert.ToDateTime(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "UPDATE_DATETIME").Value),
                            USER_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "USER_ID").Value),
                            KEY = key
                        };
                        questionValuesList.Add(questionValue);
                    }
                }
                // The whole batch goes through one InsertAll call, and Commit ends the transaction
                // opened above.
                conn.InsertAll(questionValuesList, true);
                conn.Commit();
            }
        }

        public static void Insert(QUESTION_VALUES questionValue)
        {
            using (var conn = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                conn.Insert(questionValue);
            }
        }

        /// <summary>
        /// Runs whatever SQL text the caller passes. Nothing here limits it to deletes or to this
        /// table.
        /// </summary>
        public static void Delete(string query)
        {
            using (var conn = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                conn.Execute(query);
            }
        }

        public static bool TableExists()
        {
            using (var conn = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // GetTableInfo returns the table's columns, so an empty result means the table
                // does not exist.
                return conn.GetTableInfo("QUESTION_VALUES").Any();
            }
        }
    }
}
