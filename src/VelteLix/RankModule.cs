/*
 * Shows a fight-power ranking window built on NGUI. Each show binds the close button and sends a
 * rankHandler request. refreshSkillItemList then rebuilds the scroll view with one row per
 * FightRankBean, filling in index, fight power and nickname and binding each row's check button.
 * Rows come from GamePool, and createRankListItem finds their widgets by child name. The singleton
 * is constructed on first access.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;

namespace VelteLix
{
    /// <summary>
    /// 排行榜
    /// </summary>
    public class RankModule : ModuleInterfaceNGUI
    {
        private static RankModule _instance;

        private RankView _root;

        private NGUIScrollView _scrollView;//菜单条

        private List<RankItemBean> _gridBeanList;//格子数据列表

        private Dispatcher.Method _backMethod;
        public RankModule()
        {
            init();
        }

        public static RankModule instance
        {
            get
            {
                if (_instance == null)
                {
                    // The constructor runs init, so the window and scroll view exist as soon as
                    // the instance does.
                    _instance = new RankModule();
                }
                return _instance;
            }
        }

        private void init()
        {
            initWindow("RankView");
            _root = (RankView)view;
            _root.layer = NUIInterface.MiddleLayer;
            animationShow = true;

            _scrollView = new NGUIScrollView(_root.Grid, false);
            _scrollView.addElement("RankListItem");

            _gridBeanList = new List<RankItemBean>();


        }

        public void show(Dispatcher.Method method)
        {
            _backMethod = method;
            show();
        }

        public override void show()
        {
            base.show();
            _root.addEvent(_root.CloseButton, Events.MOUSE_CLICK, closeClick);
            queryRank();
        }

        public void checkTaskHandler()
        {


        }



        private void queryRank()
        {
            RankSendBean sendBean = new RankSendBean();

            sendBean.cmd = "rankHandler";

            send(sendBean);
        }

        public void refreshSkillItemList(List<FightRankBean> fightRankList)
        {
            RankItemBean gridItem = null;
            FightRankBean fightRankBean = null;
            // clear empties only the scroll view. _gridBeanList keeps the beans from earlier
            // refreshes.
            clear();
            for (int i = 0; i < fightRankList.Count; i++)
            {
                fightRankBean = fightRankList[i];
                gridItem = createRankListItem();
                if (gridItem == null)
                {
                    continue;
                }
                _scrollView.addElement(gridItem.go);
                _root.addGoEvent(gridItem.checkButton.gameObject, Events.MOUSE_CLICK, gridItemClick);
                // The index comes from list position, so the first entry shows 1.
                gridItem.index.text = (i + 1).ToString();
                gridItem.fightPower.text = fightRankBean.fighting.ToString();
                gridItem.nickName.text = fightRankBean.nickName;
                gridItem.uid = fightRankBean.uid;
            }
        }

        /// <summary>
        /// Creation stops at the first missing child and returns the bean with the later widget
        /// fields left null. The bean is added to _gridBeanList only once its GameObject is
        /// non-null.
        /// </summary>
        private RankItemBean createRankListItem()
        {
            RankItemBean gridItem = new RankItemBean();


            GameObject go = GamePool.instance.createGameObject("RankListItem", true, null);
            gridItem.go = go;
            if (gridItem.go == null)
            {
                UnityEngine.Debug.Log("go is null");
                return gridItem;
            }
            GameObjectUtil.show(gridItem.go);

            _gridBeanList.Add(gridItem);
            GameObject temp = GameObjectUtil.findChild(go, "RankBG");
            if (temp == null)
            {
                UnityEngine.Debug.Log("RankBG is null");
                return gridItem;
            }
            UISprite sprite = temp.GetComponent<UISprite>();
            gridItem.rankBG = sprite;

            temp = GameObjectUtil.findChild(go, "IndexLabel");
            if (temp == null)
            {
                UnityEngine.Debug.Log("IndexLabel is null");
                return gridItem;
            }
            UILabel label = temp.GetComponent<UILabel>();
            gridItem.index = label;

            temp = GameObjectUtil.findChild(go, "FightPower");
            if (temp == null)
            {
                UnityEngine.Debug.Log("FightPower is null");
                return gridItem;
            }
            label = temp.GetComponent<UILabel>();
            gridItem.fightPower = label;

            temp = GameObjectUtil.findChild(go, "NickName");
            if (temp == null)
            {
                UnityEngine.Debug.Log("NickName is null");
                return gridItem;
            }
            label = temp.GetComponent<UILabel>();
            gridItem.nickName = label;

            temp = GameObjectUtil.findChild(go, "CheckButton");
            if (temp == null)
            {
                UnityEngine.Debug.Log("CheckButton is null");
                return gridItem;
            }
            UIImageButton button = temp.GetComponent<UIImageButton>();
            gridItem.checkButton = button;
            return gridItem;
        }

        /// <summary>
        /// A linear search for the bean whose check button is the clicked object. It stops at the
        /// first match. Without a match, gridItem ends as the last list entry, or null if the list
        /// is empty.
        /// </summary>
        private void gridItemClick(Events evt)
        {
            if (evt == null || evt.data == null)
            {
                return;
            }
            GameObject go = (GameObject)evt.data.get("go");

            RankItemBean gridItem = null;
            for (int i = 0; i < _gridBeanList.Count; i++)
            {
                gridItem = _gridBeanList[i];
                if (gridItem == null)
                {
                    continue;
                }
                if (gridItem.checkButton.gameObject == go)
                {
                    break;
                }
            }

            if (gridItem == null)
            {
                return;
            }
        }

        private void clear()
        {
            _scrollView.clear();
        }



        private void closeClick(Events evt)
        {
            // Hero rotation is turned back on before the window hides.
            if (GameData.eventHandleFunction != null)
            {
                GameData.eventHandleFunction.SetActiveRotate(true);
            }
            hide();
        }



        public override void hide()
        {
            base.hide();

        }
    }

    /// <summary>
    /// Per-row widget references plus the row's uid, filled in by refreshSkillItemList.
    /// </summary>
    [ProtoContract]
    public class RankItemBean
    {
        public GameObject go;

        public UISprite rankBG;

        public UILabel index;

        public UILabel fightPower;

        public UILabel nickName;

        public UIImageButton checkButton;

        public string uid;
    }


}
