namespace VelteLix
{
	/// <summary>
	/// 游戏常量: fixed numbers and switches of the game, and a few values a scene sets at run time.
	/// </summary>
	public class GameConstants
	{
		//------版本与发布------
		/// <summary>
		/// Last day this build may be played; after it the main menu asks for an update.
		/// </summary>
		public static readonly string GameEndDate = "2016-06-30";
		/// <summary>
		/// Last day the promotion dialog opens at start.
		/// </summary>
		public static readonly string ActivityEndDate = "2016-05-31";
		/// <summary>
		/// The game runs on an Android phone and may call its Java side (billing, phone info).
		/// </summary>
		public static bool StartAndroid = true;
		public static readonly bool UnLockAllScene = false;
		public static readonly bool GuideDisabled = false;

		//------屏幕------
		/// <summary>
		/// Size of the screen the UI was laid out for.
		/// </summary>
		public static readonly float normalScreenW = 960f;
		public static readonly float normalScreenH = 640f;

		//------战斗------
		/// <summary>
		/// Most zombies alive at once; SpawnMaxZombieManager raises it as the battle goes on.
		/// </summary>
		public static int maxExistZombieNum = 10;
		/// <summary>
		/// Seconds a level may last before it fails.
		/// </summary>
		public static readonly float GameMaxTime = 600f;
		/// <summary>
		/// Bullets at this speed or faster hit by ray at once instead of flying.
		/// </summary>
		public static readonly float RayBulletMinSpeed = 40f;
		/// <summary>
		/// Zombies walking faster than this use their run animation.
		/// </summary>
		public static readonly float zombieRunSpeed = 2f;
		/// <summary>
		/// Degrees of the fan an attack hits when its animation has no own setting.
		/// </summary>
		public static readonly float maxLookAtAngle = 60f;
		/// <summary>
		/// How close a follower must come to a path node before it heads for the next one.
		/// </summary>
		public static readonly float minDistance = 0.5f;
		public static readonly int DefaultGunID = 11;
		/// <summary>
		/// Seconds of the opening camera animation on the first battle.
		/// </summary>
		public static readonly int FirstPlayBattleTime = 45;
		/// <summary>
		/// Maps on which a dead player may be helped back up.
		/// </summary>
		public static readonly int[] HelpDeadExistMapID = { 101, 102 };

		//------寻路网格------
		/// <summary>
		/// Width of one path cell, set by AStarManager when a scene's grid is built.
		/// </summary>
		public static float cellWidth = 1f;
		public static float bigCellWidth = 4f;
		/// <summary>
		/// Longer side of the big grid, set from the scene's walkable area.
		/// </summary>
		public static float bigSceneWidth = 100f;
		public static readonly float pathGridRows = 100f;
		/// <summary>
		/// Layer of the ground that can be walked on, the road.
		/// </summary>
		public static readonly int walkableLayer = UnityEngine.LayerMask.NameToLayer("Road");
		public static readonly int CameraPerspective = 1;

		//------商城与奖励------
		public static readonly int DailyLuckyWheelMaxCount = 3;
		public static readonly int DownloadDiamond = 20;
		public static readonly int UnLockMapBaseDiamond = 10;

		//------统计渠道------
		public static readonly int UMGamePayMobileID = 5;
		public static readonly int UMGamePayUnicomID = 6;
		public static readonly int UMGamePayEgameID = 7;
	}
}
