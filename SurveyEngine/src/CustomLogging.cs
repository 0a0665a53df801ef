/*
 * Writes a log entry for a subject to the local database, but only while the static _log flag is
 * set.
 */
using System;
using SurveyEngine.Database;

namespace SurveyEngine
{
    public static class CustomLogging
    {
        private static bool _log;

        public static void Log(int subjectId, string logging)
        {
            // Any exception from the insert is swallowed, so logging never throws to the caller.
            try
            {
                if (_log)
                {
                    new ZalletroDatabase().InsertLogging(subjectId.ToString(), logging, true);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
