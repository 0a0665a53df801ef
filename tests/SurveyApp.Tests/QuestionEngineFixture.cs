extern alias QuestionEngineStandIn;

using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using QuestionEngineStandIn::QuestionEngineService;
using SurveyEngine;
using SurveyEngine.Database;
using Xunit;

namespace SurveyApp.Tests
{
    /// <summary>
    /// Starts the QuestionEngine stand-in in this process on a free loopback port, with a fresh data
    /// folder, and points the app's client at it (QUESTION_ENGINE_ADDRESS) for the Tender study.
    /// </summary>
    public sealed class QuestionEngineFixture : IDisposable
    {
        private readonly IDisposable _service;

        public QuestionEngineFixture()
        {
            TestHome.Use();
            Constants.CurrentProject = Project.Tender;

            DataFolder = Path.Combine(Path.GetTempPath(), "question-engine-tests-" + Guid.NewGuid().ToString("N"));
            var url = "http://127.0.0.1:" + FreePort();
            _service = QuestionEngineHost.Start(url, DataFolder);

            Address = url + QuestionEngineHost.ServicePath;
            Environment.SetEnvironmentVariable("QUESTION_ENGINE_ADDRESS", Address);

            // A first call, so that no test carries the start-up time (ExecuteScalarInt waits 2.5 s only).
            new ZalletroDatabase().GetDataTable("VERSION");
        }

        public string Address { get; }

        public string DataFolder { get; }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            _service.Dispose();
            Directory.Delete(DataFolder, true);
        }
    }

    /// <summary>
    /// Its tests run alone: they set QUESTION_ENGINE_ADDRESS, which the whole process reads.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class QuestionEngineCollection : ICollectionFixture<QuestionEngineFixture>
    {
        public const string Name = "QuestionEngine";
    }
}
