/*
 * Holds one row with the ints KillCount, GoldCount and Gaingold and a Wordtips string, which init
 * parses from strings.
 */
namespace VelteLix {
    using UnityEngine;

    public class KillZombieXMLBean {
        public int KillCount;
        public int GoldCount;
        public string Wordtips;
        public int Gaingold;

        /// <summary>
        /// The parameters reuse the capitalized field names, so this. selects the field.
        /// </summary>
        public void init(string KillCount, string GoldCount, string Wordtips, string Gaingold) {
            this.KillCount = StringUtil.chgInt(KillCount);
            this.GoldCount = StringUtil.chgInt(GoldCount);
            this.Wordtips = StringUtil.chgString(Wordtips);
            this.Gaingold = StringUtil.chgInt(Gaingold);
        }
    }
}
