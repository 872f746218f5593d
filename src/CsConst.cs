/*
 * Holds game-wide settings: network ports and hosts, scene names, shop prices and quantities,
 * download scene lists, payment and analytics identifiers, and a few balance formulas. Several
 * values are read from ServerSetting when the class first initializes. The formulas scale a base
 * stat by level, and the enemy versions apply that scaling only when GlobalPlayerInfo reports
 * EndlessChallenge mode.
 */
using UnityEngine;
using VelteLix;

public class CsConst
{
	// CS 常量
	public const int UDP_PORT = 9696;
	public const int HOST_PORT = 9697;
	public static readonly int MAX_CONNECTION = 4;
	public static readonly bool USE_NAT = false;
	
	public const int TEST_INTERNET_SERVER_PORT = 8009;
	public const int PUBLIC_INTERNET_SERVER_PORT = 8009;
	/// <summary>
	/// Aliases the public port, which has the same value, 8009, as the test port.
	/// </summary>
	public const int INTERNET_SERVER_PORT = PUBLIC_INTERNET_SERVER_PORT;
	
	public static readonly string TEST_INTERNET_SERVER_IP = "192.168.0.109"; 
	public static readonly string PUBLIC_INTERNET_SERVER_IP = "203.0.113.18";
	/// <summary>
	/// Taken from ServerSetting.Host rather than either literal address above; the time and NTP
	/// hosts use the same source.
	/// </summary>
	public static readonly string INTERNET_SERVER_IP = ServerSetting.Host;
	
	public const int  REFRESH_COUNT = 10;
	public static readonly string CHECK_URL = ServerSetting.CheckURL;
	public static readonly float CHECK_TIMEOUT = 3.0f;
	public static readonly string TIME_HOST = ServerSetting.Host;
	public static readonly string[] NTP_HOST_LIST = {ServerSetting.Host};
	public static readonly int NTP_PORT = ServerSetting.NtpPort;


	public static readonly int TIME_TIMEOUT = 3;
	public static readonly float PROCESS_NOTIFY_LAST = 1.5f;
	public static readonly float FINISH_NOTIFY_LAST = 1.5f;

	public static readonly string LOBBY_SCENE = "Lobby";
	public static readonly string BATTLE_SCENE = "testMultiplayerScene";

	/// <summary>
	/// Maps the running platform to a name, e.g. Android gives "Android"; any platform without a
	/// case, macOS included, returns "unknown".
	/// </summary>
	public static string PlatformPrefix {
		get {
			string result = "unknown";
			switch (Application.platform)
			{
			case RuntimePlatform.WindowsEditor:
			case RuntimePlatform.WindowsPlayer:
				result = "StandaloneWindows";
				break;
			case RuntimePlatform.Android:
				result = "Android";
				break;
			case RuntimePlatform.IPhonePlayer:
				result = "iPhone";
				break;
			}
			return result;
		}
	}

	#region 主城
	public static readonly double newGuideMoney = 0.1;
	public static readonly double bornAgainMoney = 2;
	public static readonly double levelUpQuicklyMoney = 1;
	public static readonly double slayerGiftMoney = 5;

	public static readonly int INNATE_BASEID = 6000;
	public static readonly int INNATE_MAXID = 6007;
	public static readonly int BALANCE_ANIM = 150; //游戏结算画面动画时长   最长200  0.2秒只是一个可以的极限值 不然镜头来不及返回
	public static readonly int ResurrectionDiamond = 20; //额外复活价格

