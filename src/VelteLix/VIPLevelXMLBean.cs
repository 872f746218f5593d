/*
 * Holds one VIP level row: init converts eleven positional strings, level, both prices, towerCount
 * and attackCount through chgInt, the two icon flags through chgBool, and tax, trainMoney, exp and
 * noFightHoursPerDay through chgFloat.
 */
namespace VelteLix 
{
	public class VIPLevelXMLBean
	{
		
		public  int level;		
		
		
		public  int monthPrice;		
		
		
		public  int halfYearPrice;		
		
		
		public  bool chatVipICon;		
		
		
		public  bool cityVipICon;		
		
		
		public  float tax;		
		
		
		public  float trainMoney;		
		
		
		public  int towerCount;		
		
		
		public  int attackCount;		
		
		
		public  float exp;		
		
		
		public  float noFightHoursPerDay;		
		
		

		
		public VIPLevelXMLBean()
		{
			
		}


       /// <summary>
       /// Every argument is a string, so the compiler cannot catch a reordering; each parameter
       /// shares its field's exact name, which is why each assignment goes through this.
       /// </summary>
       public void init(string level, string monthPrice, string halfYearPrice, string chatVipICon, string cityVipICon, string tax, string trainMoney, string towerCount, string attackCount, string exp, string noFightHoursPerDay){ 
		
	  
		  this.level = StringUtil.chgInt(level);
	  
		  
		  this.monthPrice = StringUtil.chgInt(monthPrice);
	  
		  
		  this.halfYearPrice = StringUtil.chgInt(halfYearPrice);
	  
		  
		  this.chatVipICon = StringUtil.chgBool(chatVipICon);
	  
		  
		  this.cityVipICon = StringUtil.chgBool(cityVipICon);
	  
		  
		  this.tax = StringUtil.chgFloat(tax);
	  
		  
		  this.trainMoney = StringUtil.chgFloat(trainMoney);
	  
		  
		  this.towerCount = StringUtil.chgInt(towerCount);
	  
		  
		  this.attackCount = StringUtil.chgInt(attackCount);
	  
		  
		  this.exp = StringUtil.chgFloat(exp);
	  
		  
		  this.noFightHoursPerDay = StringUtil.chgFloat(noFightHoursPerDay);
	  
        }
	}
	
}
