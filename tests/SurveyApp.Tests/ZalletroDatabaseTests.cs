/*
 * Calls ZalletroDatabase methods against the QuestionEngine service that QuestionEngineFixture
 * hosts for the whole collection. The service is reached at the address in
 * QUESTION_ENGINE_ADDRESS. Tests that point this variable at a free port, where nothing listens,
 * restore the fixture's address in finally, so that later tests reach the service again. Each test
 * uses its own subject ids or action ids.
 */
extern alias QuestionEngineStandIn;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Data.Sqlite;
using QuestionEngineStandIn::QuestionEngineService;
using SurveyEngine;
using SurveyEngine.Database;
using Xunit;

namespace SurveyApp.Tests
{
    /// <summary>
    /// The engine's ZalletroDatabase against the QuestionEngine stand-in.
    /// </summary>
    [Collection(QuestionEngineCollection.Name)]
    public class ZalletroDatabaseTests
    {
        private readonly QuestionEngineFixture _fixture;

        /// <summary>
        /// xUnit passes in the collection's shared fixture, which gives the service address and
        /// data folder.
        /// </summary>
        public ZalletroDatabaseTests(QuestionEngineFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void ATableAndAQueryComeBackWithTheirRowsAndTableName()
        {
            var languages = new ZalletroDatabase().GetDataTable("LANGUAGE");

            Assert.Equal("LANGUAGE", languages.TableName);
            // Rows come back as lists of column-value items, which Value reads by column name.
            Assert.Contains(languages.ImportDataRowModels, r => Equals(Value(r, "ID"), 1) && Equals(Value(r, "CODE"), "nl"));

            var answer = new Dictionary<string, object>
            {
                { "SUBJECT_ID", 2 }, { "SURVEY_ID", 7 }, { "QUESTION_ID", 70 }, { "QUESTION_VALUE", "ja" },
                { "INSERT_DATETIME", new DateTime(2024, 5, 6, 7, 8, 9) }, { "KEY", "2-7-70" }
            };
            // ExecuteInsert takes the column-value pairs and returns 1 for the one row inserted.
            Assert.Equal(1, new ZalletroDatabase().ExecuteInsert("QUESTION_VALUES", answer));

            var answers = new ZalletroDatabase().GetQueryDataTable("SELECT * FROM QUESTION_VALUES WHERE SUBJECT_ID = 2", Constants.ConnectionNameEnq);

            // A query's result carries the name of the table it reads.
            Assert.Equal("QUESTION_VALUES", answers.TableName);
            var row = Assert.Single(answers.ImportDataRowModels);
            Assert.Equal("ja", Value(row, "QUESTION_VALUE"));
            // The datetime value comes back equal to the one inserted, and a column that was never
            // supplied comes back null.
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), Value(row, "INSERT_DATETIME"));
            Assert.Null(Value(row, "UPDATE_DATETIME"));
        }

        [Fact]
        public void AnEventActionSetForASubjectIsFoundByTheRegistryQueryAndByItsStartDate()
        {
            // The two timestamps bracket the moment SetEventAction records as the start date.
            var before = DateTime.Now;
            new ZalletroDatabase().SetEventAction(2, 501);
            var after = DateTime.Now;

            var eventActionIds = new Dictionary<int, int> { { 501, 502 } };
            var query = $"select STUDY_EVENT_ACTION_ID from SUBJECT_EVENT_ACTION_REGISTRY where SUBJECT_ID = 2 AND STUDY_EVENT_ACTION_ID IN ({Synchronization.CreateInStatement(eventActionIds)})";
            Assert.True(new ZalletroDatabase().RetrieveKeys(query, Constants.ConnectionNameLdot, out var keys));
            Assert.Equal(new[] { "501" }, keys);

            Assert.True(new ZalletroDatabase().RetrieveStartDate(2, 501, out var startDate));
            Assert.InRange(startDate, before, after);
            // An action never set for the subject still returns true, with DateTime.MinValue as
            // its date.
            Assert.True(new ZalletroDatabase().RetrieveStartDate(2, 502, out var never));
            Assert.Equal(DateTime.MinValue, never);
        }

