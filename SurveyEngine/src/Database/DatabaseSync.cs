/*
 * Serves six sets of survey data through one shared instance, caching each in memory after first
 * use. Each accessor tries its in-memory copy first, then the local table through GetItems. Only
 * when both are empty does it call Synchronize against a new ZalletroDatabase and read the local
 * table again. Most syncs use the StudyId stored in settings, which reads as 0 when none is
 * stored. The accessors don't depend on each other, so callers may use them in any order.
 */
using Plugin.Settings;
using SurveyEngine.Database.Model;
using System.Collections.Generic;
using System.Linq;

namespace SurveyEngine.Database
{
    public class DatabaseSync
    {
        private static DatabaseSync _instance;

        /// <summary>
        /// Each field is null until its accessor first runs; an empty set is treated the same as
        /// null, so it is loaded again on the next call.
        /// </summary>
        private IEnumerable<ITEM_ITEM> _itemItems;
        private IEnumerable<META_SCALE> _scales;
        private IEnumerable<SURVEY_PACKAGE_ITEM> _surveyPackageItems;
        private IEnumerable<META_ITEM> _metaItems;
        private IEnumerable<TRANSLATION> _translations;
        private IEnumerable<SURVEY_QUESTION_ROUTING> _surveyQuestionRoutings;

        private DatabaseSync()
        {
        }

        public static DatabaseSync GetInstance()
        {
            return _instance ?? (_instance = new DatabaseSync());
        }

        /// <summary>
        /// Example: with no cached or local routings, the first call syncs for StudyId, reads the
        /// table and caches the result, and later calls return the cached set without touching the
        /// database. If the sync brings nothing, the empty result is returned and every later call
        /// syncs again.
        /// </summary>
        public IEnumerable<SURVEY_QUESTION_ROUTING> SurveyQuestionRoutings()
        {
            if (_surveyQuestionRoutings != null && _surveyQuestionRoutings.Any())
                return _surveyQuestionRoutings;

            // A non-empty local table means the server is never contacted.
            _surveyQuestionRoutings = SURVEY_QUESTION_ROUTING.GetItems();

            if (_surveyQuestionRoutings != null && _surveyQuestionRoutings.Any())
                return _surveyQuestionRoutings;

            SURVEY_QUESTION_ROUTING.Synchronize(new ZalletroDatabase(),
                CrossSettings.Current.GetValueOrDefault("StudyId", 0));

            _surveyQuestionRoutings = SURVEY_QUESTION_ROUTING.GetItems();

            return _surveyQuestionRoutings;
        }

        public IEnumerable<TRANSLATION> Translations()
        {
            if (_translations != null && _translations.Any())
                return _translations;

            _translations = TRANSLATION.GetItems();

            if (_translations != null && _translations.Any())
                return _translations;

            // Unlike the other sets, translations are synchronised without a study id.
            TRANSLATION.Synchronize(new ZalletroDatabase());

            _translations = TRANSLATION.GetItems();
            return _translations;
        }

        public IEnumerable<ITEM_ITEM> ItemItems()
        {
            if (_itemItems != null && _itemItems.Any())
                return _itemItems;

            _itemItems = ITEM_ITEM.GetItems();

            if (_itemItems != null && _itemItems.Any())
                return _itemItems;

            ITEM_ITEM.Synchronize(new ZalletroDatabase(),
                CrossSettings.Current.GetValueOrDefault("StudyId", 0));

            _itemItems = ITEM_ITEM.GetItems();

            return _itemItems;
        }

        public IEnumerable<META_SCALE> Scales()
        {
            if (_scales != null && _scales.Any())
                return _scales;

            _scales = META_SCALE.GetItems();

            if (_scales != null && _scales.Any())
                return _scales;

            META_SCALE.Synchronize(new ZalletroDatabase(), CrossSettings.Current.GetValueOrDefault("StudyId", 0));

            _scales = META_SCALE.GetItems();
            return _scales;
        }

        public IEnumerable<SURVEY_PACKAGE_ITEM> SurveyPackageItems()
        {
            if (_surveyPackageItems != null && _surveyPackageItems.Any())
                return _surveyPackageItems;

            _surveyPackageItems = SURVEY_PACKAGE_ITEM.GetItems();

            if (_surveyPackageItems != null && _surveyPackageItems.Any())
                return _surveyPackageItems;

            SURVEY_PACKAGE_ITEM.Synchronize(new ZalletroDatabase(),
                CrossSettings.Current.GetValueOrDefault("StudyId", 0));

            _surveyPackageItems = SURVEY_PACKAGE_ITEM.GetItems();

            return _surveyPackageItems;
        }

        public IEnumerable<META_ITEM> MetaItems()
        {
            if (_metaItems != null && _metaItems.Any())
                return _metaItems;

            _metaItems = META_ITEM.GetItems();

            if (_metaItems != null && _metaItems.Any())
                return _metaItems;

            META_ITEM.Synchronize(new ZalletroDatabase(),
                CrossSettings.Current.GetValueOrDefault("StudyId", 0));

            _metaItems = META_ITEM.GetItems();

            return _metaItems;
        }
    }
}
