/*
 * Drives the GiftTaskView window as a lazily created singleton that lists gift packages and sells
 * them for diamonds. On init it lays out gift-switch buttons the same way as FirstChongZhiModule
 * and wires them to the other gift windows. It then builds one pooled GiftPackageItem for each
 * entry in StaticGameData.ItemPackList whose ItemID is below 2113. A buy click reads the
 * GiftItemCenter of the clicked button's parent and stores its ItemID in GameData.itemPackageId.
 * It then opens the money purchase panel or calls buyItemSuccess, which looks the package up again
 * by that shared id, deducts its price and grants its contents.
 */
using UnityEngine;
using System.Collections.Generic;

namespace VelteLix
{
	public class GiftTaskModule : MonoModuleInterface
	{
		private Events _event;
		private GiftTaskView _root;
		private GlobalPlayerInfo playerInfo;

        /// <summary>
        /// Items spawned by the last initGiftList, kept so the next call can return them to
        /// GamePool before building a new batch.
        /// </summary>
        private List<GameObject> shopTaskItemListClon;
        /// <summary>
        /// Filtered packages in display order; index i matches the i-th spawned item.
        /// </summary>
        public List<ItemData> charcaterItems;
        /// <summary>
        /// Holds only the GiftItemCenter of the most recently built item.
        /// </summary>
        public GiftItemCenter shoptask;


		#region singleton
		private static GiftTaskModule _instance = null;
		public static GiftTaskModule instance {
			get {
				if (_instance == null) {
					// The as-cast yields null if the module returned for GiftTaskView is of
					// another type.
					_instance = ModuleManager.getModule ("GiftTaskView", true) as GiftTaskModule;
					_instance.init ();
				}
				return _instance;
			}
		}
		
		void Start ()
		{
			init ();
		}
		
		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			_instance = null;
		}
		#endregion

		protected override bool init ()
		{
			if (!base.init ()) {
				return false;		
			}		
			initWindow ("GiftTaskView");
			_root = (GiftTaskView)this.view;
			_root.layer = MonoUIInterface.MiddleLayer;
			// monoInit spawns the list under _root.UIGridGiftItem, so it must run after _root is
			// assigned.
			monoInit ();
			return true;
		}

		private void monoInit ()
		{
            checkBtn();
            _root.addEvent(_root.Btn_ClosePanel, Events.MOUSE_CLICK, closeClick);
            _root.addEvent(_root.RechageGift, Events.MOUSE_CLICK, showRechargeGiftView);
            _root.addEvent(_root.WenNiGift, Events.MOUSE_CLICK, showWenNiGiftView);
            _root.addEvent(_root.SlayerGift, Events.MOUSE_CLICK, showSlayerGiftView);
            _root.addEvent(_root.LolitaGift, Events.MOUSE_CLICK, showLolitaGiftView);
			// In this file the list is built only here during init, not on each show, so it
			// reflects ItemPackList as it was at that time.
			initGiftList ();
		}



		private  void initGiftList ()
		{
			// Returns the previous batch to the pool so a rebuild does not stack duplicate items
			// under the grid.
			if (shopTaskItemListClon != null) {
				foreach (GameObject obj in shopTaskItemListClon) {
					GamePool.despawn (obj);
				}
				
			}
			
			shopTaskItemListClon = new List<GameObject> ();
			
			charcaterItems = new List<ItemData> ();
			
			List<ItemPackData> itemes = StaticGameData.ItemPackList;
			foreach (ItemPackData data in itemes) {
				// Only packages with ItemID below 2113 are listed: 2112 is shown and 2113 is not.
				if (data.ItemID < 2113)
					charcaterItems.Add (data);
				
				
			}
			for (int i = 0; i < charcaterItems.Count; i++) {
				
				
				
				GameObject ShopTaskItem = GamePool.instance.createGameObject ("GiftPackageItem", true, null);
				GameObjectUtil.show (ShopTaskItem);
				
				if (ShopTaskItem == null) {

					Debug.Log ("ShopTaskItem is null~");
				}

				ShopTaskItem.transform.parent = _root.UIGridGiftItem.transform;
				// Items are stacked 150 units apart going down, all at z -550: item 0 at y 0, item
				// 1 at y -150, item 2 at y -300.
				ShopTaskItem.transform.localPosition = new Vector3 (0, -150 * i, -550);
				ShopTaskItem.transform.localRotation = new Quaternion (0, 0, 0, 0);
				ShopTaskItem.transform.localScale = new Vector3 (1, 1, 1);
				
				if (shopTaskItemListClon != null) {
                    shopTaskItemListClon.Add (ShopTaskItem);
					
				}
             
				shoptask = ShopTaskItem.GetComponent<GiftItemCenter> ();
				

				// BuyItem later reads this data back from the clicked item, so the id used at
				// purchase comes from this entry.
				shoptask.data = charcaterItems [i];
				
				shoptask.ItemName.text = charcaterItems [i].ItemName.ToString ();
				
				shoptask.ItemDescribe.text = charcaterItems [i].ItemDescribe.ToString ();
				
				shoptask.ItemPrice.text = charcaterItems [i].Price.ToString ();
				// The sprite name is built from the ItemID; for example, ItemID 2100 gives
				// bg_2100.
				shoptask.ItemPic.spriteName = "bg_" + charcaterItems [i].ItemID;
				
				// The handler sits on the ItemBuy child, which is why BuyItem looks up
				// GiftItemCenter on the clicked object's parent.
				_root.addGoEvent (shoptask.ItemBuy.gameObject, Events.MOUSE_CLICK, BuyItem);
				Debug.Log (charcaterItems [i].ItemDescribe);
		}
				

       
    }

