/*
 * Keeps a local SQLite copy of the server's APP_GEN_SP_EVENT_ACTIONS rows for one study and lets
 * callers read them per survey package. Synchronize wipes the study's local rows and re-imports
 * every server row whose package id belongs to one of the study's SURVEY_PACKAGE_LDOT rows, so
 * SURVEY_PACKAGE_LDOT must already be synchronized for that study. GetItems goes through the same
 * SURVEY_PACKAGE_LDOT table to turn a survey package id into the stored package key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SurveyEngine.QuestionEngineServiceReference;
using Xamarin.Forms;

namespace SurveyEngine.Database.Model
{
    public class LDOT_EVENT_ACTIONS
    {
        public int ID { get; set; }
        /// <summary>
        /// Filled from the studyId argument during import, not from a server column, so rows can be
        /// deleted and queried per study.
        /// </summary>
        public int STUDY_ID { get; set; }
        public int GEN_APP_SURVEY_PACKAGE_ID { get; set; }
        public int TODO_EAID { get; set; }
        public int COMPLETED_EAID { get; set; }
        public int NOT_COMPLETED_EAID { get; set; }

        public static void CreateTable()
        {
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
                connection.CreateTable<LDOT_EVENT_ACTIONS>();
        }

        public static List<LDOT_EVENT_ACTIONS> GetItems(int studyId, int surveyPackageId)
        {
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // GEN_APP_SURVEY_PACKAGE_ID holds the SURVEY_PACKAGE_LDOT row ID, not the survey
                // package id, so that ID is looked up first; a matching SURVEY_PACKAGE_LDOT row
                // must exist.
                var genAppSurveyPackageId = SURVEY_PACKAGE_LDOT.GetItem(studyId, surveyPackageId).ID;

                // Returns an empty list when nothing matches; rows come back in ascending
                // COMPLETED_EAID order.
                var result = connection.Table<LDOT_EVENT_ACTIONS>()
                        .Where(s => s.STUDY_ID == studyId
                        && s.GEN_APP_SURVEY_PACKAGE_ID == genAppSurveyPackageId)
                        .OrderBy(ea => ea.COMPLETED_EAID)
                        .ToList();

                return result;
            }
        }

        public static void Synchronize(IZalletroDatabase zalletroDatabase, int studyId)
        {
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // Deleting first makes a rerun replace the study's rows instead of adding
                // duplicates; rows of other studies are kept.
                connection.Execute($"Delete from LDOT_EVENT_ACTIONS WHERE STUDY_ID == {studyId}");

                var surveyPackageLdots = SURVEY_PACKAGE_LDOT.GetItems(studyId);
                // With no packages the study's rows stay deleted, and no empty IN list is ever
                // built.
                if (!surveyPackageLdots.Any()) return;
                // Builds the SQL IN list, e.g. IDs 3, 7, 12 give "(3,7,12," and then, after the
                // trailing comma is removed, "(3,7,12)".
                var inStatementData = new System.Text.StringBuilder("(");

                foreach (var surveyPackageLdot in surveyPackageLdots)
                {
                    inStatementData.Append(surveyPackageLdot.ID + ",");
                }

                inStatementData.Remove(inStatementData.Length - 1, 1);
                inStatementData.Append(")");

                var importData = zalletroDatabase.GetQueryDataTable("SELECT * FROM APP_GEN_SP_EVENT_ACTIONS WHERE GEN_APP_SURVEY_PACKAGE_ID IN " + inStatementData, Constants.ConnectionNameLdot).ImportDataRowModels;

                foreach (var row in importData)
                {
                    // Each column is found by name with First, so a row lacking one of these
                    // columns throws, and its value goes through Convert.ToInt32; ID is taken from
                    // the server, not generated locally.
                    var item = new LDOT_EVENT_ACTIONS
                    {
                        ID = Convert.ToInt32(row.ImportDataItemModels.First(i=> i.ColumnName == "ID").Value),
                        GEN_APP_SURVEY_PACKAGE_ID = Convert.ToInt32(row.ImportDataItemModels.First(i => i.ColumnName == "GEN_APP_SURVEY_PACKAGE_ID").Value),
                        TODO_EAID = Convert.ToInt32(row.ImportDataItemModels.First(i=> i.ColumnName == "TODO_EAID").Value),
                        COMPLETED_EAID = Convert.ToInt32(row.ImportDataItemModels.First(i => i.ColumnName == "COMPLETED_EAID").Value),
                        NOT_COMPLETED_EAID = Convert.ToInt32(row.ImportDataItemModels.First(i => i.ColumnName == "NOT_COMPLETED_EAID").Value),
                        STUDY_ID = studyId
                    };

                    connection.Insert(item);
                }
            }
        }
    }
}
