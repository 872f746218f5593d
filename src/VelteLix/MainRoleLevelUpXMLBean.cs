/*
 * Holds one main role level row parsed from eighteen string cells. It covers level and exp needs,
 * gold and diamond training rates, trough sizes, steal, hp, reward, shiBingCount, zhuangShiCount,
 * jingJiCount, goldMoneyMaxCount, militaryMoneyMaxCount, and a glory name with its color.
 */
namespace VelteLix {
    using UnityEngine;

    public class MainRoleLevelUpXMLBean {
        public int level;
        public int needExp;
        public int goldTrainExpPerMin;
        public int needGoldPerMin;
        public int diamondTrainExpPerMin;
        /// <summary>
        /// needDiamondPerMin is a float while needGoldPerMin is an int, so only the diamond cost
        /// per minute can hold a fraction.
        /// </summary>
        public float needDiamondPerMin;
        public int soldierTrough;
        public int skillTrough;
        public float steal;
        public int hp;
        public int reward;
        public int shiBingCount;
        public int zhuangShiCount;
        public int jingJiCount;
        public int goldMoneyMaxCount;
        public int militaryMoneyMaxCount;
        /// <summary>
        /// gloryName and nameColor also appear in ArmyLevelUpXMLBean and RoleLevelXMLBean.
        /// </summary>
        public string gloryName;
        public string nameColor;

        /// <summary>
        /// All eighteen parameters are strings in field order. Only needDiamondPerMin and steal go
        /// through chgFloat, the last two stay strings, and the rest go through chgInt.
        /// </summary>
        public void init(string level, string needExp, string goldTrainExpPerMin, string needGoldPerMin, string diamondTrainExpPerMin, string needDiamondPerMin, string soldierTrough, string skillTrough, string steal, string hp, string reward, string shiBingCount, string zhuangShiCount, string jingJiCount, string goldMoneyMaxCount, string militaryMoneyMaxCount, string gloryName, string nameColor) {
            this.level = StringUtil.chgInt(level);
            this.needExp = StringUtil.chgInt(needExp);
            this.goldTrainExpPerMin = StringUtil.chgInt(goldTrainExpPerMin);            
            this.needGoldPerMin = StringUtil.chgInt(needGoldPerMin);
            this.diamondTrainExpPerMin = StringUtil.chgInt(diamondTrainExpPerMin);
            this.needDiamondPerMin = StringUtil.chgFloat(needDiamondPerMin);
            this.soldierTrough = StringUtil.chgInt(soldierTrough);
            this.skillTrough = StringUtil.chgInt(skillTrough);
            this.steal = StringUtil.chgFloat(steal);
            this.hp = StringUtil.chgInt(hp);
            this.reward = StringUtil.chgInt(reward);
            this.shiBingCount = StringUtil.chgInt(shiBingCount);
            this.zhuangShiCount = StringUtil.chgInt(zhuangShiCount);
            this.jingJiCount = StringUtil.chgInt(jingJiCount);
            this.goldMoneyMaxCount = StringUtil.chgInt(goldMoneyMaxCount);
            this.militaryMoneyMaxCount = StringUtil.chgInt(militaryMoneyMaxCount);
            this.gloryName = StringUtil.chgString(gloryName);
            this.nameColor = StringUtil.chgString(nameColor);
        }
    }
}
