/*
 * Holds fixed pairs of event action ids for a measurement, grouped as beep, morning and start-date
 * ids. The beep and morning groups are exposed as lists whose single entry is the period 1 table.
 */
using System.Collections.Generic;

namespace SurveyEngine.Other
{
    public static class EventActionsMeasureDortebex
    {
        #region Screening Event Action id's

        /// <summary>
        /// A repeated key in any of these initializers throws when the class is first used, which
        /// makes every member unusable. The Station 1 and 2 pairs are identical to
        /// EventActionsPersuade.TreatmentEventActionIds.
        /// </summary>
        private static readonly Dictionary<int, int> _beepEventActionIdsPeriod1 = new Dictionary<int, int>
        {
            //[1]Station 1 Form Generation Start, [1]Station 1 Form Generation End
            {328, 329},
            {331, 332},
            {334, 335},
            {337, 338},
            {340, 341},
            {343, 344},
            {346, 347},
            {349, 350},
            {352, 353},
            {355, 356},
            {358, 359},
            {361, 362},
            {364, 365},
            {367, 368},
            {370, 371},
            {373, 374},
            //[2]Station 2 Form Generation Start, [2]Station 2 Form Generation End
            {379, 380},
            {382, 383},
            {385, 386},
            {388, 389},
            {391, 392},
            {394, 395},
            {397, 398},
            {400, 401},
            {403, 404},
            {406, 407},
            {409, 410},
            {412, 413},
            {415, 416},
            {418, 419},
            {421, 422},
            {424, 425},
            {427, 428},
            {430, 431},
            {433, 434},
            {436, 437},
            {439, 440},
            {442, 443},
            {445, 446},
            {448, 449},
            {451, 452},
            {454, 455},
            {457, 458},
            {460, 461},
            {463, 464},
            {466, 467},
            {469, 470},
            {472, 473},
            {475, 476},
            {478, 479},
            {481, 482},
            {484, 485},
            {487, 488},
            {490, 491},
            {493, 494},
            {496, 497},
            //[14]Telephone Interview Start, [14]Telephone Interview End
            {921, 922},
            {924, 925},
            {927, 928},
            {930, 931},
            {933, 934},
            {936, 937},
            {939, 940},
            {942, 943},
            {945, 946},
            {948, 949},
            {951, 952},
            {954, 955},
            {957, 958},
            {960, 961},
        };
        private static Dictionary<int, int> _morningEventActionIdsPeriod1 = new Dictionary<int, int>
        {
            {984, 985}, {987, 988}, {990, 991}, {993, 994}, {996, 997}, {999, 1000}, {1002, 1003}
        };

        #endregion

        /// <summary>
        /// Public and mutable, so a change made by any caller is seen by all others.
        /// </summary>
        public static List<int> StartDateEventActionIds = new List<int>
        {969/*[2]Start Date*/};

        /// <summary>
        /// These lists must stay below the private tables. Static fields initialise in textual
        /// order, so moving the lists above the tables would store null entries. Each list holds
        /// the dictionary objects themselves, not copies, so edits made through a list change the
        /// tables.
        /// </summary>
        public static List<Dictionary<int, int>> EventActionIdsBeep = new List<Dictionary<int, int>>
        {
            _beepEventActionIdsPeriod1
        };
        /// <summary>
        /// The same ordering rule as EventActionIdsBeep applies here.
        /// </summary>
        public static List<Dictionary<int, int>> EventActionIdsMorning = new List<Dictionary<int, int>>
        {
            _morningEventActionIdsPeriod1
        };
    }
}
