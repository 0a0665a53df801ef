using System;
using System.IO;

namespace SurveyApp.Tests
{
    /// <summary>
    /// Points the app's personal folder (settings, local database) at a folder of the test run.
    /// </summary>
    static class TestHome
    {
        static readonly string Folder = Path.Combine(Path.GetTempPath(), "surveyapp-tests-" + Environment.ProcessId);

        public static void Use()
        {
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("HOME", Folder);
        }
    }
}
