/*
 * Drives one UI window: initWindow binds it to its view object, an optional dimming background and
 * a sound player, then show and hide run the open and close sequences with optional alpha, scale
 * or slide animations. Every initialised window is cached by name in a static map shared by all
 * instances, which hideAll walks and OnDestroy cleans up. Layer changes on the view arrive as
 * SET_LAYER events and keep the background one depth below the view. initWindow must run before
 * show or hide, since both use the view, its panel and the reusable completion event it creates.
 * Completion is announced by dispatching VIEW_SHOW_COMPLETE or VIEW_HIDE_COMPLETE.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

//窗口模块接口类
namespace VelteLix
{
    public class MonoModuleInterface : UnityDispatcher
    {
        public MonoModuleInterface()
        {
            _id = _id + 1;
        }

        /// <summary>
        /// Duration passed to every show and hide tween, and also the delay before the matching
        /// completion callback runs.
        /// </summary>
        private float _aniShowDelay = 0.2f;
        public ViewAnimationType animationType = ViewAnimationType.None;
        /// <summary>
        /// A caller can clear this to skip the animation on the next show only; delayAnimationShow
        /// sets it back to true.
        /// </summary>
        private bool _animationShow = true;
        private string _windowName = string.Empty;
        private int _id = 1000;
        public bool showBG = true;
        /// <summary>
        /// Panel on the view whose alpha the Alpha and Scale animations drive.
        /// </summary>
        private UIPanel _viewPanel;
        /// <summary>
        /// One event reused for both show and hide completion; its type is switched before each
        /// dispatch. Created in initWindow, so show and hide need initWindow first.
        /// </summary>
        private Events _aniEvt;
        //cache窗口模块
        private static HashMap windowMap = new HashMap();

        //重载模块初始化方法,当重载时调用此方法
        protected virtual bool init()
        {
            // Returns true only on the first call, so an override can run its one-time setup by
            // checking the base result.
            if (_isInitModule) return false;
            _isInitModule = true;
            return true;
        }

		public int id
		{
			get{ return _id;}
		}

        protected virtual void OnDestroy()
        {
            // Set first so that queued show or hide completions, which check it, do nothing after
            // destruction.
            _destroyed = true;
            //删除窗口缓存
            windowMap.remove(_windowName);
            Debug.Log("Destroy : " + gameObject.name);
        }
		protected bool destroyed{
			get { return _destroyed; }
		}

        public bool animationShow {
            get { return _animationShow; }
            set { _animationShow = value; }
        }

        private bool _isInitView = false;
        private bool _isInitModule = false;
        private bool _isShow = false;
        private bool _destroyed = false;
        /// <summary>
        /// When true, initWindow leaves an active game object active instead of deactivating it
        /// while the window is not shown.
        /// </summary>
        public bool startShow = false;
        //窗口声音播放器
        private AudioPlayer _audioPlayer;
        public void initWindow(string windowName)
        {
			// A repeated call only re-applies the hide-when-not-shown rule and binds nothing
			// again.
			if (_isInitView)
            {
				if (!isShow && base.gameObject.activeSelf && !startShow)
				{
					gameObject.SetActive(false);
				}
				return;
			}
			_isInitView = true;
			_aniEvt = new Events();
			_windowName = windowName;
			//窗口内部之间通讯器
			initDispatcher();
			// Registers under the window name; a second window with the same name replaces the
			// earlier entry.
			windowMap.put(windowName, this);
			// The view is looked up from the window name through ClassUtil; if that yields nothing
			// the method stops here, leaving the window cached but without view, sound or
			// background.
			_view = (MonoUIInterface) ClassUtil.getClass(windowName);
            if (_view == null)
            {
                Debug.Log(windowName + " view class is null");
                return;
            }
            // Setting the layer dispatches SET_LAYER, but the listener is added on the next line
            // and the background does not exist yet, so this first change is not handled by
            // layerChangeMethod.
            _view.layer = MonoUIInterface.BottomLayer;
            _view.addEventListener(Events.SET_LAYER, layerChangeMethod);
			_audioPlayer = AudioPlayer.getAudioPlayer(_view.gameObject);
			_view.gameObject.transform.localScale = Vector3.one;
			_viewPanel = _view.gameObject.GetComponent<UIPanel>();
			if (showBG)
			{
				// The background is taken from the pool as WindowBlackBG, placed one depth below
				// the view, anchored to the UI camera through its sprite, parented to the camera
				// and kept inactive until the window is shown.
				_blackBG = GamePool.spawn("WindowBlackBG", true);
				if (_blackBG != null)
				{
					_blackBGPanel = _blackBG.GetComponent<UIPanel>();
					_blackBGPanel.depth = _view.layer-1;
					UISprite bgSprite = _blackBG.GetComponentInChildren<UISprite>();
					if (bgSprite != null)
					{
						bgSprite.SetAnchor(CommonFunction.getUICamera(), 0, 0, 0, 0);
					}
					_blackBG.transform.parent = CommonFunction.getUICamera().transform;
					_blackBG.transform.localPosition = Vector3.zero;
					_blackBG.transform.localScale = Vector3.one;
					_blackBG.SetActive(false);
				}
			}
            // Assigns the UI camera to the anchors without refreshing them yet.
            resize(false);
			if (!isShow && base.gameObject.activeSelf && !startShow)
			{
				gameObject.SetActive(false);
			}
            Debug.Log("initWindow complete : " + gameObject.name + " active:" +  gameObject.activeSelf);
        }

        private void layerChangeMethod(Events evt)
        {
            // Keeps the background one depth below the view's new depth, e.g. layer 1003 puts it
            // at 1002, and fades it in again when the window is shown.
            if (showBG && _blackBG != null)
            {
                int layer = (int)evt.data.get("layer");
                _blackBGPanel.depth = layer-1;
                showBlackBG();
            }
        }
        private void showBlackBG()
        {
            // Returns early while the window is not shown, so delayAnimationShow must mark it
            // shown before calling this.
            if (!showBG || _blackBG == null || !isShow)
            {
                return;
            }
            if (!_blackBG.activeSelf)
            {
                _blackBG.SetActive(true);
            }
            // An immediate show sets full alpha at once; otherwise alpha restarts at 0 and fades
            // to 1 over 0.2.
            if (_immediatelyDisplay)
            {
                _blackBGPanel.alpha = 1f;
            }
            else
            {
                _blackBGPanel.alpha = 0f;
                
                TweenAlpha.Begin(_blackBG, 0.2f, 1f);
            }
        }
        private void hideBlackBG()
        {
            if (!showBG || _blackBG == null)
            {
                return;
            }
            // An immediate hide deactivates now; otherwise the fade to 0 runs and deactivation is
            // queued with the same 0.2 as the fade, so the background does not vanish mid-fade.
            if (_immediatelyDisplay)
            {
                _blackBGPanel.alpha = 0f;
                _blackBG.SetActive(false);
            }
            else
            {
                _blackBGPanel.alpha = 1f;

                TweenAlpha.Begin(_blackBG, 0.2f, 0f);
                if (_blackBG.activeSelf)
                {
                    BatchManager.instance.addTask(null, delayHideBlackBG, 0.2f);
                }
            }
        }
        /// <summary>
        /// Runs after the background fade-out queued by hideBlackBG.
        /// </summary>
        private void delayHideBlackBG(Events evt)
        {
            _blackBG.SetActive(false);
        }
        private GameObject _blackBG;
        private UIPanel _blackBGPanel;

        //-------------------------------------------------------------
        ///界面关闭回调函数
        private Dispatcher.Method _backMethod;
        /// <summary>
        /// Handed back to the close callback under the key data; it is not cleared after that call.
        /// </summary>
        private object _backData;

        public Dispatcher.Method backMethod
        {
            get { return _backMethod; }
        }
        public object backData
        {
            get { return _backData; }
        }

        private MonoUIInterface _view;
        public MonoUIInterface view
        {
            get { return _view; }
        }
        public void resize()
        {
            resize(false);
		}
        public void resize(bool flush)
        {
            refreshGameUIAnchor(flush);
        }
		/// <summary>
		/// Walks every descendant returned by GameObjectUtil.getChilds and, for each with a
		/// GameUIAnchor, assigns the UI camera, clears needUpdate and, when flush is true, calls
		/// refresh. If the UI camera is missing it logs and still clears the flags.
		/// </summary>
		private void refreshGameUIAnchor(bool flush){
			GameObject windowGo = _view.gameObject;
            if (windowGo == null) { return; }
            List<GameObject> childList = new List<GameObject>();
            GameObjectUtil.getChilds(childList, windowGo);
            GameObject mainCamera = CommonFunction.getUICamera();
            if (mainCamera == null)
            {
                Debug.Log("uiCamera is null");
            }
            int cLen = childList.Count;
            GameObject childGo;
            for (int i = 0; i < cLen; ++i)
            {
                childGo = childList[i];
                if (childGo == null) { continue; }
                GameUIAnchor ga = childGo.GetComponent<GameUIAnchor>();
                if (ga == null) { continue; }
                if (mainCamera != null)
                {
                    ga.uiCamera = mainCamera.camera;
                }
				ga.needUpdate = false;
				if (flush)
				{
					ga.refresh();
				}
            }
		}
        public GameObject getGO(string strName)
        {
            return null;
        }
        public System.Object getUI(string strName, System.Type type)
        {
            return null;
        }

        //隐藏所有窗口
        public void hideAll()
        {
            // Walks the static cache, so it hides every cached window currently shown, not only
            // this one; null entries are skipped.
            ArrayList keyList = windowMap.getKeyList();
            if (keyList == null || keyList.Count == 0)
            {
                return;
            }
            MonoModuleInterface module = null;
            for (int i = 0; i < keyList.Count; ++i)
            {
                module = (MonoModuleInterface)windowMap.get((string)keyList[i]);
                if (module == null)
                {
                    continue;
                }
                if (module.isShow)
                {
                    module.hide();
                }
            }
        }
        /// <summary>
        /// The callback runs once, when the window is next hidden, receiving an event whose data
        /// holds the given object under the key data.
        /// </summary>
        public virtual void show(Dispatcher.Method method, object data)
        {
            _backMethod = method;
            _backData = data;
			show();
        }
        public virtual void showGameObject(GameObject itemGo)
        {
            if (itemGo != null)
            {
                itemGo.SetActive(true);
            }
        }
        public virtual void hideGameObject(GameObject itemGo)
        {
            if (itemGo != null)
            {
                itemGo.SetActive(false);
            }
        }

        //现实显示对象
        private bool _immediatelyDisplay = false;
        /// <summary>
        /// Skips the show delay, the animation and the background fade.
        /// </summary>
        public virtual void immediatelyShow()
        {
            _immediatelyDisplay = true;
            display();
        }
        public virtual void show()
        {
            _immediatelyDisplay = false;
            display();
        }
        private void display()
        {
            // A hide still animating must not finish after this show and hide the view again.
            BatchManager.instance.removeTask(animationHideComplete);
            // The view is deactivated first so that delayAnimationShow reactivates it from an
            // inactive state even when it was already visible.
            if (_view.gameObject.activeSelf)
            {
                _view.gameObject.SetActive(false);
            }
            // An immediate show runs at once; a normal one is queued on BatchManager with a 0.05
            // delay.
            if (_immediatelyDisplay)
            {
                delayAnimationShow(null);
            }
            else
            {
                BatchManager.instance.addTask(null, delayAnimationShow, 0.05f, true);
            }
        }
        private void delayAnimationShow(Events evt)
        {
            // Marked shown before showBlackBG, which does nothing otherwise.
            _isShow = true;
            _aniEvt.type = Events.VIEW_SHOW_COMPLETE;
            _view.gameObject.SetActive(true);
            if (_audioPlayer != null)
            {
                _audioPlayer.play();
            }
            // Takes the next depth in the view's layer band, so each show normally places this
            // window above windows shown earlier in the same band.
            int layer = _view.displayRefreshLayer();
            if (showBG && _blackBG != null)
            {
                _blackBGPanel.depth = layer-1;
                showBlackBG();
            }
            // Only x and y are reset; z keeps the offset the view's layer setter derived from its
            // layer.
            Vector3 originalPos = _view.gameObject.transform.localPosition;
            originalPos.x = 0f;
            originalPos.y = 0f;
            _view.gameObject.transform.localPosition = originalPos;

            refreshGameUIAnchor(true);
            // Animates only when a type is set, animationShow is true and the show is not
            // immediate.
            if (animationType != ViewAnimationType.None && animationShow && !_immediatelyDisplay)
            {
                float FindW = CommonFunction.ScreenW;
                float FindH = CommonFunction.ScreenH;
                if (animationType == ViewAnimationType.Alpha)
                {
                    _viewPanel.alpha = 0f;
                    TweenAlpha.Begin(_view.gameObject, _aniShowDelay, 1f);
                }
                else if (animationType == ViewAnimationType.Scale)
                {
                    // Scale grows from 0.01 to 1 with a bounce while alpha fades in.
                    _view.gameObject.transform.localScale = Vector3.one*0.01f;
                    _viewPanel.alpha = 0f;

                    TweenAlpha.Begin(_view.gameObject, _aniShowDelay, 1f);
                    UITweener ut = TweenScale.Begin(_view.gameObject, _aniShowDelay, Vector3.one);
                    ut.method = UITweener.Method.BounceIn;
                }
                else if (animationType == ViewAnimationType.Position)
                {
                    // Anchors are paused while the view slides down from ScreenH to 0 and resumed
                    // in animationShowComplete.
                    GameUIAnchor.start = false;
					Vector3 pos = new Vector3(0, FindH, 0);
                    Vector3 oriPos = new Vector3(0, 0, 0);
                    _view.gameObject.transform.localPosition = pos;
                    TweenPosition.Begin(_view.gameObject, _aniShowDelay, oriPos);
                }
                // Completion is queued for the same duration as the tweens.
                BatchManager.instance.addTask(null, animationShowComplete, _aniShowDelay, true);
            }
            else
            {
                // Without an animation the final scale and alpha are set directly and completion
                // dispatches at once.
                _view.gameObject.transform.localScale = Vector3.one;
				_viewPanel.alpha = 1f;
				dispatch(_aniEvt);
            }
            // Restores the default, so a false value set by a caller affects only this one show.
            animationShow = true;
        }

        private void animationShowComplete(Events evt)
        {
            // Skips when the window was destroyed or its view is gone while the task was queued.
            if (_destroyed || _view == null || _view.gameObject == null) { return; }
            GameUIAnchor.start = true;
            refreshGameUIAnchor(true);
            dispatch(_aniEvt);
        }

        public virtual void immediatelyHide()
        {
            _immediatelyDisplay = true;
            notDisplay();
        }
        public virtual void hide()
        {
            _immediatelyDisplay = false;
            notDisplay();
        }
        private void notDisplay()
        {
            // The reused event is switched to hide completion before either path can dispatch it.
            _aniEvt.type = Events.VIEW_HIDE_COMPLETE;
            if (_audioPlayer != null)
            {
                _audioPlayer.stop();
            }
            // On the animated path isShow stays true until animationHideComplete runs after the
            // tween.
            if (animationType != ViewAnimationType.None && !_immediatelyDisplay)
            {
                float FindW = CommonFunction.ScreenW; 
                float FindH = CommonFunction.ScreenH; 
                if (animationType == ViewAnimationType.Alpha)
                {
					_viewPanel.alpha = 1f;
					TweenAlpha.Begin(_view.gameObject, _aniShowDelay, 0f); 
                }
                else if (animationType == ViewAnimationType.Scale)
                {
					_view.gameObject.transform.localScale = Vector3.one;
					_viewPanel.alpha = 1f;

					TweenAlpha.Begin(_view.gameObject, _aniShowDelay, 0f); 
                    TweenScale.Begin(_view.gameObject, _aniShowDelay,  Vector3.one * 0.01f);
                }
                else if (animationType == ViewAnimationType.Position)
                {
                    // Slides from 0 up to ScreenH with anchors paused; animationHideComplete
                    // resumes them.
                    GameUIAnchor.start = false;
                    Vector3 oriPos = new Vector3(0, 0, 0);
                    Vector3 overPos = new Vector3(0, FindH, 0);
                    _view.gameObject.transform.localPosition = oriPos;
                    TweenPosition.Begin(_view.gameObject, _aniShowDelay, overPos);
                }
                BatchManager.instance.addTask(null, animationHideComplete, _aniShowDelay, true);
            }
            else
            {
                // Without animation the view is deactivated, x and y reset and the window marked
                // hidden before completion is dispatched.
                _view.gameObject.SetActive(false);

                Vector3 originalPos = _view.gameObject.transform.localPosition;
                originalPos.x = 0f;
                originalPos.y = 0f;
                _view.gameObject.transform.localPosition = originalPos;
                _isShow = false;
                dispatch(_aniEvt);
            }
            if (showBG && _blackBG != null)
            {
                hideBlackBG();
            }
            // The close callback runs right away, before any hide animation ends, and is cleared
            // so it fires once per show(method, data).
            if (_backMethod != null)
            {
                Events evt = new Events();
                evt.data.put("data", _backData);
                _backMethod(evt);
                _backMethod = null;
            }
        }

        private void animationHideComplete(Events evt)
        {
            // Same guard as animationShowComplete.
            if (_destroyed || _view == null || _view.gameObject == null) { return; }
            GameUIAnchor.start = true;
            _view.gameObject.SetActive(false);

            Vector3 originalPos = _view.gameObject.transform.localPosition;
            originalPos.x = 0f;
            originalPos.y = 0f;
            _view.gameObject.transform.localPosition = originalPos;
            _isShow = false;
            dispatch(_aniEvt);
        }
        public bool isShow
        {
            get { return _isShow; }
        }

        /// <summary>
        /// Null orders are ignored; others go to the shared GameData socket.
        /// </summary>
        public void send(object orderBean) {
            if (orderBean != null) {
                GameData.socket.send(orderBean);
            }
        }

        public Sockets socket {
            get {
                return GameData.socket;
            }
        }

		/// <summary>
		/// Looks the module up through ModuleManager, passing noExistCreate on unchanged.
		/// </summary>
		public MonoModuleInterface getModule(string windowName, bool noExistCreate=false) {
            MonoModuleInterface module = ModuleManager.getModule(windowName, noExistCreate);
			return module;
        }
    }
}
