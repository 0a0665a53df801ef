/*
 * Supplies fixed event action ids for the screening and treatment phases: single ids for start
 * dates and inclusion outcomes, and dictionaries of paired ids.
 */
using System.Collections.Generic;

namespace SurveyEngine.Other
{
    public class EventActionsPersuade
    {
        #region Screening Event Action id's

        public static int StartDateEventActionIdScreening
        {
            get { return 272; }
        }

        /// <summary>
        /// Builds a new dictionary on every read, so callers may change the result without
        /// affecting later reads, at the cost of one allocation per read.
        /// </summary>
        public static Dictionary<int, int> ScreeningEventActionIds
        {
            get
            {
                return new Dictionary<int, int>
                {
                    {220, 221}, {223, 224}, {281, 282},
                    {284, 285}, {287, 288}, {290, 291}, {293, 294}, {296, 297}, {299, 300}, {302, 303}, {305, 306},
                    {308, 309}, {311, 312}, {314, 315},
                };
            }
        }

        public static int PossibleInclusionEventActionId
        {
            get { return 572; }
        }
        public static int PossibleInclusionRejectedEventActionId
        {
            get { return 573; }
        }
        public static int InclusionConfirmedEventActionId
        {
            get { return 575; }
        }
        public static int InclusionRejectedEventActionId
        {
            get { return 576; }
        }

        #endregion
        #region Treatment Event Action id's

        /// <summary>
        /// The treatment counterpart of StartDateEventActionIdScreening.
        /// </summary>
        public static int StartDateEventActionIdTreatment
        {
            get { return 317; }
        }

        /// <summary>
        /// This is also a fresh dictionary on each read. Its pairs match the Station 1 and 2 pairs
        /// in the EventActionsMeasureDortebex beep table, so a change to one is not reflected in
        /// the other.
        /// </summary>
        public static Dictionary<int, int> TreatmentEventActionIds
        {
            get
            {
                // A duplicate key here throws on each read rather than once at startup.
                return new Dictionary<int, int>
                {
                    {328, 329}, {331, 332}, {334, 335}, {337, 338}, {340, 341}, {343, 344}, {346, 347},
                    {349, 350}, {352, 353}, {355, 356}, {358, 359}, {361, 362}, {364, 365}, {367, 368}, {370, 371},
                    {373, 374}, {379, 380}, {382, 383}, {385, 386}, {388, 389}, {391, 392}, {394, 395}, {397, 398},
                    {400, 401}, {403, 404}, {406, 407}, {409, 410}, {412, 413}, {415, 416}, {418, 419}, {421, 422},
                    {424, 425}, {427, 428}, {430, 431}, {433, 434}, {436, 437}, {439, 440}, {442, 443}, {445, 446},
                    {448, 449}, {451, 452}, {454, 455}, {457, 458}, {460, 461}, {463, 464}, {466, 467}, {469, 470},
                    {472, 473}, {475, 476}, {478, 479}, {481, 482}, {484, 485}, {487, 488}, {490, 491}, {493, 494},
                    {496, 497},
                };
            }
        }

        #endregion
    }
}
