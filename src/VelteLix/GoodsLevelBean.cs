/*
 * Holds one goods level row. It has identifiers, two library names, the ints level and price, four
 * float layout values (offsetX, offsetY, cellW, cellH), an icon and an info string, all filled
 * from strings by init.
 */
namespace VelteLix{
    using UnityEngine;

    public class GoodsLevelBean {
        public string goodsID;
        public string goodsName;
        public string libName;
        public string roleLibName;
        public int level;
        public int price;
        public float offsetX;
        public float offsetY;
        public float cellW;
        public float cellH;
        public string icon;
        public string info;

        /// <summary>
        /// The class name lacks XML, but init follows the same pattern as the other row classes.
        /// Its twelve string arguments are converted by position, and this. is needed because each
        /// parameter hides its field.
        /// </summary>
        public void init(string goodsID, string goodsName, string libName, string roleLibName, string level, string price, string offsetX, string offsetY, string cellW, string cellH, string icon, string info) {
            this.goodsID = StringUtil.chgString(goodsID);
            this.goodsName = StringUtil.chgString(goodsName);
            this.libName = StringUtil.chgString(libName);
            this.roleLibName = StringUtil.chgString(roleLibName);
            this.level = StringUtil.chgInt(level);
            this.price = StringUtil.chgInt(price);
            this.offsetX = StringUtil.chgFloat(offsetX);
            this.offsetY = StringUtil.chgFloat(offsetY);
            this.cellW = StringUtil.chgFloat(cellW);
            this.cellH = StringUtil.chgFloat(cellH);
            this.icon = StringUtil.chgString(icon);
            this.info = StringUtil.chgString(info);
        }
    }
}
