/*
 * Holds one role record as typed fields filled from text by init, which converts each string
 * argument with the StringUtil helper matching the field's type.
 */
namespace VelteLix 
{
	public class RoleXMLBean
	{
		
		/// <summary>
		/// Until init runs, every field keeps its C# default of null for strings, 0 for numbers and
		/// false for flags, because the constructor does nothing.
		/// </summary>
		public  string name;		
		
		
		public  string chineseName;		
		
		
		public  int money;		
		
		
		public  int buyMoney;		
		
		
		public  int equalsLevel;		
		
		
		public  float disableDelayInTower;		
		
		
		public  bool isFly;		
		
		
		public  float speed;		
		
		
		public  float backToAttackTime;		
		
		
		public  bool isMagicUseless;		
		
		
		public  int deadDropGold;		
		
		
		public  int hp;		
		
		
		public  string icon;		
		
		
		public  bool deadHide;		
		
		
		public  string deadEffect;		
		
		
		public  string deadBoomLibName;		
		
		
		public  float movieChatPos;		
		
		
		public  float movieChatScale;		
		
		

		
		public RoleXMLBean()
		{
			
		}


       /// <summary>
       /// All eighteen parameters are strings and positional, so a caller that swaps two of them
       /// still compiles but fills the wrong fields; keep every call in step with this list. Each
       /// parameter shadows its field, which is why every assignment needs this.
       /// </summary>
       public void init(string name, string chineseName, string money, string buyMoney, string equalsLevel, string disableDelayInTower, string isFly, string speed, string backToAttackTime, string isMagicUseless, string deadDropGold, string hp, string icon, string deadHide, string deadEffect, string deadBoomLibName, string movieChatPos, string movieChatScale){ 
		
	  
		  this.name = StringUtil.chgString(name);
	  
		  
		  this.chineseName = StringUtil.chgString(chineseName);
	  
		  
		  this.money = StringUtil.chgInt(money);
	  
		  
		  this.buyMoney = StringUtil.chgInt(buyMoney);
	  
		  
		  this.equalsLevel = StringUtil.chgInt(equalsLevel);
	  
		  
		  this.disableDelayInTower = StringUtil.chgFloat(disableDelayInTower);
	  
		  
		  this.isFly = StringUtil.chgBool(isFly);
	  
		  
		  this.speed = StringUtil.chgFloat(speed);
	  
		  
		  this.backToAttackTime = StringUtil.chgFloat(backToAttackTime);
	  
		  
		  this.isMagicUseless = StringUtil.chgBool(isMagicUseless);
	  
		  
		  this.deadDropGold = StringUtil.chgInt(deadDropGold);
	  
		  
		  this.hp = StringUtil.chgInt(hp);
	  
		  
		  this.icon = StringUtil.chgString(icon);
	  
		  
		  this.deadHide = StringUtil.chgBool(deadHide);
	  
		  
		  this.deadEffect = StringUtil.chgString(deadEffect);
	  
		  
		  this.deadBoomLibName = StringUtil.chgString(deadBoomLibName);
	  
		  
		  this.movieChatPos = StringUtil.chgFloat(movieChatPos);
	  
		  
		  this.movieChatScale = StringUtil.chgFloat(movieChatScale);
	  
        }
	}
	
}