		//购买物品
		public void BuyItem (Events evt)
		{
            // The clicked object arrives under the key go in the event data. A null object, or a
            // parent without GiftItemCenter, only logs and returns.
            GameObject taskItemGo = (GameObject)evt.data.get ("go");
			
			if (taskItemGo == null) {
				Debug.Log ("AchieveRewardClick click go is null");
				return ;
			}
			
            GiftItemCenter giftItemCenterClick = taskItemGo.transform.parent.GetComponent<GiftItemCenter>();
			if (giftItemCenterClick == null) {
				Debug.Log ("giftItemCenterClick click giftItemCenter is null, " + taskItemGo.transform.parent.name);
				return ;
			}
			
            ItemData data = giftItemCenterClick.data;
			
			Debug.Log ("购买礼包~" + data.ItemID);
			
			// Stored globally because buyItemSuccess reads the package from GameData.itemPackageId
			// instead of taking a parameter.
			GameData.itemPackageId = data.ItemID;
			ItemPackData packData = StaticGameData.getItemPackData (data.ItemID);
			if (packData != null) {
				
				Debug.Log ("packData.truthMoney1:" + packData.truthMoney);
				
				// A strict comparison: with 100 diamonds, a package priced 120 opens the purchase
				// panel with BuyGiftPackage as the buy type, while one priced exactly 100 goes
				// straight to buyItemSuccess.
				if (packData.Price > PlayerStoreData.Instance.Diamond) {
					Debug.Log ("packData.truthMoney2:" + packData.Price);
                    GameData.buyTypeGlobal = BuyType.BuyGiftPackage;
					
					CommonFunction.showMoneyPurchasePanel (true);
					
				} else {
					
					Debug.Log ("packData.truthMoney3:" + packData.Price);

					buyItemSuccess ();

				}
				
			}

		}

        //显示礼包界面
        private void showRechargeGiftView(Events evt)
        {
            immediatelyHide();
            // FirstChongZhiModule can open this module again through its Gift button, so the two
            // windows swap back and forth.
            FirstChongZhiModule.instance.immediatelyShow();
   
        }
        //文妮
        private void showWenNiGiftView(Events evt)
        {
            immediatelyHide();
            CommonFunction.ShowRenderTextureRole(4, 52, true);
            WenNiGiftModule.instance.immediatelyShow();

        }

        //屠戮天使
        private void showSlayerGiftView(Events evt)
        {
            immediatelyHide();
            CommonFunction.ShowRenderTextureRole(3, 31, true);
            SlayerGiftModule.instance.immediatelyShow();
        }

        //萝莉御座
        private void showLolitaGiftView(Events evt)
        {
            immediatelyHide();
            CommonFunction.ShowRenderTextureRole(2, 41, true);
            LolitaGiftModule.instance.immediatelyShow();
        }

        public string buyItemSuccess()
        {
            CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyPackageSuccess"), true);

            // The package comes from the shared GameData.itemPackageId; an id with no package
            // returns string.Empty before any deduction or grant.
            ItemPackData packData = StaticGameData.getItemPackData(GameData.itemPackageId);

            Debug.Log("GameData.itemPackageId:" + GameData.itemPackageId);
            if (packData != null)
            {
                // Repeats BuyItem's balance check, so a direct call with too few diamonds opens
                // the purchase panel and returns string.Empty without deducting.
                if (packData.Price > PlayerStoreData.Instance.Diamond)
                {
                    GameData.buyTypeGlobal = BuyType.BuyGiftPackage;

                    CommonFunction.showMoneyPurchasePanel(true);
                    return string.Empty;
                }
                else
                {
                    PlayerStoreData.Instance.Diamond -= packData.Price;

                }
            }
            else
            {
                return string.Empty;
            }
           
            foreach (PackElement element in packData.elements)
            {
                // Element ids above 2000 are granted as items with their count; ids of 2000 or
                // less go through BuyGun, which takes no count. For example, id 2001 with num 3
                // calls BuyItem(2001, 3), and id 52 calls BuyGun(52).
                if (element.elemID > 2000)
                {
                    PlayerStoreData.Instance.BuyItem(element.elemID, element.num);
                }
                else
                {
                    PlayerStoreData.Instance.BuyGun(element.elemID);
                }
            }

            // A single save after the deduction and every grant, so the new balance and contents
            // are written in one call.
            PlayerStoreData.Instance.SaveData();

            // Callers get packData.money; BuyItem ignores the return value.
            return packData.money;
        }

      

