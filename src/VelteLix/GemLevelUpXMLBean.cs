/*
 * Holds one gem level row. The strings are ID, gemID, baoShi, proName, icon and gemInfo; the ints
 * are baoShiLevel, gemPropety, isNope and inlayMoney. init fills all of them from strings.
 */
namespace VelteLix {
    using UnityEngine;

    public class GemLevelUpXMLBean {
        public string ID;
        public string gemID;
        public string baoShi;
        public string proName;
        public int baoShiLevel;
        public int gemPropety;
        public string icon;
        public int isNope;
        public string gemInfo;
        public int inlayMoney;

        /// <summary>
        /// Takes ten string parameters, in field order.
        /// </summary>
        public void init(string ID, string gemID, string baoShi, string proName, string baoShiLevel, string gemPropety, string icon, string isNope, string gemInfo, string inlayMoney) {
            this.ID = StringUtil.chgString(ID);
            this.gemID = StringUtil.chgString(gemID);
            this.baoShi = StringUtil.chgString(baoShi);
            this.proName = StringUtil.chgString(proName);
            this.baoShiLevel = StringUtil.chgInt(baoShiLevel);
            this.gemPropety = StringUtil.chgInt(gemPropety);
            this.icon = StringUtil.chgString(icon);
            // As in DefLevelUpXMLBean, isNope arrives through chgInt and is kept as a number
            // rather than a bool.
            this.isNope = StringUtil.chgInt(isNope);
            this.gemInfo = StringUtil.chgString(gemInfo);
            this.inlayMoney = StringUtil.chgInt(inlayMoney);
        }
    }
}
