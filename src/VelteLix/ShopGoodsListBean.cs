/*
 * Holds one shop goods entry as typed fields, filled by init from thirty-eight positional strings,
 * each passed through the StringUtil converter that matches its field's type.
 */
namespace VelteLix 
{
	public class ShopGoodsListBean
	{
		
		public  string goodsID;		
		
		
		public  string goodsKind;		
		
		
		public  string goodsSubKind;		
		
		
		public  string goodsName;		
		
		
		public  int needLevel;		
		
		
		public  bool isShowInShop;		
		
		
		public  int exp;		
		
		
		public  string libName;		
		
		
		public  string ai;		
		
		
		public  int partsCount;		
		
		
		public  string skinName;		
		
		
		public  string skillName;		
		
		
		public  string bossSkillName;		
		
		
		/// <summary>
		/// baseWaitTime is read with chgInt into an int, so unlike the float timing fields of the
		/// other records it holds whole numbers only.
		/// </summary>
		public  int baseWaitTime;		
		
		
		public  int shotCount;		
		
		
		public  string towerRoleGoodsID;		
		
		
		/// <summary>
		/// isShowInShop, moneyAffectsByWar and the run of flags from isTowerBase through
		/// canMoveBuidling all go through chgBool; renaming any of these fields means renaming its
		/// init parameter as well.
		/// </summary>
		public  bool isTowerBase;		
		
		
		public  bool canAddBuidling;		
		
		
		public  bool canRemoveBuidling;		
		
		
		public  bool canLook;		
		
		
		public  bool canLevelUp;		
		
		
		public  bool canMoveBuidling;		
		
		
		public  float happyAffects;		
		
		
		public  int moneyPerMin;		
		
		
		public  bool moneyAffectsByWar;		
		
		
		/// <summary>
		/// hp, rich, happyAffects and levelNum1 are floats, while happy, level, gold and price are
		/// ints, so arithmetic that mixes them is carried out in float.
		/// </summary>
		public  float hp;		
		
		
		public  int happy;		
		
		
		public  float rich;		
		
		
		public  int level;		
		
		
		public  float levelNum1;		
		
		
		public  int gold;		
		
		
		public  int price;		
		
		
		/// <summary>
		/// attackName, speedName, accurateName and volumeName are int fields read with chgInt, not
		/// text.
		/// </summary>
		public  int attackName;		
		
		
		public  int speedName;		
		
		
		public  int accurateName;		
		
		
		public  int volumeName;		
		
		
		public  string icon;		
		
		
		public  string info;		
		
		

		

		
		/// <summary>
		/// The constructor sets nothing, so every field stays null, 0 or false until init runs.
		/// </summary>
		public ShopGoodsListBean()
		{
			
		}



       /// <summary>
       /// All thirty-eight arguments are strings taken in declaration order; the compiler cannot
       /// flag two swapped arguments, so callers must follow this exact sequence, and each
       /// parameter shadowing its field is why every line uses this.
       /// </summary>
       public void init(string goodsID, string goodsKind, string goodsSubKind, string goodsName, string needLevel, string isShowInShop, string exp, string libName, string ai, string partsCount, string skinName, string skillName, string bossSkillName, string baseWaitTime, string shotCount, string towerRoleGoodsID, string isTowerBase, string canAddBuidling, string canRemoveBuidling, string canLook, string canLevelUp, string canMoveBuidling, string happyAffects, string moneyPerMin, string moneyAffectsByWar, string hp, string happy, string rich, string level, string levelNum1, string gold, string price, string attackName, string speedName, string accurateName, string volumeName, string icon, string info) { 
		
	  
		  this.goodsID = StringUtil.chgString(goodsID);
	  
		  
		  this.goodsKind = StringUtil.chgString(goodsKind);
	  
		  
		  this.goodsSubKind = StringUtil.chgString(goodsSubKind);
	  
		  
		  this.goodsName = StringUtil.chgString(goodsName);
	  
		  
		  this.needLevel = StringUtil.chgInt(needLevel);
	  
		  
		  this.isShowInShop = StringUtil.chgBool(isShowInShop);
	  
		  
		  this.exp = StringUtil.chgInt(exp);
	  
		  
		  this.libName = StringUtil.chgString(libName);
	  
		  
		  this.ai = StringUtil.chgString(ai);
	  
		  
		  this.partsCount = StringUtil.chgInt(partsCount);
	  
		  
		  this.skinName = StringUtil.chgString(skinName);
	  
		  
		  this.skillName = StringUtil.chgString(skillName);
	  
		  
		  this.bossSkillName = StringUtil.chgString(bossSkillName);
	  
		  
		  this.baseWaitTime = StringUtil.chgInt(baseWaitTime);
	  
		  
		  this.shotCount = StringUtil.chgInt(shotCount);
	  
		  
		  this.towerRoleGoodsID = StringUtil.chgString(towerRoleGoodsID);
	  
		  
		  this.isTowerBase = StringUtil.chgBool(isTowerBase);
	  
		  
		  this.canAddBuidling = StringUtil.chgBool(canAddBuidling);
	  
		  
		  this.canRemoveBuidling = StringUtil.chgBool(canRemoveBuidling);
	  
		  
		  this.canLook = StringUtil.chgBool(canLook);
	  
		  
		  this.canLevelUp = StringUtil.chgBool(canLevelUp);
	  
		  
		  this.canMoveBuidling = StringUtil.chgBool(canMoveBuidling);
	  
		  
		  this.happyAffects = StringUtil.chgFloat(happyAffects);
	  
		  
		  this.moneyPerMin = StringUtil.chgInt(moneyPerMin);
	  
		  
		  this.moneyAffectsByWar = StringUtil.chgBool(moneyAffectsByWar);
	  
		  
		  this.hp = StringUtil.chgFloat(hp);
	  
		  
		  this.happy = StringUtil.chgInt(happy);
	  
		  
		  this.rich = StringUtil.chgFloat(rich);
	  
		  
		  this.level = StringUtil.chgInt(level);
	  
		  
		  this.levelNum1 = StringUtil.chgFloat(levelNum1);
	  
		  
		  this.gold = StringUtil.chgInt(gold);
	  
		  
		  this.price = StringUtil.chgInt(price);
	  
		  
		  this.attackName = StringUtil.chgInt(attackName);
	  
		  
		  this.speedName = StringUtil.chgInt(speedName);
	  
		  
		  this.accurateName = StringUtil.chgInt(accurateName);
	  
		  
		  this.volumeName = StringUtil.chgInt(volumeName);
	  
		  
		  this.icon = StringUtil.chgString(icon);
	  
		  
		  // info is the last positional argument; adding a column means adding a field, a
		  // parameter and an assignment here together.
		  this.info = StringUtil.chgString(info);
	  
	  
        }


	}
	
}
