/*
 * Holds a fixed set of animation keys as public static strings on one class, each value spelled
 * exactly like its field name, so callers can refer to a key by field instead of repeating the
 * literal text.
 */
namespace VelteLix 
{
    public class AnimationType
    {
        public AnimationType()
        {
        }

        /// <summary>
        /// These fields are static but neither readonly nor const, so any code can reassign one at
        /// runtime and every later reader sees the new value.
        /// </summary>
        public static string GongJi = "GongJi";
        public static string DaiJi = "DaiJi";
        public static string Pao = "Pao";
        public static string SiWang = "SiWang";
        public static string BeiJi = "BeiJi";
        public static string XiuXian = "XiuXian";
        public static string XiaDun = "XiaDun";
        public static string ZhanQi = "ZhanQi";
        public static string PaoGongJi = "PaoGongJi";
        public static string HuanZiDan = "HuanZiDan";
        public static string PaoHuanZiDan = "PaoHuanZiDan";
        public static string ZuoFanGun = "ZuoFanGun";
        public static string YouFanGun = "YouFanGun";
        public static string JiFei = "JiFei";
        public static string HouTui = "HouTui";
        public static string LuoDiPaQi = "LuoDiPaQi";
        public static string XuanFengZhan = "XuanFengZhan";
        public static string KongZhongSanLianJi = "KongZhongSanLianJi";
        public static string KongZhongBeiJi = "KongZhongBeiJi";
        public static string FaMu = "FaMu";
        public static string GengDi = "GengDi";
        public static string AiShang = "AiShang";
        public static string FenNu = "FenNu";
        public static string GaoXing = "GaoXing";
    }
}
