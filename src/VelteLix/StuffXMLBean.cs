/*
 * Stores one record as text fields; init fills id, info and key1 through key3 from positional
 * string arguments via chgString.
 */
namespace VelteLix 
{
	public class StuffXMLBean
	{
		
		public  string id;		
		
		
		public  string info;		
		
		
		public  string key1;		
		
		
		public  string key2;		
		
		
		public  string key3;		
		
		
		public  string key4;		
		
		

		
		public StuffXMLBean()
		{
			
		}


       /// <summary>
       /// Five positional string arguments, which callers must pass in this order.
       /// </summary>
       public void init(string id, string info, string key1, string key2, string key3){ 
		
	  
		  this.id = StringUtil.chgString(id);
	  
		  
		  this.info = StringUtil.chgString(info);
	  
		  
		  this.key1 = StringUtil.chgString(key1);
	  
		  
		  this.key2 = StringUtil.chgString(key2);
	  
		  
		  this.key3 = StringUtil.chgString(key3);
	  
        }
	}
	
}
