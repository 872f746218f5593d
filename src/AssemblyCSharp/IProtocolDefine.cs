/*
 * Holds string keys for protocol message fields such as command, result, user ids and chat
 * channel; the class has only constants and an empty constructor.
 */
namespace AssemblyCSharp{
	public class IProtocolDefine{
		public const string pf_cmd = "cmd";
		public const string pf_result = "result";
		public const string pf_uid = "uid";
		public const string pf_userName = "userName";
		public const string pf_userNotExsit = "userNotExsit";
		public const string pf_chat = "chat";
		public const string pf_chanel = "chanel";
		public const string pf_targetUserId = "targetUserId";
		public const string pf_msg = "msg";
		public const string pf_GChat = "GChat";
		public IProtocolDefine(){
		}
	}
}
