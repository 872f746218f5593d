/*
 * Holds one skill level-up row: init turns its eleven string arguments into four ints for the
 * level and costs, five floats for time, speed, hurt, range and hp, and two text fields.
 */
namespace VelteLix 
{
	public class SkillLevelUpXMLBean
	{
		
		public  int level;		
		
		
		public  int evolutionDiamond;		
		
		
		public  int evolutionGlory;		
		
		
		public  int levelUpMoney;		
		
		
		public  float time;		
		
		
		public  float speed;		
		
		
		public  float hurt;		
		
		
		public  float range;		
		
		
		public  float hp;		
		
		
		public  string gloryName;		
		
		
		public  string nameColor;		
		
		

		
		public SkillLevelUpXMLBean()
		{
			
		}


       /// <summary>
       /// Each parameter shadows the field of the same name, so the this prefix is what makes each
       /// assignment reach the field; callers must pass arguments in this exact order.
       /// </summary>
       public void init(string level, string evolutionDiamond, string evolutionGlory, string levelUpMoney, string time, string speed, string hurt, string range, string hp, string gloryName, string nameColor){ 
		
	  
		  this.level = StringUtil.chgInt(level);
	  
		  
		  this.evolutionDiamond = StringUtil.chgInt(evolutionDiamond);
	  
		  
		  this.evolutionGlory = StringUtil.chgInt(evolutionGlory);
	  
		  
		  this.levelUpMoney = StringUtil.chgInt(levelUpMoney);
	  
		  
		  this.time = StringUtil.chgFloat(time);
	  
		  
		  this.speed = StringUtil.chgFloat(speed);
	  
		  
		  this.hurt = StringUtil.chgFloat(hurt);
	  
		  
		  this.range = StringUtil.chgFloat(range);
	  
		  
		  this.hp = StringUtil.chgFloat(hp);
	  
		  
		  this.gloryName = StringUtil.chgString(gloryName);
	  
		  
		  this.nameColor = StringUtil.chgString(nameColor);
	  
        }
	}
	
}
