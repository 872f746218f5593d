/*
 * Holds one level row of a table read as strings. init converts each cell with the StringUtil call
 * that matches the field's type, so seven columns become ints, five become floats and two stay
 * strings.
 */
namespace VelteLix {
    using UnityEngine;

    public class ArmyLevelUpXMLBean {
        public int level;
        public int deadExp;
        public int buyExp;
        public int price;
        public int levelUpMoney;
        public int baseHP;
        public int waitTime;
        public float time;
        public float speed;
        public float hurt;
        public float range;
        public float hp;
        public string gloryName;
        public string nameColor;

        /// <summary>
        /// The arguments are positional and all strings, so a caller that passes columns in another
        /// order gets no error, only values in the wrong fields. hp, hurt, range, speed and time
        /// here share their names with the fields of PropBean.
        /// </summary>
        public void init(string level, string deadExp, string buyExp, string price, string levelUpMoney, string baseHP, string waitTime, string time, string speed, string hurt, string range, string hp, string gloryName, string nameColor) {
            this.level = StringUtil.chgInt(level);
            this.deadExp = StringUtil.chgInt(deadExp);
            this.buyExp = StringUtil.chgInt(buyExp);
            this.price = StringUtil.chgInt(price);
            this.levelUpMoney = StringUtil.chgInt(levelUpMoney);
            this.baseHP = StringUtil.chgInt(baseHP);
            this.waitTime = StringUtil.chgInt(waitTime);
            this.time = StringUtil.chgFloat(time);
            this.speed = StringUtil.chgFloat(speed);
            this.hurt = StringUtil.chgFloat(hurt);
            this.range = StringUtil.chgFloat(range);
            this.hp = StringUtil.chgFloat(hp);
            this.gloryName = StringUtil.chgString(gloryName);
            this.nameColor = StringUtil.chgString(nameColor);
        }
    }
}
