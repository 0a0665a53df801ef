/*
 * Holds localized texts keyed by item id, language id and a type name, and returns them for
 * display. Synchronize replaces every local TRANSLATION row with the full remote table through the
 * platform InsertBulk, while InsertItems maps an ImportDataModel into rows itself. The GetText
 * lookups search the collection returned by DatabaseSync.GetInstance().Translations() rather than
 * querying SQLite. The two-argument lookup takes its language from the LanguageId app setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plugin.Settings;
using SurveyEngine.Models.Questions;
using SQLite;
using SurveyEngine.QuestionEngineServiceReference;
using Xamarin.Forms;

namespace SurveyEngine.Database.Model
{
    public class TRANSLATION
    {
        // The standard type will not be sent in the data, as such it does not need a type 
        public enum TranslationType
        {
            /// <summary>
            /// GetText matches rows on the lowercased member name, so Question looks for TYPE
            /// "question"; DISCLAIMER and Disclaimer both become "disclaimer" and find the same
            /// rows.
            /// </summary>
            Question,
            Scale,
            Static,
            FORM,
            SURVEY,
            UI,
            AGENDA_34_42,
            NonQuestionnaireItems,
            Label,
            HarvestSurvey,
            BUTTON,
            MAINFORM,
            WEBURL,
            DISCLAIMER,
            Disclaimer,
            PARTNER1,
            PARTNER2,
            QuestionIntroduction,
            AnswerText
        }

        // Ids of the texts of type Label that the login view shows
        public enum TranslationTexts
        {
            Username = 1,
            Password = 2,
            Login = 3,
            LoginMessageNoCredentialsOrWrongCredentials = 4
        }

        // Ids of the LANGUAGE table
        public enum Language
        {
            P_NETHERLANDS = 1
        }

        public Int32 ITEM_ID { get; set; }
        public Int32 LANGUAGE_ID { get; set; }

        public string TEXT { get; set; }

        /// <summary>
        /// Lookups compare this with a lowercased enum name using ordinal equality, so a stored
        /// value such as "Question" is never matched.
        /// </summary>
        public string TYPE { get; set; }
        /// <summary>
        /// InsertItems does not set this, so rows it builds keep 0.
        /// </summary>
        public Int32 STUDY_ID { get; set; }

        public static void CreateTable()
        {
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                connection.CreateTable<TRANSLATION>();
            }
        }

        public static IEnumerable<TRANSLATION> GetItems()
        {
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // ToList materializes the rows before the connection is disposed.
                return connection.Table<TRANSLATION>().Select(i => i).ToList();
            }
        }

        public static string GetText(int questionId)
        {
            // Defaults to the UI type, e.g. GetText(5) finds item 5 with TYPE "ui" in the current
            // language.
            return GetText(questionId, TranslationType.UI);
        }

        public static string GetText(int questionId, TranslationType translationType)
        {
            // LanguageId falls back to 0 when the setting is absent; when nothing matches, an
            // empty string is returned instead of throwing.
            var entry = DatabaseSync.GetInstance().Translations().FirstOrDefault(t => t.ITEM_ID == questionId && t.LANGUAGE_ID == CrossSettings.Current.GetValueOrDefault("LanguageId", 0) && t.TYPE == translationType.ToString().ToLower());

            return entry == null ? string.Empty : entry.TEXT;
        }

        public static string GetText(int questionId, Int32 languageId, TranslationType translationType)
        {
            // Unlike the overload above, First throws InvalidOperationException when no
            // translation matches.
            return DatabaseSync.GetInstance().Translations().First(t => t.ITEM_ID == questionId && t.LANGUAGE_ID == languageId && t.TYPE == translationType.ToString().ToLower()).TEXT;
        }

        public static void Synchronize(IZalletroDatabase zalletroDatabase)
        {
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                // The whole remote table, found by the class name TRANSLATION, replaces all local
                // rows; no study filter is applied.
                connection.DeleteAll<TRANSLATION>();

                string tableName = typeof (TRANSLATION).Name;

                var importDataModel = zalletroDatabase.GetDataTable(tableName);
                DependencyService.Get<ISQLiteDatabase>().InsertBulk(importDataModel);
            }
        }

        public static void InsertItems(ImportDataModel importDataModel)
        {
            using (var connection = DependencyService.Get<ISQLiteDatabase>().GetConnection())
            {
                connection.BeginTransaction();
                var tableEntriesQuestions = new List<TRANSLATION>();
                foreach (var importDataRowModel in importDataModel.ImportDataRowModels)
                {
                    object text = importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "TEXT").Value;

                    var entry = new TRANSLATION
                    {
                        ITEM_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "ITEM_ID").Value),
                        LANGUAGE_ID = Convert.ToInt32(importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "LANGUAGE_ID").Value),
                        TEXT = text == null ? string.Empty : text.ToString(),
                        TYPE = importDataRowModel.ImportDataItemModels.First(id => id.ColumnName == "TYPE").Value.ToString()
                    };

                    tableEntriesQuestions.Add(entry);
                }
                connection.InsertAll(tableEntriesQuestions);
                connection.Commit();
            }
        }
    }
}
