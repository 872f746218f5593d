/*
 * Holds one gun item row. Its fields, parameter order and conversions match DefItemsXMLBean
 * exactly, so a change to one table's columns does not carry over to the other.
 */
namespace VelteLix {
    using UnityEngine;

    public class GunItemsXMLBean {
        public string goodsID;
        public string name;
        public string gunEleType;
        public string goodsKind;
        public int level;
        public int exp;

        public void init(string goodsID, string name, string gunEleType, string goodsKind, string level, string exp) {
            this.goodsID = StringUtil.chgString(goodsID);
            this.name = StringUtil.chgString(name);
            this.gunEleType = StringUtil.chgString(gunEleType);
            this.goodsKind = StringUtil.chgString(goodsKind);
            this.level = StringUtil.chgInt(level);
            this.exp = StringUtil.chgInt(exp);
        }
    }
}
