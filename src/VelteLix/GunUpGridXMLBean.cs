/*
 * Holds one gun upgrade grid row read as strings. It has ID, gunID and gunName, a type and a start
 * value, four name-and-value pairs for attack, speed, accurate and volume, then an effect string,
 * money and isNope.
 */
namespace VelteLix {
    using UnityEngine;

    public class GunUpGridXMLBean {
        public string ID;
        public string gunID;
        public string gunName;
        public int gunUpGrideType;
        public int gunStart;
        public string gunUpGrideName;
        /// <summary>
        /// Each pair keeps a name string and an int amount. The four pairs are declared and passed
        /// in the same order: attack, speed, accurate, volume.
        /// </summary>
        public string attackName;
        public int attackPropety;
        public string speedName;
        public int speedPropety;
        public string accurateName;
        public int accuratePropety;
        public string volumeName;
        public int volumePropety;
        public string effect;
        public int money;
        public int isNope;

        /// <summary>
        /// The seventeen parameters follow field order. GunUpGridBean holds the same values except
        /// gunID and gunName, so copying between the two has to skip those fields.
        /// </summary>
        public void init(string ID, string gunID, string gunName, string gunUpGrideType, string gunStart, string gunUpGrideName, string attackName, string attackPropety, string speedName, string speedPropety, string accurateName, string accuratePropety, string volumeName, string volumePropety, string effect, string money, string isNope) {
            this.ID = StringUtil.chgString(ID);
            this.gunID = StringUtil.chgString(gunID);
            this.gunName = StringUtil.chgString(gunName);
            this.gunUpGrideType = StringUtil.chgInt(gunUpGrideType);
            this.gunStart = StringUtil.chgInt(gunStart);
            this.gunUpGrideName = StringUtil.chgString(gunUpGrideName);
            this.attackName = StringUtil.chgString(attackName);
            this.attackPropety = StringUtil.chgInt(attackPropety);
            this.speedName = StringUtil.chgString(speedName);
            this.speedPropety = StringUtil.chgInt(speedPropety);
            this.accurateName = StringUtil.chgString(accurateName);
            this.accuratePropety = StringUtil.chgInt(accuratePropety);
            this.volumeName = StringUtil.chgString(volumeName);
            this.volumePropety = StringUtil.chgInt(volumePropety);
            this.effect = StringUtil.chgString(effect);
            this.money = StringUtil.chgInt(money);
            this.isNope = StringUtil.chgInt(isNope);
        }
    }
}