	public static readonly int ENDLESS_MAPID = 1101;//无尽模式地图ID
	public static readonly int BASE_RESURRECTION_COST = 3;
	
	
	/// <summary>
	/// 计算防御柱的血量
	/// </summary>
	/// <returns>The defend barrel HP.</returns>
	/// <param name="baseDmg">防御砖的基础</param>
	/// <param name="level">自身等级</param>
	public static int CalculateDefendBarrelHP(float baseDmg, int level) {
		// Cubic level curve with a floor of 1. Level 10 gives 0.39 - 0.37 + 1.18 + 0.584 = 1.784,
		// so baseDmg 100 yields 178. Level 1 gives a factor near 0.699, so the same base yields 69
		// after the int cast truncates.
		return (int)Mathf.Max(baseDmg * (0.00039f * level * level * level - 0.0037f * level * level + 0.118f * level + 0.584f), 1);
	}
	
	/// <summary>
	/// 计算敌人攻击防御柱的伤害
	/// </summary>
	/// <returns>The zombie atk dmg.</returns>
	/// <param name="baseDmg">Base dmg.</param>
	/// <param name="level">Level.</param>
	public static int CalculateZombieAtkDmg(float baseDmg, int level) {
		GameMode mode = GlobalPlayerInfo.instance.currentGameMode;
		int dmg = 0;
		// Outside endless mode the base damage is used unscaled, still floored at 1.
		if(mode == GameMode.EndlessChallenge) {
			dmg = (int)Mathf.Max(baseDmg * (0.00039f * level * level * level - 0.0037f * level * level + 0.118f * level + 0.584f), 1);
		} else {
			dmg = (int)Mathf.Max(baseDmg, 1);
		}
		return dmg;
	}
	
	/// <summary>
	/// 计算敌人的血
	/// </summary>
	/// <returns>The zombie health.</returns>
	/// <param name="baseHp">Base hp.</param>
	/// <param name="level">Level.</param>
	public static int CalculateZombieHealth(float baseHp, int level, float coeff = 0.8f) {
		GameMode mode = GlobalPlayerInfo.instance.currentGameMode;
		int hp = 0;
		if(mode == GameMode.EndlessChallenge) {
			// Needs a level of at least 1, since Mathf.Log(0) is negative infinity. Level 1 with
			// baseHp 10 gives (0.030 + 5) * (0.09 * -0.223 + 0.04), about 5.03 * 0.0199. The
			// result is 6 + 120 * 0.100, which truncates to 18.
			hp = (int)(6 + baseHp * 12 * (Mathf.Pow(0.3f * level, 2.9f) + 4 * level + 1) * ( 0.09f * Mathf.Log(0.8f * level) + 0.04f));
		} else {
			hp = (int)Mathf.Max(baseHp, 1);
		}
		return hp;
	}

	
	//计算格子的血
	public static int CalculateItemHealth(float baseHp, int level, float coeff = 0.8f) {
		// Applies the endless enemy health curve in every mode, with no minimum beyond the added
		// 6.
		return (int)(6 + baseHp * 12 * (Mathf.Pow(0.3f * level, 2.9f) + 4 * level + 1) * ( 0.09f * Mathf.Log(0.8f * level) + 0.04f));
	}

	public static readonly int MaxLevel = 70;//人物等级上限
	public static readonly float DropItemInSce = 20f;

	//体验枪相关属性
	public static readonly string ExperienceWeaponName = "firegun_2";
	public static readonly string ExperienceWeaponType = "firegun";
	public static readonly int DurationTime = 12;
	public static readonly int ExperienceWeaponId = GameConstants.DefaultGunID;
	public static readonly int ExperienceWeaponDmg = 200;
	public static readonly int ReimburseGold = 500;
	//主城 大富翁 商城道具价格
	public static readonly int BASE_GOLD_PRICE = 4258;
	public static readonly int BASE_DIAMOND_PRICE = 2371;
	
	public static readonly int ProperMapId = 203;
	public static readonly int UnLockBernardStars = 26; //熊八第二弹药箱开启需求星星数目
	public static readonly int UnLockRubyStars = 34; //红宝石第三弹药箱开启需求星星数目
	/// <summary>
	/// Index 2 holds the Bernard star count and index 3 the Ruby count; indices 0 and 1 need no
	/// stars.
	/// </summary>
	public static readonly int[] UnLockStr = {0, 0, UnLockBernardStars, UnLockRubyStars};
	
