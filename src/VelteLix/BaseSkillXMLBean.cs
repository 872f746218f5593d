/*
 * Holds one skill definition row parsed from strings. It has identifying names, four targeting
 * flags, five per-stat groups for time, hurt, speed, range and hp, and a closing general
 * description.
 */
namespace VelteLix {
    using UnityEngine;

    public class BaseSkillXMLBean {
        public string skill;
        public string className;
        public bool isFriend;
        public bool isRangeHit;
        public bool canAttackTower;
        public bool magicHit;//是否只可以击中魔法怪物
        /// <summary>
        /// Each stat group from here on is a triple: a bool flag, a description string and a float
        /// percent. The five groups are declared, passed and assigned in the same order: time,
        /// hurt, speed, range, hp.
        /// </summary>
        public bool timeStone;
        public string timeDescribe;
        public float timePercent;
        public bool hurtStone;
        public string hurtDescribe;
        public float hurtPercent;
        public bool speedStone;
        public string speedDescribe;
        public float speedPercent;
        public bool rangeStone;
        public string rangeDescribe;
        public float rangePercent;
        public bool hpStone;
        public string hpDescribe;
        public float hpPercent;
        public string describe;

        /// <summary>
        /// The method takes 22 string arguments in field order. Swapping two of the same kind, such
        /// as two Percent values, goes unnoticed because every argument has type string.
        /// </summary>
        public void init(string skill, string className, string isFriend, string isRangeHit, string canAttackTower, string magicHit, string timeStone, string timeDescribe, string timePercent, string hurtStone, string hurtDescribe, string hurtPercent, string speedStone, string speedDescribe, string speedPercent, string rangeStone, string rangeDescribe, string rangePercent, string hpStone, string hpDescribe, string hpPercent, string describe) {
            this.skill = StringUtil.chgString(skill);
            this.className = StringUtil.chgString(className);
            // Flag columns go through chgBool, so StringUtil, not this class, decides which text
            // counts as true.
            this.isFriend = StringUtil.chgBool(isFriend);

            this.isRangeHit = StringUtil.chgBool(isRangeHit);
            this.canAttackTower = StringUtil.chgBool(canAttackTower);
            this.magicHit = StringUtil.chgBool(magicHit);

            this.timeStone = StringUtil.chgBool(timeStone);
            this.timeDescribe = StringUtil.chgString(timeDescribe);
            this.timePercent = StringUtil.chgFloat(timePercent);

            this.hurtStone = StringUtil.chgBool(hurtStone);
            this.hurtDescribe = StringUtil.chgString(hurtDescribe);
            this.hurtPercent = StringUtil.chgFloat(hurtPercent);

            this.speedStone = StringUtil.chgBool(speedStone);
            this.speedDescribe = StringUtil.chgString(speedDescribe);
            this.speedPercent = StringUtil.chgFloat(speedPercent);

            this.rangeStone = StringUtil.chgBool(rangeStone);
            this.rangeDescribe = StringUtil.chgString(rangeDescribe);
            this.rangePercent = StringUtil.chgFloat(rangePercent);

            this.hpStone = StringUtil.chgBool(hpStone);
            this.hpDescribe = StringUtil.chgString(hpDescribe);
            this.hpPercent = StringUtil.chgFloat(hpPercent);

            // describe is the last parameter and is separate from the five per-stat description
            // strings.
            this.describe = StringUtil.chgString(describe);
        }
    }
}
