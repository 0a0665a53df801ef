/*
 * Holds project-wide constants: the local database folder, table names and a sync switch. It also
 * has two properties that map the study in CurrentProject to server connection names, one for the
 * Ldot connection and one for the Enq connection.
 */
namespace SurveyEngine
{
    /// <summary>
    ///     Class to hold globals for the entire project
    /// </summary>
    public class Constants
    {
        // Constants for a Data on the Device type scenario
        // DB name contatenated with table names
        public const string DatabaseFolder = "db";
        /// <summary>
        /// MetaItemTable and MetaQuestionsTable hold the same string, so both name one table.
        /// </summary>
        public const string MetaItemTable = "META_ITEM";
        public const string QuestionValuesTable = "QUESTION_VALUES";
        public const string VersionTable = "Version";

        /// <summary>
        /// Both connection-name properties read this on every call, so changing it switches the
        /// names they return at once.
        /// </summary>
        public static Project CurrentProject { get; set; }

        public static string ConnectionNameLdot
        {
            get
            {
                // Any Project value not listed in these cases, named or not, falls through to the
                // default name.
                switch (CurrentProject)
                {
                    case Project.Measure:
                        return "MEASURE_LDOT_PRO";
                    case Project.MeasureLinaclotide:
                        return "MEASURE_LINACLOTIDE_LDOT_PRO";
                    case Project.MeasureDortebex:
                        return "MEASURE_DORTEBEX_LDOT_PRO";
                    case Project.Tender:
                        return "TENDER_LDOT_PRO";
                    case Project.Fortitude:
                        return "ZALLETRO_LDOT_SANDBOX";
                    default:
                        return "PERSUADE_LDOT_PRO";
                }
            }
        }

        public static string ConnectionNameEnq
        {
            get
            {
                // This switch has the same cases as the one in ConnectionNameLdot, so a new study
                // needs a case in both to get its own names.
                switch (CurrentProject)
                {
                    case Project.Measure:
                        return "MEASURE_ENQ_PRO";
                    case Project.MeasureLinaclotide:
                        return "MEASURE_LINACLOTIDE_ENQ_PRO";
                    case Project.MeasureDortebex:
                        return "MEASURE_DORTEBEX_ENQ_PRO";
                    case Project.Tender:
                        return "TENDER_ENQ_PRO";
                    case Project.Fortitude:
                        return "FORTITUDE_ENQ_DEV";
                    default:
                        return "PERSUADE_ENQ_PRO";
                }
            }
        }

        public const string MetaQuestionsTable = "META_ITEM";
        public const string MetaScaleTable = "META_SCALE";

        public const bool SynchronizeToServer = true;
    }
}
