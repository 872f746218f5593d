/*
 * Holds one stone level row: init reads sixteen positional strings, giving level and the three
 * prices as ints, addProperty, growUpPercent and the five stone values as floats, and the five
 * icon fields as text.
 */
namespace VelteLix 
{
	public class StoneLevelXMLBean
	{
		
		public  int level;		
		
		
		public  int rmbPrice;		
		
		
		public  int diamondPrice;		
		
		
		public  int goldPrice;		
		
		
		public  float addProperty;		
		
		
		public  float growUpPercent;		
		
		
		/// <summary>
		/// Each stone value is followed by its icon field, and init keeps that pairing, so time,
		/// hurt, speed, range and hp alternate value then icon in the argument list.
		/// </summary>
		public  float timeStone;		
		
		
		public  string timeIcon;		
		
		
		public  float hurtStone;		
		
		
		public  string hurtIcon;		
		
		
		public  float speedStone;		
		
		
		public  string speedIcon;		
		
		
		public  float rangeStone;		
		
		
		public  string rangeIcon;		
		
		
		public  float hpStone;		
		
		
		public  string hpIcon;		
		
		

		
		public StoneLevelXMLBean()
		{
			
		}


       /// <summary>
       /// All sixteen arguments share the string type, so callers must keep the order above; the
       /// this prefix is needed because each parameter hides its field.
       /// </summary>
       public void init(string level, string rmbPrice, string diamondPrice, string goldPrice, string addProperty, string growUpPercent, string timeStone, string timeIcon, string hurtStone, string hurtIcon, string speedStone, string speedIcon, string rangeStone, string rangeIcon, string hpStone, string hpIcon){ 
		
	  
		  this.level = StringUtil.chgInt(level);
	  
		  
		  this.rmbPrice = StringUtil.chgInt(rmbPrice);
	  
		  
		  this.diamondPrice = StringUtil.chgInt(diamondPrice);
	  
		  
		  this.goldPrice = StringUtil.chgInt(goldPrice);
	  
		  
		  this.addProperty = StringUtil.chgFloat(addProperty);
	  
		  
		  this.growUpPercent = StringUtil.chgFloat(growUpPercent);
	  
		  
		  this.timeStone = StringUtil.chgFloat(timeStone);
	  
		  
		  this.timeIcon = StringUtil.chgString(timeIcon);
	  
		  
		  this.hurtStone = StringUtil.chgFloat(hurtStone);
	  
		  
		  this.hurtIcon = StringUtil.chgString(hurtIcon);
	  
		  
		  this.speedStone = StringUtil.chgFloat(speedStone);
	  
		  
		  this.speedIcon = StringUtil.chgString(speedIcon);
	  
		  
		  this.rangeStone = StringUtil.chgFloat(rangeStone);
	  
		  
		  this.rangeIcon = StringUtil.chgString(rangeIcon);
	  
		  
		  this.hpStone = StringUtil.chgFloat(hpStone);
	  
		  
		  this.hpIcon = StringUtil.chgString(hpIcon);
	  
        }
	}
	
}
