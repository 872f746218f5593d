/*
 * Runs the in-battle gun switching window. show() collects the selected character's weapons that
 * the player owns, destroys the item objects from the last showing, and creates one
 * BattleGunShopItem per owned gun under the grid if there are at least two. Each item's change
 * button goes to changeClick, which equips that gun, swaps the weapon model, and closes the
 * window. Closing unpauses the battle, and time is frozen once the view has finished showing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using VelteLix;
using JsonFx.Json;
/// <summary>
/// Description:战斗关卡商城界面
/// Time:2013/12/05 
/// </summary>
///
namespace VelteLix
{
	public class BattleGunShopMonoModule : MonoModuleInterface
	{		
		
		private Events _event;
		
		private  BattleGunShopMonoView _root;
		
		List<WeaponData> haveGunList = null;
		List<WeaponData> allGunList = null;
		
		List<GameObject> shopTaskGunListClon;
		
		private BattleSceneManager sceneManager;
		
		private static BattleGunShopMonoModule _instance = null;
		public static BattleGunShopMonoModule instance { 
			get {
				if(_instance == null)
				{
					_instance = ModuleManager.getModule("BattleGunShopMonoView") as BattleGunShopMonoModule;
					_instance.init();
				}
				return _instance;
			}
        }
		
		void Start()
		{
			init();
		}
		
		protected override void OnDestroy()
		{
			base.OnDestroy();
			_instance = null;
		}
		
		
		protected override bool init()
		{
			if(!base.init())
			{
				return false;
			}
			
			initWindow("BattleGunShopMonoView");
			
			_root = view as BattleGunShopMonoView ;
			_root.layer = (int)MonoUIInterface.MiddleLayer +1;
			
			// Clicking the background closes the window.
			_root.addEvent(_root.BG,Events.MOUSE_CLICK,closeClick);
			return true;
		}
		
		/// <summary>
		/// 关闭按钮
		/// </summary>
		void closeClick(Events evt)
		{
			// Unpauses the battle before hiding.
			SceneManager.PauseGame(false, 0);
			hide();
		}
		
		public override void show()
		{
			Debug.Log("Show BattleShopMonoView");
			// viewShowComplete removes this listener, so it does not pile up across shows.
			addEventListener(Events.VIEW_SHOW_COMPLETE, viewShowComplete);
			base.show();

			haveGunList = new List<WeaponData>();
			allGunList = StaticGameData.GetCharacterWeaponData(PlayerStoreData.Instance.selectedCharID);
			
			for (int i = 0; i < allGunList.Count; i++) {
				WeaponData weapon = allGunList[i];
				// A weapon counts as owned when PlayerStoreData returns a gun record for its id.
				CharacterArmData arm = PlayerStoreData.Instance.GetGun(weapon.id);
				if (arm != null) {
					haveGunList.Add(weapon);
				}
			}
			
			// Destroys the items from the last showing so that repeated shows do not stack
			// duplicates.
			if (shopTaskGunListClon != null) {
				foreach (GameObject go in shopTaskGunListClon)
				{
					GameObject.Destroy(go);
				}
			}
			shopTaskGunListClon = new List<GameObject>();
			
			// With fewer than two owned guns the view is still shown, but no items are created.
			if (haveGunList.Count < 2) return ;
			
			for (int i = 0; i < haveGunList.Count; i++)
			{
				GameObject battleGunShopItem = GamePool.instance.createGameObject("BattleGunShopItem",true);
		    	GameObjectUtil.show(battleGunShopItem);
		    	battleGunShopItem.transform.parent = _root.UIGridShop.transform;
		    	// Items sit 240 units apart starting at x = -500: -500, -260, -20, 220 for four
		    	// guns.
		    	battleGunShopItem.transform.localPosition = new Vector3(i*240 -500,0,-10);
		    	battleGunShopItem.transform.localRotation = new Quaternion(0,0,0,0);
		    	battleGunShopItem.transform.localScale = new Vector3(1f, 1f, 1f);
		    	
				if (shopTaskGunListClon != null) {
					shopTaskGunListClon.Add(battleGunShopItem);
				}
		    	
		    	BattleGunShopItem shopGunItem = battleGunShopItem.GetComponent<BattleGunShopItem>();
		    	GunListToItem(haveGunList[i],shopGunItem);
			}
		}
		
		private void GunListToItem( WeaponData weaponData,BattleGunShopItem shopGunItem)
		{
			_root.addGoEvent(shopGunItem.changeBtn.gameObject, Events.MOUSE_CLICK, changeClick);
			
			//显示物品ICON
			shopGunItem.weaponData = weaponData;
			shopGunItem.Tu_Item.spriteName = "bg_" + weaponData.modelName;
			// The gun that is already equipped shows the equipment button instead of the change
			// button.
			if(PlayerStoreData.Instance.SelectedChar.outfit.currentGunID != weaponData.id)
			{
				GameObjectUtil.show(shopGunItem.changeBtn.gameObject);
				GameUtil.enabledCollider(shopGunItem.changeBtn.gameObject);
				GameObjectUtil.hide(shopGunItem.equipmentBtn.gameObject);
			}else
			{
				GameObjectUtil.hide(shopGunItem.changeBtn.gameObject);
			    GameObjectUtil.show(shopGunItem.equipmentBtn.gameObject);
			}
		}
		void viewShowComplete(Events evt)
		{
			removeEventListener(Events.VIEW_SHOW_COMPLETE, viewShowComplete);
			// Pauses the game only after the open animation has finished.
			Time.timeScale = 0;
			Debug.Log("viewShowComplete");
		}
		
		void changeClick(Events evt)
		{
			GameObject go = evt.data.get("go") as GameObject;
			if (go == null) {
				Debug.Log("EquipClick click go is null");
				return;
			}
			
			// The clicked object is the change button. Its parent carries the BattleGunShopItem,
			// and either lookup failing just logs and returns.
			BattleGunShopItem gunItem = go.transform.parent.GetComponent<BattleGunShopItem>();
			if (gunItem == null) {
				Debug.Log("EquipClick click shopItem is null, " + go.transform.parent.name);
				return;
			}
			
			// Records the new gun id before CommonFunction swaps the weapon model.
			PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = gunItem.weaponData.id;
			
			GameObject weaponGO = CommonFunction.changeWeapon(gunItem.weaponData.id);
			closeClick(null); // if change weapon, hide shop
		}
		
		public override void hide()
		{
			base.hide();
		}
		
		BattleSceneManager SceneManager
		{
			get {
				if (sceneManager == null) {
					// Found by the scene object name "BattleSceneManager" on first use, then
					// cached.
					sceneManager = GameObject.Find("BattleSceneManager").GetComponent<BattleSceneManager>();
				}
				return sceneManager;
			}
		}
	}
}
