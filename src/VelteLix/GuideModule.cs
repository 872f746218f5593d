/*
 * Runs the NewGuideView tutorial overlay on the top layer. ShowGuide clears the previous step and
 * stores the new GuideParameter. It then schedules guideStartMethodModule to run after 0.5 seconds
 * through BatchManager. That callback finds the target in GameData.guideGameObject, gives it a
 * UIPanel of depth 4000, and shows the window. It then parents guideDesc and animatorContent under
 * the target's GuideCompent offsets and plays a pooled effect's animation. removeGuideTeXiao
 * undoes a step, and showGuidAlert switches to the second panel to show a message with a confirm
 * callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace VelteLix
{
    public class GuideModule : MonoModuleInterface
    {
        private Events _event;
        private NewGuideView _root;
        private GlobalPlayerInfo playerInfo;

        public GameObject animatorContent;
        public GameObject guideDesc;

        //引导弹框
        public GameObject guideOnePanel;
        public GameObject guideTwoPanel;


        private GameObject _go;
        private Animator _animator;
        private UITeXiaoEffect _teXiaoEffect;
        public delegate void NotifyInfoFun(bool timeOut = false);
        /// <summary>
        /// Set by showGuidAlert and cleared after the first YesButton click, so the callback fires
        /// at most once per alert.
        /// </summary>
        private NotifyInfoFun onComfirmFunc;
        private GameUIAnchor gameUIAnchor;
        private GameUIAnchor descUIAnchor;
        /// <summary>
        /// The delayed callback reads whatever value is here when it runs, not necessarily the one
        /// passed when it was scheduled.
        /// </summary>
        private GuideParameter guideParameter;

        /// <summary>
        /// Name of the pooled effect now shown; while it is empty, removeGuideTeXiao does nothing.
        /// </summary>
        private string currentGuidAnimator = string.Empty;

        #region singleton
        private static GuideModule _instance = null;
        public static GuideModule instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = ModuleManager.getModule("NewGuideView", true) as GuideModule;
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
        #endregion

        protected override bool init()
        {
            if (!base.init())
            {
                return false;
            }
            initWindow("NewGuideView");
            _root = (NewGuideView)this.view;
            _root.layer = MonoUIInterface.TopLayer;
            monoInit();
            Debug.Log("GuideModule start");
            return true;
        }


        private void monoInit()
        {
            // Starts with the guide panel visible and the alert panel hidden; showGuidAlert and
            // ShowGuide each swap these.
            GameObjectUtil.show(guideOnePanel);
            GameObjectUtil.hide(guideTwoPanel);

            descUIAnchor = guideDesc.GetComponent<GameUIAnchor>();

            _root.addEvent(_root.YesButton, Events.MOUSE_CLICK, this.yesEvent);
        }


        public void showGuidAlert(NotifyInfoFun onComfirmFunc, string descGuide)
        {
            this.immediatelyShow();
            Debug.Log("~~~~~~~~~~~~showGuidAlert");
            this.onComfirmFunc = onComfirmFunc;
            GameObjectUtil.hide(guideOnePanel);
            GameObjectUtil.show(guideTwoPanel);
            _root.AlertText.text = descGuide;
        }



        private void yesEvent(Events evt)
        {

            if (onComfirmFunc != null)
            {
                Debug.Log("~~~~~~~~~");
                // Passes false for timeOut; clearing the field afterwards means further clicks do
                // nothing until showGuidAlert sets a new callback.
                onComfirmFunc(false);
                onComfirmFunc = null;
            }
        }

        public void ShowGuide(GuideParameter guideCanShu)
        {
            GameObjectUtil.show(guideOnePanel);
            GameObjectUtil.hide(guideTwoPanel);
            guideDesc.SetActive(false);

            Debug.Log("~~~~~~~~~ShowGuide");

            // Only when a previous guide name is recorded and still a key in guideGameObject is
            // its UIPanel destroyed, which undoes the one guideStartMethodModule added.
            if (GameData.guidePreName != string.Empty)
            {

                Debug.Log("~~~~~~~~~GameData.guidePreName:" + GameData.guidePreName);
                //删除之前的引导组件
                if (GameData.guideGameObject.ContainsKey(GameData.guidePreName))
                {

                    GameObject preGuide = GameData.guideGameObject[GameData.guidePreName];
                    if (preGuide != null)
                        Destroy(preGuide.GetComponent<UIPanel>());

                }

            }

            //清楚之前的引导动画
            Animator[] animator = this.animatorContent.GetComponentsInChildren<Animator>();
            // Destroys every GameObject under animatorContent that carries an Animator, including
            // effects left from the last step.
            for (int i = 0; i < animator.Length; i++)
            {
                Destroy(animator[i].gameObject);
            }

            this.guideParameter = guideCanShu;
            // The step itself starts 0.5 seconds later in guideStartMethodModule, whose evt
            // argument is not used.
            BatchManager.instance.addTask(null, this.guideStartMethodModule, 0.5f, true); //延迟显示引导界面
        }

        private void guideStartMethodModule(Events evt)
        {
            // Recorded before the target lookup, so the next ShowGuide clears this name's UIPanel
            // even if this step returns early.
            GameData.guidePreName = guideParameter.guideName;

            string GuideName = guideParameter.guideName;

            string descLabel = guideParameter.descLabel;
            string guideCompent = guideParameter.guideCompent;
            string animatorName = guideParameter.animatorName;
            Debug.Log("~~~~~~~~~~开始引导:" + GuideName);

            // The dictionary indexer throws if GuideName is not a key; only a key mapped to null
            // takes the early return below.
            GameObject guideTarget = GameData.guideGameObject[GuideName];

            if (guideTarget != null)
            {
                guideTarget.AddComponent<UIPanel>();
                guideTarget.GetComponent<UIPanel>().depth = 4000;
                guideTarget.SetActive(false);
                guideTarget.SetActive(true);

            }
            else
            {
                return;
            }

            immediatelyShow();

            StartCoroutine(this.guideDelay());
            _root.descLabel.text = descLabel;
            Debug.Log("~~~~~~~~~~_root.descLabel.text:" + _root.descLabel.text + "      " + descLabel);
            if (guideDesc == null)
            {
                Debug.Log("guideDesc is null");
            }
            if (guideDesc == null)
            {
                Debug.Log("guideDesc is null");
            }
            if (guideTarget == null)
            {
                Debug.Log("guideTarget is null");
            }
            if (guideTarget.GetComponent<GuideCompent>() == null)
            {
                Debug.Log("guideTarget.GetComponent<GuideCompent>() is null");
            }


            // guideDesc becomes a child of the target's offsetGameObjectOne and is reset to unit
            // scale, zero rotation and zero position, so the description sits exactly at that
            // offset.
            guideDesc.transform.parent = guideTarget.GetComponent<GuideCompent>().offsetGameObjectOne.transform;
            guideDesc.transform.localScale = Vector3.one;
            guideDesc.transform.localRotation = Quaternion.Euler(Vector3.zero);
            guideDesc.transform.localPosition = Vector3.zero;

            guideDesc.SetActive(false);
            guideDesc.SetActive(true);

            // The effect prefab, the animation state and the scale all come from the stored
            // GuideParameter.
            showTeXiao(guideCompent, animatorName, guideTarget, guideParameter.scale);

        }


        IEnumerator enabledDelay(GameObject go)
        {
            go.SetActive(false);
            Debug.Log("~~~~~~~~~~~1");
            yield return new WaitForSeconds(1f);
            Debug.Log("~~~~~~~~~~~2");

            go.SetActive(true);
        }

        IEnumerator guideDelay()
        {

            yield return new WaitForSeconds(0.1f);
        }


        private void showTeXiao(string guideCompent, string guideAnimationName, GameObject guideTarget, Vector3 scale)
        {
            currentGuidAnimator = guideCompent;

            // Spawns the effect from GamePool by name, parents it under animatorContent with the
            // step's scale, then moves animatorContent under the target's offsetGameObjectTwo with
            // its transform reset.
            _go = spawnHpNumber(guideCompent);

            if (_go != null)
            {
                Debug.Log("_go is not null");
                _go.transform.parent = animatorContent.transform;
                _go.transform.localScale = scale;

                animatorContent.transform.parent = guideTarget.GetComponent<GuideCompent>().offsetGameObjectTwo.transform;
                animatorContent.transform.localScale = Vector3.one;
                animatorContent.transform.localRotation = Quaternion.Euler(Vector3.zero);
                animatorContent.transform.localPosition = Vector3.zero;
                _teXiaoEffect = _go.GetComponent<UITeXiaoEffect>();
            }

            _animator = _teXiaoEffect.animator;
            if (_animator != null)
            {
                // Plays the animation state named by the step's animatorName.
                _animator.Play(guideAnimationName);
            }

        }

        public void removeGuideTeXiao()
        {
            if (currentGuidAnimator != string.Empty)
            {
                // Finds the effect by currentGuidAnimator plus the (Clone) suffix Unity gives
                // instantiated copies, and returns it to the pool.
                GamePool.despawn(GameObject.Find(currentGuidAnimator + "(Clone)"));
                currentGuidAnimator = string.Empty;

                // Moves guideDesc and animatorContent back under this module so they are not left
                // attached to the guided object.
                guideDesc.transform.parent = this.gameObject.transform;
                animatorContent.transform.parent = this.gameObject.transform;
                immediatelyHide();
            }

        }
        GameObject spawnHpNumber(string guideCompent)
        {
            GameObject _go = null;
            _go = GamePool.spawn(guideCompent, true);
            return _go;
        }


        private void closeClick(Events evt)
        {
            immediatelyHide();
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
        /// show and hide both call the base immediate variants, so this window never uses the base
        /// transitions.
        /// </summary>
        public override void show()
        {
            base.immediatelyShow();
        }
        public override void hide()
        {
            base.immediatelyHide();

        }
    }
}
