/*
 * Holds one item row: name, description, the ints itemCount, itemSliver and itemGold, type, icon,
 * the float itemEffect, itemField and four key strings, all converted from strings by init.
 */
namespace VelteLix{
    using UnityEngine;

    public class ItemXMLBean {
        public string itemName;
        public string itemDesc;
        public int itemCount;
        public int itemSliver;
        public int itemGold;
        public string itemType;
        public string itemIcon;
        public float itemEffect;
        public string itemField;
        /// <summary>
        /// key1 to key4 are plain strings kept in column order; this class gives them no further
        /// meaning.
        /// </summary>
        public string key1;
        public string key2;
        public string key3;
        public string key4;

        /// <summary>
        /// The thirteen string arguments map by position. itemEffect is the only float column, so
        /// it goes through chgFloat while the three counts use chgInt.
        /// </summary>
        public void init(string itemName, string itemDesc, string itemCount, string itemSliver, string itemGold, string itemType, string itemIcon, string itemEffect, string itemField, string key1, string key2, string key3, string key4) {
            this.itemName = StringUtil.chgString(itemName);
            this.itemDesc = StringUtil.chgString(itemDesc);
            this.itemCount = StringUtil.chgInt(itemCount);
            this.itemSliver = StringUtil.chgInt(itemSliver);
            this.itemGold = StringUtil.chgInt(itemGold);
            this.itemType = StringUtil.chgString(itemType);
            this.itemIcon = StringUtil.chgString(itemIcon);
            this.itemEffect = StringUtil.chgFloat(itemEffect);
            this.itemField = StringUtil.chgString(itemField);
            this.key1 = StringUtil.chgString(key1);
            this.key2 = StringUtil.chgString(key2);
            this.key3 = StringUtil.chgString(key3);
            this.key4 = StringUtil.chgString(key4);
        }
    }
}