        [Fact]
        public void IsIncludedTellsConfirmedRejectedAndUndecidedSubjectsApart()
        {
            new ZalletroDatabase().SetEventAction(11, 601);
            new ZalletroDatabase().SetEventAction(12, 602);

            // The result is 1 for a subject holding the first action, 0 for one holding the
            // second, and -1 for one holding neither.
            Assert.Equal(1, new ZalletroDatabase().IsIncluded("11", 601, 602));
            Assert.Equal(0, new ZalletroDatabase().IsIncluded("12", 601, 602));
            Assert.Equal(-1, new ZalletroDatabase().IsIncluded("13", 601, 602));
        }

        [Fact]
        public void CheckConnectionIsTrueWithTheServiceUpAndFalseWhereNothingListens()
        {
            Assert.True(new ZalletroDatabase().CheckConnection());

            Environment.SetEnvironmentVariable("QUESTION_ENGINE_ADDRESS",
                "http://127.0.0.1:" + QuestionEngineFixture.FreePort() + QuestionEngineHost.ServicePath);
            try
            {
                Assert.False(new ZalletroDatabase().CheckConnection());
            }
            finally
            {
                Environment.SetEnvironmentVariable("QUESTION_ENGINE_ADDRESS", _fixture.Address);
            }
        }

        /// <summary>
        /// A call that gets no reply in time, or fails, returns no result; and the late reply of a
        /// call answers no later call on the same instance (the service's database is busy a while).
        /// </summary>
        [Fact]
        public void ACallWithoutAReplyReturnsNoResultAndALateReplyAnswersNoLaterCall()
        {
            // A first call makes the service create its LDOT database, which the test then holds busy.
            new ZalletroDatabase().GetSubjectID("-", 1);
            // One instance is reused, to show that a late reply does not answer its later calls.
            var database = new ZalletroDatabase();
            var query = "select STUDY_EVENT_ACTION_ID from SUBJECT_EVENT_ACTION_REGISTRY where SUBJECT_ID = 2 AND STUDY_EVENT_ACTION_ID = 1000";
            // With Pooling=False, disposing the connection really closes it and releases the lock.
            // Mode=ReadWrite needs the LDOT file that the first call created.
            using (var busy = new SqliteConnection("Data Source=" + Path.Combine(_fixture.DataFolder, Constants.ConnectionNameLdot + ".db") + ";Mode=ReadWrite;Pooling=False"))
            using (var command = busy.CreateCommand())
            {
                busy.Open();
                // The exclusive transaction keeps the service's LDOT database busy, so the call
                // gets no reply in time and returns false.
                command.CommandText = "BEGIN EXCLUSIVE";
                command.ExecuteNonQuery();
                Assert.False(database.RetrieveStartDate(2, 1000, out _));
            }
            // Waits so that the late reply arrives before the next call on the same instance.
            Thread.Sleep(2000);

            // The fresh call returns its own key 1000, not the late reply.
            Assert.True(database.RetrieveKeys(query, Constants.ConnectionNameLdot, out var keys));
            Assert.Equal(new[] { "1000" }, keys);

            Environment.SetEnvironmentVariable("QUESTION_ENGINE_ADDRESS",
                "http://127.0.0.1:" + QuestionEngineFixture.FreePort() + QuestionEngineHost.ServicePath);
            try
            {
                // With no service listening, the call returns false and sets keys to null.
                Assert.False(database.RetrieveKeys(query, Constants.ConnectionNameLdot, out keys));
                Assert.Null(keys);
            }
            finally
            {
                Environment.SetEnvironmentVariable("QUESTION_ENGINE_ADDRESS", _fixture.Address);
            }
        }

        private static object Value(SurveyEngine.QuestionEngineServiceReference.ImportDataRowModel row, string columnName)
        {
            // First throws when the row has no item with that column name.
            return row.ImportDataItemModels.First(i => i.ColumnName == columnName).Value;
        }
    }
}
