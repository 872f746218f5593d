/*
 * Holds one upgrade row keyed by the strings ID and defID. It has name, element and part strings,
 * an icon, the float defCharacter, and int columns for openClass, defType, defLevel, exp, expNext,
 * propety, propetyNext, money and isNope. init fills all seventeen from strings.
 */
namespace VelteLix {
    using UnityEngine;

    public class DefLevelUpXMLBean {
        public string ID;
        public string defID;
        public string defName;
        public int openClass;
        public string eleType;
        public float defCharacter;
        public int defType;
        public string defPartName;
        public int defLevel;
        public int exp;
        public int expNext;
        public string propetyName;
        public int propety;
        public int propetyNext;
        public int money;
        /// <summary>
        /// isNope comes through chgInt and is kept as a number rather than a true/false value.
        /// </summary>
        public int isNope;
        public string icon;

        /// <summary>
        /// With seventeen parameters all typed string, a misplaced column is accepted without
        /// error. GunLevelUpXMLBean shares this layout except for openClass, eleType, isNope and
        /// icon.
        /// </summary>
        public void init(string ID, string defID, string defName, string openClass, string eleType, string defCharacter, string defType, string defPartName, string defLevel, string exp, string expNext, string propetyName, string propety, string propetyNext, string money, string isNope, string icon) {
            this.ID = StringUtil.chgString(ID);
            this.defID = StringUtil.chgString(defID);
            this.defName = StringUtil.chgString(defName);
            this.openClass = StringUtil.chgInt(openClass);
            this.eleType = StringUtil.chgString(eleType);
            this.defCharacter = StringUtil.chgFloat(defCharacter);
            this.defType = StringUtil.chgInt(defType);
            this.defPartName = StringUtil.chgString(defPartName);
            this.defLevel = StringUtil.chgInt(defLevel);
            this.exp = StringUtil.chgInt(exp);
            this.expNext = StringUtil.chgInt(expNext);
            this.propetyName = StringUtil.chgString(propetyName);
            this.propety = StringUtil.chgInt(propety);
            this.propetyNext = StringUtil.chgInt(propetyNext);
            this.money = StringUtil.chgInt(money);
            this.isNope = StringUtil.chgInt(isNope);
            this.icon = StringUtil.chgString(icon);
        }
    }
}
