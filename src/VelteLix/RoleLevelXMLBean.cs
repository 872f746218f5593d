/*
 * Holds one role level row parsed from fifteen string cells. It covers exp thresholds, counts,
 * reward, free and money training values, a texture color, nextLevelIntensity, and a glory name
 * with its color.
 */
namespace VelteLix {
    using UnityEngine;

    public class RoleLevelXMLBean {
        public int level;
        public int nextLevelNeedExp;
        public int equalsDeadOgreCount;
        public int levelUpPoint;
        public int deadExp;
        public int reward;
        public int freeTrainDays;
        public int freeTrainNeedMoney;
        /// <summary>
        /// moneyTrainDays and moneyTrainNeedGold are floats while freeTrainDays and
        /// freeTrainNeedMoney are ints, so only the moneyTrain columns can hold fractions.
        /// </summary>
        public float moneyTrainDays;
        public float moneyTrainNeedGold;
        /// <summary>
        /// moneyTrainNeedRMB is the only bool, read with chgBool.
        /// </summary>
        public bool moneyTrainNeedRMB;
        public string textureColor;
        public float nextLevelIntensity;
        public string gloryName;
        public string nameColor;

        /// <summary>
        /// The arguments follow field order: eight ints, three floats, one bool and three strings.
        /// A misplaced argument is not caught, because every parameter is a string.
        /// </summary>
        public void init(string level, string nextLevelNeedExp, string equalsDeadOgreCount, string levelUpPoint, string deadExp, string reward, string freeTrainDays, string freeTrainNeedMoney, string moneyTrainDays, string moneyTrainNeedGold, string moneyTrainNeedRMB, string textureColor, string nextLevelIntensity, string gloryName, string nameColor) {
            this.level = StringUtil.chgInt(level);
            this.nextLevelNeedExp = StringUtil.chgInt(nextLevelNeedExp);
            this.equalsDeadOgreCount = StringUtil.chgInt(equalsDeadOgreCount);
            this.levelUpPoint = StringUtil.chgInt(levelUpPoint);
            this.deadExp = StringUtil.chgInt(deadExp);
            this.reward = StringUtil.chgInt(reward);
            this.freeTrainDays = StringUtil.chgInt(freeTrainDays);
            this.freeTrainNeedMoney = StringUtil.chgInt(freeTrainNeedMoney);
            this.moneyTrainDays = StringUtil.chgFloat(moneyTrainDays);
            this.moneyTrainNeedGold = StringUtil.chgFloat(moneyTrainNeedGold);
            this.moneyTrainNeedRMB = StringUtil.chgBool(moneyTrainNeedRMB);
            this.textureColor = StringUtil.chgString(textureColor);
            this.nextLevelIntensity = StringUtil.chgFloat(nextLevelIntensity);
            this.gloryName = StringUtil.chgString(gloryName);
            this.nameColor = StringUtil.chgString(nameColor);
        }
    }
}
