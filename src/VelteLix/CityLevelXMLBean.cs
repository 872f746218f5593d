/*
 * Holds one city level row parsed from strings by init. Every column is an int except gloryName, a
 * string, and reputeComebackDays, the one float.
 */
namespace VelteLix {
    using UnityEngine;

    public class CityLevelXMLBean {
        public int level;
        public string gloryName;
        public int nextLevelNeedExp;
        public int maxRepute;
        public float reputeComebackDays;
        public int reputePerHourComeback;
        public int outputMoneyPerDay;
        public int maxMoney;
        public int expPool;
        public int farmOutputHPBottle;

        /// <summary>
        /// The ten string arguments map by position onto the ten fields in declaration order.
        /// Adding a column means changing the parameter list, the assignments and every caller
        /// together.
        /// </summary>
        public void init(string level, string gloryName, string nextLevelNeedExp, string maxRepute, string reputeComebackDays, string reputePerHourComeback, string outputMoneyPerDay, string maxMoney, string expPool, string farmOutputHPBottle){
            this.level = StringUtil.chgInt(level);
            this.gloryName = StringUtil.chgString(gloryName);
            this.nextLevelNeedExp = StringUtil.chgInt(nextLevelNeedExp);
            this.maxRepute = StringUtil.chgInt(maxRepute);
            this.reputeComebackDays = StringUtil.chgFloat(reputeComebackDays);
            this.reputePerHourComeback = StringUtil.chgInt(reputePerHourComeback);
            this.outputMoneyPerDay = StringUtil.chgInt(outputMoneyPerDay);
            this.maxMoney = StringUtil.chgInt(maxMoney);
            this.expPool = StringUtil.chgInt(expPool);
            this.farmOutputHPBottle = StringUtil.chgInt(farmOutputHPBottle);
        }
    }
}
