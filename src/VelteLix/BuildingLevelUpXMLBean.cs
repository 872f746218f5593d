/*
 * Holds one building level row. init turns its nine string cells into the ints level, exp,
 * maxMoneyCount and peopleCount, and the floats hpAdd, moneyAdd, priceAdd, repairTime and
 * levelUpTime.
 */
namespace VelteLix {
    using UnityEngine;

    public class BuildingLevelUpXMLBean {
        public int level;
        public float hpAdd;
        public float moneyAdd;
        public float priceAdd;
        public int exp;
        public int maxMoneyCount;
        public int peopleCount;
        public float repairTime;
        public float levelUpTime;

        /// <summary>
        /// Each parameter hides the field of the same name, so this. is what routes each converted
        /// value into the field rather than back into the string parameter.
        /// </summary>
        public void init(string level, string hpAdd, string moneyAdd, string priceAdd, string exp, string maxMoneyCount, string peopleCount, string repairTime, string levelUpTime) {
            this.level = StringUtil.chgInt(level);
            this.hpAdd = StringUtil.chgFloat(hpAdd);
            this.moneyAdd = StringUtil.chgFloat(moneyAdd);
            this.priceAdd = StringUtil.chgFloat(priceAdd);
            this.exp = StringUtil.chgInt(exp);
            this.maxMoneyCount = StringUtil.chgInt(maxMoneyCount);
            this.peopleCount = StringUtil.chgInt(peopleCount);
            this.repairTime = StringUtil.chgFloat(repairTime);
            this.levelUpTime = StringUtil.chgFloat(levelUpTime);
        }
    }
}
