/*
 * Drives the weekly ranking window, which has a ranking tab and a reward tab. InitRankingItem
 * rebuilds the list rows from server data, fills in the player's own scores and rank, and records
 * whether the claim button may stay visible. The claim button sends a getRankGift request, and
 * giveRankGift applies the server's answer. The singleton is created lazily through ModuleManager
 * and cleared in OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VelteLix
{
    public class RankListModule : MonoModuleInterface
    {
        private static RankListModule _instance = null;
        private Events _event;

        private RankingListView _root;

        public UnityEngine.GameObject RankGiftView;
        public UnityEngine.GameObject RankView;

        private GlobalPlayerInfo playerInfo;//玩家信息

        /// <summary>
        /// Set to true when the last InitRankingItem received isGetGift "N". While it is false,
        /// opening the reward tab hides the claim button.
        /// </summary>
        private bool isGetRandGift = false;

        public RankListModule()
            : base()
        {

        }

        public static RankListModule instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = ModuleManager.getModule("RankingListView", true) as RankListModule;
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
            if (!base.init())
            {
                return false;
            }

            initWindow("RankingListView");
            _root = (RankingListView)view;
            _root.layer = MonoUIInterface.MiddleLayer;

            monoInit();
            Debug.Log("RankListModule start");
            return true;
        }
        private void monoInit()
        {
            //初始化各种按钮
            CommonFunction.ChangeButtonStatus(_root.btnRank, "selectCard_newUp");
            CommonFunction.ChangeButtonStatus(_root.btnRankGift, "selectCard_new");

            _root.addEvent(_root.btnClose, Events.MOUSE_CLICK, closeClick);
            _root.addEvent(_root.btnRankGift, Events.MOUSE_CLICK, btnRankGiftClick);
            _root.addEvent(_root.btnRank, Events.MOUSE_CLICK, btnRankClick);
            _root.addEvent(_root.btnGift, Events.MOUSE_CLICK, getRankGiftToServer);
        }

        public void InitRankingItem(List<ScoreRankBean> datas,string score,string rank,string isGetGift)
        {
            Transform injectScripts = _root.UIGridRankItem.transform;
            if (injectScripts == null)
            {
                Debug.Log("InitRankingItem UIGridRankItem is null, name:" + this.gameObject.name);
                return;
            }

            // Children are destroyed immediately so childCount drops on each pass. A deferred
            // Destroy would leave the count unchanged and the loop would never end.
            while (injectScripts.childCount > 0)
            {
                GameObject.DestroyImmediate(injectScripts.GetChild(0).gameObject);
            }

            ItemDisplayOrHide itemDisplay = _root.UIGridRankItem.GetComponent<ItemDisplayOrHide>();
            itemDisplay.items = new List<GameObject>();
            Debug.Log("根据服务器返回数据初始化排行榜"+"+当前排行榜数据量："+datas.Count+" name:"+this.gameObject.name);
            // i counts only non-null entries, so ranks stay consecutive. For example, datas [A,
            // null, B] gives ranks 1 and 2.
            int i = 0;

            ScoreRankBean scoreRankBean = null;
            for (int j = 0; j < datas.Count;j++ )
            {
                scoreRankBean = datas[j];
                if(scoreRankBean != null)
                {
                    RankingData data = new RankingData();
                    data.RankingId = i + 1;
                    data.PlayerName = scoreRankBean.nickName;
                    // RankGiftDatas is indexed by the same i, so it needs at least as many entries
                    // as there are non-null rows.
                    data.DiamondCount = StaticGameData.RankGiftDatas[i].diamond.ToString();
                    data.KillPoint = scoreRankBean.score.ToString();

                    GameObject go = GamePool.instance.createGameObject("RankListItem", true, null);
                    GameObjectUtil.show(go);
                    // The post-increment names the row with the old i, then i becomes the rank.
                    // The y position is therefore -56 × (rank − 1); rank 3 sits at -112.
                    go.name = "RankingItem" + i++;
                    go.transform.parent = injectScripts;
                    itemDisplay.items.Add(go);
                    go.transform.localPosition = new Vector3(0f, -56 * (i - 1), -10f);
                    go.transform.localRotation = new Quaternion(0, 0, 0, 0);
                    go.transform.localScale = new Vector3(1f, 1f, 1f);

                    RankingItemCenter comp = go.GetComponent<RankingItemCenter>();
                    RankingDataToItem(comp, data,rank);
                }
            }

            // A positive last-week rank looks up its reward at index rank − 1; rank 1 uses
            // RankGiftDatas[0]. Otherwise the "isRank" text and a diamond count of 0 are shown.
            if(GameData.rankLaskWeek > 0)
            {
                _root.rankLable.text = GameData.rankLaskWeek.ToString();
                _root.diamondLable.text = StaticGameData.RankGiftDatas[GameData.rankLaskWeek - 1].diamond.ToString();
            }
            else
            {
                _root.rankLable.text = StaticGameScripts.GetSceneScript("RankingPanel").GetScript("isRank");
                _root.diamondLable.text = "0";
            }
            _root.Lab_Highest_Num.text = PlayerStoreData.Instance.SelectedChar.endlessRecord.points.ToString();
            _root.Lab_ThisWeek_Num.text = score;
            // A rank of "N" shows the "isRank" text instead of a number.
            if (rank == "N" || rank.Equals("N"))
            {
                _root.Lab_MyPanking_Num.text = StaticGameScripts.GetSceneScript("RankingPanel").GetScript("isRank");
            }
            else
            {
                _root.Lab_MyPanking_Num.text = rank;
            }
            if (isGetGift == "N")
            {
                isGetRandGift = true;
            }
            else
            {
                isGetRandGift = false;
            }
        }

        private void RankingDataToItem(RankingItemCenter ranking,RankingData data,string rank)
        {
            // The top three ranks get a place sprite and an empty number label. Any other rank
            // hides the sprite and shows its number as text.
            switch (data.RankingId.ToString())
            {
                case "1":
                    {
                        ranking.RankingPic.spriteName = "firstplace";
                        ranking.SettingShowWord(ranking.RankingId,string.Empty);
                         break;
                    }
                case "2":
                    {
                        ranking.RankingPic.spriteName = "secondplace";
                        ranking.SettingShowWord(ranking.RankingId, string.Empty);
                        break;
                    }
                case "3":
                    {
                        ranking.RankingPic.spriteName = "thirdplace";
                        ranking.SettingShowWord(ranking.RankingId, string.Empty);
                        break;
                    }
                default:
                    {
                        ranking.RankingPic.enabled = false;
                        ranking.SettingShowWord(ranking.RankingId, data.RankingId.ToString());
                        break;
                    }
            }
            ranking.SettingShowWord(ranking.PlayerName, data.PlayerName);
            ranking.SettingShowWord(ranking.KillPoint, data.KillPoint.ToString());
            ranking.SettingShowWord(ranking.diamondCount, data.DiamondCount);

        }
        // 获取排名奖励
        private void getRankGiftToServer(Events evt)
        {
            // Any exception while building or sending the request is only logged.
            try
            {
                UnityEngine.Debug.Log("getRankGiftToServer");
                GetRankGiftSendBean getrankgiftsendbean = new GetRankGiftSendBean();
                getrankgiftsendbean.cmd = "getRankGift";
                getrankgiftsendbean.deviceID = GameData.DeviceID;
                GameData.socket.send(getrankgiftsendbean);

            }
            catch (Exception error)
            {
                UnityEngine.Debug.Log(error.Message + "\n" + error.StackTrace);
            }
        }
        // 接收服务器发的排名奖励
        public void giveRankGift(int diamondCount,string isGetGift)
        {
            // Diamonds are added and the claim button hidden only for "N". Any other value leaves
            // everything unchanged.
            if (isGetGift == "N")
            {
                PlayerStoreData.Instance.Diamond += diamondCount;
                CommonFunction.ShowSuccess("领取排名奖励成功~", true);
                _root.btnGift.gameObject.SetActive(false);
            }
        }
        private void btnRankClick(Events evt)
        {

            CommonFunction.ChangeButtonStatus(_root.btnRank, "selectCard_newUp");
            CommonFunction.ChangeButtonStatus(_root.btnRankGift, "selectCard_new");
            // RankView and RankGiftView are public fields and must be assigned before either tab
            // is clicked.
            RankView.SetActive(true);
            RankGiftView.SetActive(false);
        }
        private void btnRankGiftClick(Events evt)
        {

            CommonFunction.ChangeButtonStatus(_root.btnRank, "selectCard_new");
            CommonFunction.ChangeButtonStatus(_root.btnRankGift, "selectCard_newUp");
            RankView.SetActive(false);
            RankGiftView.SetActive(true);
            // The claim button is only ever hidden here, never shown again.
            if (!isGetRandGift)
            {
                _root.btnGift.gameObject.SetActive(false);
            }
        }


        private void closeClick(Events evt)
        {

            // Closing also turns the hero rotation back on through GoWorkRotateHero.
            hide();
            GoWorkRotateHero();
        }
        
        private void GoWorkRotateHero()
        {
            if (GameData.eventHandleFunction != null)
            {
                GameData.eventHandleFunction.SetActiveRotate(true);
            }
        }

        public override void show()
        {
            base.show();
        }

        public override void hide()
        {
            base.hide();


        }
    }
}
