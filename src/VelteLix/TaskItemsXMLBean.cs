/*
 * Holds one task row: init converts fifteen positional strings, passing index, mainType, type,
 * objValue1, objValue2, the three gain values and actionCount through chgInt and the remaining
 * text fields through chgString.
 */
namespace VelteLix 
{
	public class TaskItemsXMLBean
	{
		
		public  int index;		
		
		
		public  string des;		
		
		
		public  string objDes;		
		
		
		public  int mainType;		
		
		
		public  int type;		
		
		
		public  int objValue1;		
		
		
		public  int objValue2;		
		
		
		public  int gainGold;		
		
		
		public  int gainExp;		
		
		
		/// <summary>
		/// gainItem is an int while gainItemUrl is a separate text field, so the item number and
		/// its URL arrive as two arguments.
		/// </summary>
		public  int gainItem;		
		
		
		public  string gainItemUrl;		
		
		
		public  string actionDesc;		
		
		
		public  string action;		
		
		
		public  int actionCount;		
		
		
		public  string actionObject;		
		
		

		
		public TaskItemsXMLBean()
		{
			
		}


       /// <summary>
       /// Arguments are positional strings; callers must follow this order, and because mainType
       /// and type are adjacent ints, swapping them compiles silently.
       /// </summary>
       public void init(string index, string des, string objDes, string mainType, string type, string objValue1, string objValue2, string gainGold, string gainExp, string gainItem, string gainItemUrl, string actionDesc, string action, string actionCount, string actionObject){ 
		
	  
		  this.index = StringUtil.chgInt(index);
	  
		  
		  this.des = StringUtil.chgString(des);
	  
		  
		  this.objDes = StringUtil.chgString(objDes);
	  
		  
		  this.mainType = StringUtil.chgInt(mainType);
	  
		  
		  this.type = StringUtil.chgInt(type);
	  
		  
		  this.objValue1 = StringUtil.chgInt(objValue1);
	  
		  
		  this.objValue2 = StringUtil.chgInt(objValue2);
	  
		  
		  this.gainGold = StringUtil.chgInt(gainGold);
	  
		  
		  this.gainExp = StringUtil.chgInt(gainExp);
	  
		  
		  this.gainItem = StringUtil.chgInt(gainItem);
	  
		  
		  this.gainItemUrl = StringUtil.chgString(gainItemUrl);
	  
		  
		  this.actionDesc = StringUtil.chgString(actionDesc);
	  
		  
		  this.action = StringUtil.chgString(action);
	  
		  
		  this.actionCount = StringUtil.chgInt(actionCount);
	  
		  
		  this.actionObject = StringUtil.chgString(actionObject);
	  
        }
	}
	
}
