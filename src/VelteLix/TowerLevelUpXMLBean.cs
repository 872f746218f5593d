/*
 * Holds one tower level row: init converts thirteen positional strings, level, speedUpMoney,
 * levelUpMoney and star through chgInt, time, speed, hurt, range, hp, repairTime and levelUpTime
 * through chgFloat, and gloryName and nameColor through chgString.
 */
namespace VelteLix 
{
	public class TowerLevelUpXMLBean
	{
		
		public  int level;		
		
		
		public  int speedUpMoney;		
		
		
		public  int levelUpMoney;		
		
		
		public  float time;		
		
		
		public  float speed;		
		
		
		public  float hurt;		
		
		
		public  float range;		
		
		
		public  float hp;		
		
		
		public  float repairTime;		
		
		
		public  float levelUpTime;		
		
		
		public  int star;		
		
		
		public  string gloryName;		
		
		
		public  string nameColor;		
		
		

		
		public TowerLevelUpXMLBean()
		{
			
		}


       /// <summary>
       /// Both this and SkillLevelUpXMLBean take level first and end with gloryName and nameColor,
       /// but the columns between them differ, so a call built for one record type must not be
       /// reused for the other.
       /// </summary>
       public void init(string level, string speedUpMoney, string levelUpMoney, string time, string speed, string hurt, string range, string hp, string repairTime, string levelUpTime, string star, string gloryName, string nameColor){ 
		
	  
		  this.level = StringUtil.chgInt(level);
	  
		  
		  this.speedUpMoney = StringUtil.chgInt(speedUpMoney);
	  
		  
		  this.levelUpMoney = StringUtil.chgInt(levelUpMoney);
	  
		  
		  this.time = StringUtil.chgFloat(time);
	  
		  
		  this.speed = StringUtil.chgFloat(speed);
	  
		  
		  this.hurt = StringUtil.chgFloat(hurt);
	  
		  
		  this.range = StringUtil.chgFloat(range);
	  
		  
		  this.hp = StringUtil.chgFloat(hp);
	  
		  
		  this.repairTime = StringUtil.chgFloat(repairTime);
	  
		  
		  this.levelUpTime = StringUtil.chgFloat(levelUpTime);
	  
		  
		  this.star = StringUtil.chgInt(star);
	  
		  
		  this.gloryName = StringUtil.chgString(gloryName);
	  
		  
		  this.nameColor = StringUtil.chgString(nameColor);
	  
        }
	}
	
}
