using UnityEngine;
using System.Collections.Generic;

namespace VelteLix
{
	/// <summary>
	/// 游戏全局数据: the values and scene objects that scripts share. Scene scripts put
	/// themselves here when they start, so others can reach them; a reference is null while its
	/// scene is not loaded.
	/// </summary>
	public class GameData
	{
		//------版本与渠道------
		/// <summary>
		/// A release build; a test build (false) keeps the end-date check of the main menu.
		/// </summary>
		public static bool isRelease = false;
		/// <summary>
		/// Read at start from the Version, MMChannel and Company resources.
		/// </summary>
		public static string Version = string.Empty;
		public static string PTDesc = string.Empty;
		public static string companyName = string.Empty;
		public static string DeviceID = string.Empty;
		/// <summary>
		/// Phone operator the SIM card belongs to (the phone's getMobilePhoneType).
		/// </summary>
		public static int simiYYS = 0;
		/// <summary>
		/// Statistics id of the operator that payments go through.
		/// </summary>
		public static int currentOperators = 0;
		/// <summary>
		/// Cleared when the save could not be decrypted; the start scene then asks for a restart.
		/// </summary>
		public static bool decryptXMLFlag = true;
		public static bool isNormalLogin = true;
		public static bool exitGameFlag = false;
		public static Sockets socket = new Sockets();

		//------存档------
		/// <summary>
		/// Frames since the last save request; the save timer writes after a quiet spell.
		/// </summary>
		public static int frameCount = 0;
		public static bool saveCheck = false;

		//------场景对象------
		public static StartSenceEventHandle startSenceEventHandle;
		public static EventHandleFunction eventHandleFunction;
		public static SelectLevelEventHandle seHandle;
		public static AllFunctionBtnClick allFunctionBtnClick;
		public static ShopNGUI shopNgui;
		public static ShopItemPanelCenter shopItemPanelCenter;
		public static GiftTaskPanelCenter giftTaskPanelCenter;
		public static DailyTaskPanelCenter dailyTaskPanelCenter;
		public static AchievePanelCenter achievePanelCenter;
		public static LevelPanelManager levelPanelManager;
		public static LoginGiftManager loginGiftManager;
		public static AddUpChongZhi addUpChongZhi;
		public static DownLoadPanelInit downLoadPanelInit;
		public static HeroHome herohome;
		public static HeroRenderToTexture heroRenderToTexture;
		public static BattleSceneManager battleSceneManager;
		public static BattleSceneNGUI battleSceneNGUI;
		public static CameraFollow zombieCameraFollow;
		public static GameObject zombieBattleCamera;
		private static GameObject _cameraShakeRoot;
		/// <summary>
		/// The rig the battle camera hangs under; the object of the scene's CameraShake when not set.
		/// </summary>
		public static GameObject cameraShakeRoot
		{
			get
			{
				if (_cameraShakeRoot == null && Thinksquirrel.Utilities.CameraShake.instance != null)
				{
					_cameraShakeRoot = Thinksquirrel.Utilities.CameraShake.instance.gameObject;
				}
				return _cameraShakeRoot;
			}
		}
		public static GameObject terrainGo;
		private static GameObject _ngui2DCamera;
		/// <summary>
		/// The camera that draws the NGUI windows; found as the UI camera when not set.
		/// </summary>
		public static GameObject ngui2DCamera
		{
			get
			{
				if (_ngui2DCamera == null)
				{
					_ngui2DCamera = CommonFunction.getUICamera();
				}
				return _ngui2DCamera;
			}
		}
		public static Camera camera;
		private static GameObject _cameraTarget;
		/// <summary>
		/// The point the battle camera turns about; the follow camera's target when not set.
		/// </summary>
		public static GameObject cameraTarget
		{
			get
			{
				if (_cameraTarget == null && zombieCameraFollow != null && zombieCameraFollow.target != null)
				{
					_cameraTarget = zombieCameraFollow.target.gameObject;
				}
				return _cameraTarget;
			}
		}
		public static FollowTarget followTarget;
		public static UIPanel ThreeDTalkPanel;
		public static GameObject ThreeDTalkBG;
		public static UIPanel HpPanel;
		/// <summary>
		/// Objects the tutorial points at, by guide name.
		/// </summary>
		public static Dictionary<string, GameObject> guideGameObject = new Dictionary<string, GameObject>();

