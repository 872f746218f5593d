/*
 * Defines command names and their action values for mail, item buy and use, and bag requests. The
 * mail and bag removal actions share the string "remove", so an action only has meaning alongside
 * its command.
 */
using UnityEngine;

namespace VelteLix{
	public class InterfaceConstant{
		public const string CMD_MAIL_MANIPULATION = "mailAction";
		public const string ACTION_MAIL_REFRESH = "refresh";
		public const string ACTION_MAIL_REMOVE = "remove";
		public const string ACTION_MAIL_READ = "read";
		public const string ACTION_MAIL_LIST = "mailList";
		public const string CMD_ITEMBUY = "itemBuy";
		public const string CMD_ITEMUSE = "itemUse";
		public const string CMD_BAG_ACTION = "bag_action";
		public const string ACTION_BAG_REQUIRE_ALL = "require_all";
		public const string ACTION_BAG_ADD = "add";
		public const string ACTION_BAG_REMOVE = "remove";
		public const string U71_BUY = "  ";
		public InterfaceConstant(){
		}
	}
}
