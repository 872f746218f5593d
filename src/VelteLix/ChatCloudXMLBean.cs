/*
 * Holds one chat row: an int id, libraryName, cnName, chatKind and the message text, converted
 * from string cells by init.
 */
namespace VelteLix {
    using UnityEngine;

    public class ChatCloudXMLBean {
        public int id;
        public string libraryName;
        public string cnName;
        public string chatKind;
        public string message;

        public void init(string id, string libraryName, string cnName, string chatKind, string message) {
            this.id = StringUtil.chgInt(id);
            this.libraryName = StringUtil.chgString(libraryName);
            this.cnName = StringUtil.chgString(cnName);
            this.chatKind = StringUtil.chgString(chatKind);
            this.message = StringUtil.chgString(message);
        }
    }
}