		//------引导------
		public static bool isGuid = false;
		public static string guidePreName = string.Empty;

		//------关卡选择与下载------
		public static int CurrentSenceMapID = 0;
		public static int CurrentFocusSceneID = 0;
		public static string currentLevelBtnParent = string.Empty;
		public static string mapIdLevel = string.Empty;
		public static string itemNameLevel = string.Empty;
		public static bool enterGuanQia = false;
		public static bool isFightClick = false;
		/// <summary>
		/// First scene that is not in the package and must be downloaded (the first download set
		/// begins there); scenes from alertScenePanelIDSecond on are in the second set.
		/// </summary>
		public static int nativeStartDownloadSceneID = 4;
		public static int alertScenePanelID = 4;
		public static int alertScenePanelIDSecond = 7;
		public static int currentDownLoadSceneCount = 0;
		/// <summary>
		/// Scenes in the running download; before one starts, all packages (the download panel
		/// keeps the saved loadSceneID within it).
		/// </summary>
		public static int sceneTotal = CsConst.downLoadSceneFirst.Length + CsConst.downLoadSceneSecond.Length;
		public static bool isEndLessDownloadScene = false;
		public static bool isEndLessBack = false;

		//------商城与购买------
		public static BuyType buyTypeGlobal = BuyType.Null;
		public static ShopCategory categoryGlobal;
		/// <summary>
		/// WeaponData.payType of a weapon bought with diamonds (0 is gold).
		/// </summary>
		public static int diamondType = 1;
		public static string currentCode = string.Empty;
		public static int itemPackageId = 0;
		public static int tryOutGunID = 0;
		public static int tuijianGunId = 0;
		public static int guanQiaTuijianGunID = 0;
		public static int currentUnlockHeroId = -1;
		public static int alertSDKMoney = 0;
		/// <summary>
		/// Most money a player may pay in one day.
		/// </summary>
		public static int dailyChargeSX = 500;
		public static int unlockEndlessDiamond = 30;
		public static bool payFlag = false;
		public static bool isNormalBuyMoney = true;
		public static bool recommendGunPop = false;
		public static bool currentYiJiaoPack = false;
		public static bool heroGiftPanelFlag = false;
		public static bool activityGiftPanel = false;
		public static bool showGift = false;
		public static bool recvGiftWin = false;
		public static bool isDailyGift = false;
		public static bool isShowSlotMachine = false;

		//------成就与排行------
		public static int achievePageItemCount = 4;
		public static List<Achievement> achievements = new List<Achievement>();
		public static List<AchieveData> AllShowAchieveItem = new List<AchieveData>();
		public static int rankLaskWeek = 0;

		//------战斗------
		/// <summary>
		/// Seconds the resurrection window counts down.
		/// </summary>
		public static int bornCountDownTime = 10;
		public static float fpsPercent = 30f;
		public static bool lowFPS = false;
		public static bool is25D = false;
		public static bool alwaysInScreen = false;
		public static float[] sinPath;

		//------寻路------
		public static Rect sceneWalkableRange;
		public static Vector2 minGrid;
		public static Vector2 maxGrid;
		public static SimpleSmoothModifier pathSmoothModifier;

		//------配置表: key (as text) -> bean------
		public static HashMap killZombieXMLLMap = new HashMap();
		public static HashMap attackAniXMLMap = new HashMap();
		public static HashMap chatCloudXMLMap = new HashMap();
		public static HashMap shopGoodsListXMLMap = new HashMap();
		public static HashMap stoneLevelXMLMap = new HashMap();
		public static HashMap buildingLevelUpXMLMap = new HashMap();
	}
}