        private void closeClick(Events evt)
        {
            hide();
            GoWorkRotateHero();
        }


        /// <summary>
        /// 回主页是场景继续旋转
        /// </summary>
        private void GoWorkRotateHero()
        {
            if (GameData.eventHandleFunction != null)
            {
                GameData.eventHandleFunction.SetActiveRotate(true);
            }

        }
        /// <summary>
        /// Applies the same rules as the recharge window to GiftTaskView's own buttons: one pass
        /// over gunPack for ids 52, 31 and 41, then each applicable button is hidden and every
        /// button after it moves 135 left, with activeSelf guards so repeated calls do not move
        /// buttons twice.
        /// </summary>
        public void checkBtn()
        {
            bool HaveWenNi = false;
            bool HaveSlayer = false;
            bool HaveLolita = false;
            List<CharacterArmData> datalist = PlayerStoreData.Instance.gunPack;
            for (int i = 0; i < datalist.Count; i++)
            {
                if (datalist[i].id == 52)
                {
                    HaveWenNi = true;
                }
                if (datalist[i].id == 31)
                {
                    HaveSlayer = true;
                }
                if (datalist[i].id == 41)
                {
                    HaveLolita = true;
                }
            }

            // Hiding all four removable buttons leaves Gift 540 left of its starting x, 135 for
            // each hidden button.
            if (PlayerStoreData.Instance.ShouChongGiftType == 2 && _root.RechageGift.gameObject.activeSelf)
            {

                _root.RechageGift.gameObject.SetActive(false);
                _root.WenNiGift.transform.localPosition = new Vector3(_root.WenNiGift.transform.localPosition.x - 135, _root.WenNiGift.transform.localPosition.y, _root.WenNiGift.transform.localPosition.z);
                _root.SlayerGift.transform.localPosition = new Vector3(_root.SlayerGift.transform.localPosition.x - 135, _root.SlayerGift.transform.localPosition.y, _root.SlayerGift.transform.localPosition.z);
                _root.LolitaGift.transform.localPosition = new Vector3(_root.LolitaGift.transform.localPosition.x - 135, _root.LolitaGift.transform.localPosition.y, _root.LolitaGift.transform.localPosition.z);
                _root.Gift.transform.localPosition = new Vector3(_root.Gift.transform.localPosition.x - 135, _root.Gift.transform.localPosition.y, _root.WenNiGift.transform.localPosition.z);
            }
            if (PlayerStoreData.Instance.charData[3].isLocked == false && HaveWenNi && _root.WenNiGift.gameObject.activeSelf)
            {

                _root.WenNiGift.gameObject.SetActive(false);
                _root.SlayerGift.transform.localPosition = new Vector3(_root.SlayerGift.transform.localPosition.x - 135, _root.SlayerGift.transform.localPosition.y, _root.SlayerGift.transform.localPosition.z);
                _root.LolitaGift.transform.localPosition = new Vector3(_root.LolitaGift.transform.localPosition.x - 135, _root.LolitaGift.transform.localPosition.y, _root.LolitaGift.transform.localPosition.z);
                _root.Gift.transform.localPosition = new Vector3(_root.Gift.transform.localPosition.x - 135, _root.Gift.transform.localPosition.y, _root.WenNiGift.transform.localPosition.z);
            }
            if (PlayerStoreData.Instance.charData[2].isLocked == false && HaveSlayer && _root.SlayerGift.gameObject.activeSelf)
            {

                _root.SlayerGift.gameObject.SetActive(false);
                _root.LolitaGift.transform.localPosition = new Vector3(_root.LolitaGift.transform.localPosition.x - 135, _root.LolitaGift.transform.localPosition.y, _root.LolitaGift.transform.localPosition.z);
                _root.Gift.transform.localPosition = new Vector3(_root.Gift.transform.localPosition.x - 135, _root.Gift.transform.localPosition.y, _root.WenNiGift.transform.localPosition.z);
            }
            if (PlayerStoreData.Instance.charData[1].isLocked == false && HaveLolita && _root.LolitaGift.gameObject.activeSelf)
            {

                _root.LolitaGift.gameObject.SetActive(false);
                _root.Gift.transform.localPosition = new Vector3(_root.Gift.transform.localPosition.x - 135, _root.Gift.transform.localPosition.y, _root.WenNiGift.transform.localPosition.z);
            }

        }

		
		
		public override void show ()
		{
			
			base.show ();
			selfShow ();
		}
		
		public override void immediatelyShow ()
		{
			
			base.immediatelyShow ();
			selfShow ();
		}
		
		private void selfShow ()
		{
			// Skips the refresh when a show happens before init has set _root.
			if (_root != null) {
				checkBtn ();
			} 
		}
		
		public override void hide ()
		{
			
			base.hide ();
		}

	}
}
