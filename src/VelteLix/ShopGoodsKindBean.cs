/*
 * Stores one goods-kind record of five text fields, each filled by init from positional string
 * arguments through chgString, including goodsIndex, which is kept as text rather than parsed into
 * a number.
 */
namespace VelteLix 
{
	public class ShopGoodsKindBean
	{
		
		public  string goodsKind;		
		
		
		public  string goodsIndex;		
		
		
		public  string goodsName;		
		
		
		public  string module;		
		
		
		public  string icon;		
		
		

		

		
		public ShopGoodsKindBean()
		{
			
		}



       public void init(string goodsKind, string goodsIndex, string goodsName, string module, string icon){ 
		
	  
		  this.goodsKind = StringUtil.chgString(goodsKind);
	  
		  
		  this.goodsIndex = StringUtil.chgString(goodsIndex);
	  
		  
		  this.goodsName = StringUtil.chgString(goodsName);
	  
		  
		  this.module = StringUtil.chgString(module);
	  
		  
		  this.icon = StringUtil.chgString(icon);
	  
	  
        }


	}
	
}