	public static readonly string EndlessModeLevel = "scene_11"; //无尽模式关卡名称
	public static readonly int EndlessModeMapiD = 1101; //无尽模式mapid
	
	#endregion

	#region 主菜单
	//------主菜单内定义的参数-------
	public static readonly int[] CommodityMoney = { 0 };

	public static readonly int[] PayDiamondForGold = {2, 4, 9, 19, 29};
	
	public static readonly int[] CommodityMoneyCh = { 2, 4, 9, 19, 29 };
	
	public static readonly float[] CommodityMoneyEn = { 0.99f, 3.99f, 9.99f, 19.99f, 41.99f }; //国际版以美元作为最后显示单位

	public static readonly int[] CommodityDiamondNum = { 20, 48, 140, 320, 540 };

	public static readonly int[] CommodityGoldNum = { 2000, 4800, 16800, 38400, 64800 };

	public static readonly int[] AddUpDiamondNum = { 20, 48, 140, 320, 540 };

	public static readonly int[] CommodityPreferential = { 0, 15, 40, 110, 260 };
	
	/// <summary>
	/// Together the two lists cover scene ids 4 to 15 once each, matching MIN_EXTERN_SCENE_ID and
	/// SCENE_COUNT. DownloadScenePackage tells the sets apart by their lengths: 4, 8, or 12 for
	/// both.
	/// </summary>
	public static readonly int[] downLoadSceneFirst = {4, 5, 6, 11};
	public static readonly int[] downLoadSceneSecond = { 7, 8, 9, 10, 12, 13, 14, 15 };
	
	public static readonly string WEB_SERVER_ROOT_URL = "www.studio.example/WebServerRoot_Code_3";
	public static readonly int MIN_EXTERN_SCENE_ID = 4; //游戏正式地图起始地图的ID
	public static readonly int SCENE_COUNT = 15;

	public static readonly string PackageName = "packedScene4-15.unity";

	public static readonly bool AddScene = false;
	#endregion


	#region 支付

	#region IAppPay
	public static readonly string IAppPayAppKey = "YOUR_IAPPPAY_APP_KEY";
	public static readonly string IAppPayAppID = "YOUR_IAPPPAY_APP_ID";
	#endregion

	#region storeKit
	public static readonly string[] CommodityNameStoreKit = {
		"zombie_buy1", "zombie_buy5", "zombie_buy6",
		"zombie_buy7", "zombie_buy8", "zombie_buy9"
	};
	#endregion

	#region 爱贝计费支付ID
	public static readonly uint[] CommodityIDIAppPay = { 1, 2, 3, 4 };
	#endregion
	#endregion
	
	
	//友盟
	public static readonly string UmengAppKey = "YOUR_UMENG_APP_KEY";
	public static readonly string UmengChannelName = "AppStore";
	
	//从屏幕中心偏移
	private static Rect screenRect;
	public static Rect ScreenRect {
		get {
			// A zero width marks the default Rect, so the rectangle is built on first read and
			// then cached.
			if(screenRect.width == 0) {
				screenRect = new Rect(CsGUI.CX(200), CsGUI.CY(200), CsGUI.CX(500), CsGUI.CY(300));
			}
			return screenRect;
		}
	}

	public static int AwardDiamond(int level)
	{
		int num = 0;

		// Integer subtraction, then float division, then truncation: level 1 gives 5, level 4
		// gives 5 + 1.2 = 6, and level 6 gives 7.
		num = (int)(5 + (level - 1)/2.5f);

		return num;
	}

	/// <summary>
	/// 刷新推送
	/// </summary>
	public static void RefreshNotificationPush () {

	}

	/// <summary>
	/// 适配屏幕方向
	/// </summary>
	public static void AdaptScreenOrientation()
	{

	}
}
