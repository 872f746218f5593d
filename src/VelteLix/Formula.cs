/*
 * Supplies a lazily created shared instance with a helper that builds a gem name from a level and
 * a kind.
 */
using UnityEngine;

namespace VelteLix{
    public class Formula
    {
        public Formula()
        {
        }
        static Formula _instance = null;
        public static Formula instance {
            get{
                if (_instance == null) {
                    _instance = new Formula();
                }
                return _instance;
            }
        }
        // 获得宝石的名字
        public string getStoneName(string kind,int level){
            // The level comes first, so level 3 with kind X gives "3级X宝石".
            return level.ToString() + "级" + kind+"宝石";
        }
    }
}
