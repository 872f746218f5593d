/*
 * Holds one gun part level row. The strings are ID, gunID, gunName, gunPartName and propetyName;
 * gunCharacter is a float; the ints cover part type, part level, exp, expNext, propety,
 * propetyNext and money.
 */
namespace VelteLix {
    using UnityEngine;

    public class GunLevelUpXMLBean {
        public string ID;
        public string gunID;
        public string gunName;
        public float gunCharacter;
        public int gunPartType;
        public string gunPartName;
        public int gunPartLevel;
        public int exp;
        /// <summary>
        /// exp and expNext, like propety and propetyNext, are read as independent columns; nothing
        /// in this class derives one from the other.
        /// </summary>
        public int expNext;
        public string propetyName;
        public int propety;
        public int propetyNext;
        public int money;

        /// <summary>
        /// Takes thirteen string arguments in field order. GunPartsBean carries gunPartName,
        /// gunPartType and gunPartLevel under the same names for serialization.
        /// </summary>
        public void init(string ID, string gunID, string gunName, string gunCharacter, string gunPartType, string gunPartName, string gunPartLevel, string exp, string expNext, string propetyName, string propety, string propetyNext, string money) {
            this.ID = StringUtil.chgString(ID);
            this.gunID = StringUtil.chgString(gunID);
            this.gunName = StringUtil.chgString(gunName);
            this.gunCharacter = StringUtil.chgFloat(gunCharacter);
            this.gunPartType = StringUtil.chgInt(gunPartType);
            this.gunPartName = StringUtil.chgString(gunPartName);
            this.gunPartLevel = StringUtil.chgInt(gunPartLevel);
            this.exp = StringUtil.chgInt(exp);
            this.expNext = StringUtil.chgInt(expNext);
            this.propetyName = StringUtil.chgString(propetyName);
            this.propety = StringUtil.chgInt(propety);
            this.propetyNext = StringUtil.chgInt(propetyNext);
            this.money = StringUtil.chgInt(money);
        }
    }
}
