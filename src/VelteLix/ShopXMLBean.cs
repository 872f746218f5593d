/*
 * Keeps one shop offer: init converts its eight positional string arguments, the two prices
 * through chgInt, the hotGoods and newGoods flags through chgBool, and the rest through chgString.
 */
namespace VelteLix 
{
	public class ShopXMLBean
	{
		
		public  string type;		
		
		
		public  string itemId;		
		
		
		public  int silverPrice;		
		
		
		public  int goldPrice;		
		
		
		public  string info;		
		
		
		public  bool hotGoods;		
		
		
		public  bool newGoods;		
		
		
		public  string icon;		
		
		

		

		
		public ShopXMLBean()
		{
			
		}



       /// <summary>
       /// Arguments are all strings, so callers must keep this order; swapped prices or swapped
       /// flags would still compile.
       /// </summary>
       public void init(string type, string itemId, string silverPrice, string goldPrice, string info, string hotGoods, string newGoods, string icon){ 
		
	  
		  this.type = StringUtil.chgString(type);
	  
		  
		  this.itemId = StringUtil.chgString(itemId);
	  
		  
		  this.silverPrice = StringUtil.chgInt(silverPrice);
	  
		  
		  this.goldPrice = StringUtil.chgInt(goldPrice);
	  
		  
		  this.info = StringUtil.chgString(info);
	  
		  
		  this.hotGoods = StringUtil.chgBool(hotGoods);
	  
		  
		  this.newGoods = StringUtil.chgBool(newGoods);
	  
		  
		  this.icon = StringUtil.chgString(icon);
	  
	  
        }


	}
	
}
