/*
 * Declares the hero select screen's widgets as public fields, one for each of the 36 names in the
 * node list that the constructor passes to init().
 */
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Hero select screen: the four hero buttons, money, the selected hero's attributes and lock state, and the menu buttons.
	/// </summary>
	public class SelectHeroView : MonoUIInterface
	{
		/// <summary>
		/// Both names are assigned before init() is called, so they are already set when it runs.
		/// </summary>
		public SelectHeroView()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "Coken1&Roy2&Bernard3&Ruby4&btnEgameMoreGame&btnEgameAbout&StartButtonLabel&btnDuiHuanMa&btnExclusiveGift&GiftPointOut&AchievementPointOut&GuangYun&goldNum&diamondNum&HeroATK&HeroCrit&HeroDEF&HeroHP&HeroMSpeed&HeroVolume&HeroName&HeroDescribe&btnShop&btnGun&btnAttribute&btnStart&btnEndLess&btnUnlock&HeroLockTexture&UnLockGet&ShowUnLock&UnLockWhere&CokenLevelNUM&RoyLevelNUM&RubyLevelNUM&BernardLevelNUM";
			_windowName = "SelectHeroView";
			init();
		}

		public UIButton Coken1;
		public UIButton Roy2;
		public UIButton Bernard3;
		public UIButton Ruby4;
		public UIButton btnEgameMoreGame;
		public UIButton btnEgameAbout;
		/// <summary>
		/// StartButtonLabel is a label, not a button, unlike btnStart below.
		/// </summary>
		public UILabel StartButtonLabel;
		public UIButton btnDuiHuanMa;
		public UIButton btnExclusiveGift;
		public UISprite GiftPointOut;
		public UISprite AchievementPointOut;
		public UISprite GuangYun;
		public UILabel goldNum;
		public UILabel diamondNum;
		public UILabel HeroATK;
		public UILabel HeroCrit;
		public UILabel HeroDEF;
		public UILabel HeroHP;
		public UILabel HeroMSpeed;
		public UILabel HeroVolume;
		public UILabel HeroName;
		public UILabel HeroDescribe;
		public UIButton btnShop;
		public UIButton btnGun;
		public UIButton btnAttribute;
		public UIButton btnStart;
		public UIButton btnEndLess;
		public UIButton btnUnlock;
		public UITexture HeroLockTexture;
		public UILabel UnLockGet;
		public UISprite ShowUnLock;
		public UILabel UnLockWhere;
		/// <summary>
		/// These four labels list Ruby before Bernard, unlike the hero buttons above, so pair each
		/// label with its hero by name rather than by position.
		/// </summary>
		public UILabel CokenLevelNUM;
		public UILabel RoyLevelNUM;
		public UILabel RubyLevelNUM;
		public UILabel BernardLevelNUM;
	}
}
