/*
 * Static lookup values: one constant id and two maps of integer ids. In every pair, each value is
 * its key plus one.
 */
using System.Collections.Generic;

namespace SurveyEngine.Other
{
    /// <summary>
    /// Has only static members, so no instance is needed.
    /// </summary>
    public class EventActionsMeasure
    {
        /// <summary>
        /// Returns the same constant on every read.
        /// </summary>
        public static int StartDateEventActionIdScreening
        {
            get
            {
                return 969;
            }
        }

        /// <summary>
        /// Builds a new dictionary on every read, so callers can change the result without
        /// affecting others. Loops should read it once and keep it in a local variable.
        /// </summary>
        public static Dictionary<int, int> BeepEventActionIds
        {
            get
            {
                // Dictionary.Add throws on a repeated key, so a duplicate added below would make
                // every read fail.
                var dic = new Dictionary<int, int>();
                dic.Add(328, 329);
                dic.Add(331, 332);
                dic.Add(334, 335);
                dic.Add(337, 338);
                dic.Add(340, 341);
                dic.Add(343, 344);
                dic.Add(346, 347);
                dic.Add(349, 350);
                dic.Add(352, 353);
                dic.Add(355, 356);
                dic.Add(358, 359);
                dic.Add(361, 362);
                dic.Add(364, 365);
                dic.Add(367, 368);
                dic.Add(370, 371);
                dic.Add(373, 374);
                // Keys rise in steps of three; 376 has no entry, so a lookup for 376 finds
                // nothing.
                dic.Add(379, 380);
                dic.Add(382, 383);
                dic.Add(385, 386);
                dic.Add(388, 389);
                dic.Add(391, 392);
                dic.Add(394, 395);
                dic.Add(397, 398);
                dic.Add(400, 401);
                dic.Add(403, 404);
                dic.Add(406, 407);
                dic.Add(409, 410);
                dic.Add(412, 413);
                dic.Add(415, 416);
                dic.Add(418, 419);
                dic.Add(421, 422);
                dic.Add(424, 425);
                dic.Add(427, 428);
                dic.Add(430, 431);
                dic.Add(433, 434);
                dic.Add(436, 437);
                dic.Add(439, 440);
                dic.Add(442, 443);
                dic.Add(445, 446);
                dic.Add(448, 449);
                dic.Add(451, 452);
                dic.Add(454, 455);
                dic.Add(457, 458);
                dic.Add(460, 461);
                dic.Add(463, 464);
                dic.Add(466, 467);
                dic.Add(469, 470);
                dic.Add(472, 473);
                dic.Add(475, 476);
                dic.Add(478, 479);
                dic.Add(481, 482);
                dic.Add(484, 485);
                dic.Add(487, 488);
                dic.Add(490, 491);
                dic.Add(493, 494);
                dic.Add(496, 497);
                // A second range of keys starts here and runs from 921 to 960 in steps of three.
                dic.Add(921, 922);
                dic.Add(924, 925);
                dic.Add(927, 928);
                dic.Add(930, 931);
                dic.Add(933, 934);
                dic.Add(936, 937);
                dic.Add(939, 940);
                dic.Add(942, 943);
                dic.Add(945, 946);
                dic.Add(948, 949);
                dic.Add(951, 952);
                dic.Add(954, 955);
                dic.Add(957, 958);
                dic.Add(960, 961);

                // Holds 70 pairs.
                return dic;
            }
        }

        /// <summary>
        /// Same pattern as BeepEventActionIds, with seven pairs and keys from 984 to 1002; a new
        /// dictionary is also built on every read.
        /// </summary>
        public static Dictionary<int, int> MorningEventActionIds
        {
            get
            {
                var dic = new Dictionary<int, int>();
                dic.Add(984, 985);
                dic.Add(987, 988);
                dic.Add(990, 991);
                dic.Add(993, 994);
                dic.Add(996, 997);
                dic.Add(999, 1000);
                dic.Add(1002, 1003);

                return dic;
            }
        }
    }
}
