/*
 * Wraps one NGUI window view. initWindow registers the module in a static name map, resolves its
 * NUIInterface view and fits it to the screen; show and hide then toggle visibility, sound and an
 * optional slide tween. Screen fitting stretches elements flagged for full or vertical fill, and
 * scales non-fullscreen windows to 90% with a centring offset while placing a shared background
 * window behind them. A close callback passed to show runs once on the next hide, with the stored
 * data. With animation on, hide defers the real deactivation to a scheduled task, and a later show
 * cancels that task.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

namespace VelteLix{
	/**
	 * 模块界面类 
	 * @version 2.0 
	 * @date 2011.11.6 
	 */
	public class ModuleInterfaceNGUI:EventDispatcher{
		/// <summary>
		/// Set true by show and showNoSetCamera. A non-animated hide clears it at once; after an
		/// animated hide, animationShowComplete clears it, so it stays true during the hide tween.
		/// </summary>
		private bool _isShow;
		/// <summary>
		/// Tween length in seconds; hide schedules its completion task 0.05 s later, at 0.31 s.
		/// </summary>
		private float _aniShowDelay = 0.26f;
		private AudioPlayer _audioPlayer;
		private NUIInterface _view;
		private bool _aniShow;
		
		/// <summary>
		/// Callback for the current show; hide invokes it once and then clears it, while _backData
		/// is left as is.
		/// </summary>
		private Dispatcher.Method _backMethod;
		private object _backData;
		
		/** 动画显示/隐藏 */
		public  bool animationShow {
			get { return _aniShow; }
			set {  _aniShow = value; }
		}
		/**
		 * 初始窗口
		 */
		private static HashMap windowMap = new HashMap();//windowName:string,module
		public void initWindow(string windowName){
			// windowMap is static and keyed by window name, so hideAll can reach every registered
			// module. Registration happens before the view lookup, so when the lookup returns null
			// the name stays in the map and the method stops without setting layer, audio or
			// scale.
			windowMap.put(windowName,this);
			_view = (NUIInterface)ClassUtil.getClass(windowName);
			if(_view == null){
				return ;
			}
			// Assigning layer also moves the view in z and runs setNoFillScreenWindow, so the view
			// must already exist here.
			_view.layer = NUIInterface.MiddleLayer;
			_audioPlayer = AudioPlayer.getAudioPlayer(_view.gameObject);
			// Each initWindow resets the orthographic size of the shared 2D UI camera, which
			// affects every window drawn by it.
			GameData.ngui2DCamera.camera.orthographicSize = 1f;
			//
			_view.gameObject.transform.localScale = Vector3.one;
			resize();
		}
		/** 窗体关闭回调方法 */
		public Dispatcher.Method backMethod {
			get{ return _backMethod;}
		}
		/** 窗体关闭回调回传数据 */
		public  object backData {
			get{ return _backData;}
		}
		/** 获取UI组件 */
		public NUIInterface view {
			get{ return _view;}
		}
		/** 缩放 */
		public void resize() {
			resize(false);
		}
		/// <summary>
		/// Looks up a field named FillContainer on the view by reflection. Only a GameObject or
		/// UIPanel value is used; any other type leaves fillContainer null, and fillScreen then
		/// just logs and returns.
		/// </summary>
		public void resize(bool flush) {
			object fillScreenComponent = ClassUtil.getFieldValue(_view,"FillContainer");
			if(fillScreenComponent!=null){
				GameObject fillContainer = null;
				if(fillScreenComponent.GetType()==typeof(GameObject)){
					fillContainer = (GameObject)fillScreenComponent;
				}else if(fillScreenComponent.GetType()==typeof(UIPanel)){
					fillContainer = ((UIPanel)fillScreenComponent).gameObject;
				}
				fillScreen(fillContainer,Screen.width,Screen.height);
			}

			refreshGameUIAnchor(flush);
			setNoFillScreenWindow(_view.gameObject);
		}
		/// <summary>
		/// Walks all descendants of the view. It gives each GameUIAnchor the 2D UI camera if it has
		/// none and turns off its continuous update, so anchors only move when refreshed here with
		/// flush true.
		/// </summary>
		private void refreshGameUIAnchor(bool flush){
			GameObject rootGo = _view.gameObject;
			if(rootGo==null){
				return ;
			}
			List<GameObject>childList = new List<GameObject>();
			GameObjectUtil.getChilds(childList,rootGo);
			GameObject childGo;
			GameUIAnchor ga;
			int len = childList.Count;
			for(int j=0;j<len;j++){
				childGo = childList[j];
				if(childGo==null){
					continue;
				}
				ga = childGo.GetComponent<GameUIAnchor>();
				if(ga==null){
					continue ;
				}
				if(ga.uiCamera==null){
					ga.uiCamera = GameData.ngui2DCamera.camera;
				}
				ga.needUpdate = false;
				if(flush){
					ga.refresh();
				}
			}
		}
		/// <summary>
		/// Windows whose NGUIEvent sets fillScreenWindow keep scale 1 and skip the background step;
		/// a root without an NGUIEvent is left untouched.
		/// </summary>
		public static void setNoFillScreenWindow(GameObject rootGo){
			if(rootGo==null){
				return ;
			}
			NGUIEvent ne = rootGo.GetComponent<NGUIEvent>();
			if(ne==null){
				return ;
			}
			if(ne.fillScreenWindow){
				rootGo.transform.localScale = Vector3.one;
				return ;
			}
			
			//以宽度为标准按比例进行缩放
			float phoneAspect = (float) Screen.width / (float) Screen.height;
			float windowAspect = GameConstants.normalScreenW / GameConstants.normalScreenH;//iphone4s:0.75 iphone5:0.562
			
			// Wider than the design aspect: the window is scaled to 0.9 and offset by half the
			// freed space. For example, phoneAspect 1.0 against 0.75 gives windowW = H and a new
			// width of 0.675H, so x = 0.1625H and y = 0.05H.
			if(phoneAspect>windowAspect){//以高度为标准，左右留空
				float windowH = GameConstants.normalScreenH;
				float windowW = phoneAspect*windowH;
				
				float scale = 0.9f;
				rootGo.transform.localScale = Vector3.one * scale;
				
				float windowNewH = windowH * scale;
				float windowNewW = windowNewH*windowAspect;
				
				Vector3 bgPos = rootGo.transform.localPosition;
				bgPos.x = (windowW-windowNewW)/2;
				bgPos.y = (windowH-windowNewH)/2;
				rootGo.transform.localPosition = bgPos;
			}else if(phoneAspect<windowAspect){//以宽度为标准，上下留空
				float windowH = GameConstants.normalScreenH;
				float windowW = phoneAspect*windowH;
				
				float newScale = 1f;
				float windowNewH = windowH ;
				float windowNewW = windowNewH*windowAspect;
				float newScale2 = windowW/windowNewW;
				
				newScale *= newScale2;
				float scale = 0.9f;
				rootGo.transform.localScale = Vector3.one * newScale * scale;
				
				windowNewW = windowW*scale;
				windowNewH = windowNewW/windowAspect;
				
				Vector3 bgPos = rootGo.transform.localPosition;
				bgPos.x = (windowW-windowNewW)/2;
				bgPos.y = (windowH-windowNewH)/2;
				rootGo.transform.localPosition = bgPos;
			}
			
			// Any window other than the background view itself shows the shared background and
			// records itself as its owner. The background is placed at x,y 0 with the window's z
			// plus 1.
			if(rootGo.name!="WindowBGView"){
				WinBGModule.instance.show();
				WinBGModule.instance.showViewRoot = rootGo;
				GameObject wbRootGo = WinBGModule.instance.root;
				if(wbRootGo!=null){
					Vector3 v = rootGo.transform.localPosition;
					v.x = 0;
					v.y = 0;
					v.z += 1 ;
					wbRootGo.transform.localPosition = v;
				}
			}
		}
		/// <summary>
		/// A zero screen size or a missing container only logs. Otherwise, only elements whose
		/// NGUIEvent asks for full or vertical fill and that carry a UISprite are rescaled.
		/// </summary>
		private void fillScreen(GameObject fillContainer,float width,float height){
			if(width==0 || height==0 || fillContainer == null){
				Debug.Log("fill screen data error! width:" + width + " height:" + height + " fillContainer:" + fillContainer);
				return ;
			}
			
			UISprite sprite;
			HashMap map = null;
			NGUIEvent e = null;
			GameObject go = null;
			Vector3 v = Vector3.one;
			ArrayList list = _view.getElementList();
			for (int i=0;i<list.Count;i++) {
				map = _view.getElementMap((string)list[i]);
				if(map==null){
					continue;
				}
				e = (NGUIEvent)map.get("event");
				if(e==null){
					continue;
				}
				if(e.fillFullScreen || e.fillVertical){//拉伸满屏
					go = (GameObject)map.get("go");
					if(go == null){
						continue ;
					}
					//按像素显示图片
					sprite = go.GetComponent<UISprite>();
					if(sprite ==null){
						continue ;
					}
					sprite.MakePixelPerfect();
					// The first scale after MakePixelPerfect is cached as oldScale, so repeated
					// resizes start from that baseline rather than from an already stretched
					// scale.
					if(!e.data.contains("oldScale")){
						e.data.put("oldScale",go.transform.localScale);
					}
					Vector3 defaultScale = (Vector3)e.data.get("oldScale");
					v.x = defaultScale.x;
					v.y = defaultScale.y;
					v.z = defaultScale.z;
					
					// 需要拉伸满屏
					if( e.fillFullScreen ){
						v.x = GameConstants.normalScreenW;
						v.y = GameConstants.normalScreenH;
						// Full fill: the height is the design height and the width follows the
						// screen aspect, so a 1920x1080 screen gives x = normalScreenH × 1.778.
						v.x = v.y * ((float)Screen.width/(float)Screen.height);
					}else if(e.fillVertical){//纵向拉伸满屏
						// Vertical fill only replaces y and keeps the cached x and z.
						v.y = GameConstants.normalScreenH;
					}
					go.transform.localScale = v;
				}
			}
		}
		
		
		
		/**
		 * 获取界面的节点
		 */
		public GameObject getGO(string strName){
			return null;
		}
		/**
		 * 获取界面的UI
		 */
		public object getUI(string strName,Type type){
			return null;
		}
		
		/**
		 * 隐藏所有窗口
		 */
		public void hideAll(){
			ArrayList keyList = windowMap.getKeyList();
			if(keyList == null || keyList.Count ==0){
				return ;
			}
			ModuleInterfaceNGUI manager = null;
			for (int i=0;i<keyList.Count;i++) {
				manager =(ModuleInterfaceNGUI)windowMap.get((string)keyList[i]);
				if(manager == null){
					continue ;
				}
				// Only modules that report isShow are hidden, so only their close callbacks run.
				if(manager.isShow){
					manager.hide();
				}
			}
		}
		
		
		/**
		 * 显示界面
		 */ 
		public virtual void show(Dispatcher.Method method,object data){
			// The callback and its data are stored before showing; the next hide fires the
			// callback.
			_backMethod = method;
			_backData = data;
			show();
		}
		public virtual void show(){
			// A hide still tweening must not finish after this show and hide the window again.
			BatchManager.instance.removeTask(animationShowComplete);
			_isShow = true;
			GameObjectUtil.showUI(_view.gameObject);
			
			if(_audioPlayer!=null){
				_audioPlayer.play();
			}
			// Resetting x,y to 0 means that when neither aspect branch applies, the window sits at
			// the origin rather than where an earlier show or tween left it.
			Vector3 v = _view.gameObject.transform.localPosition;
			v.x = 0;
			v.y = 0;
			_view.gameObject.transform.localPosition = v;
			refreshGameUIAnchor(true);
			setNoFillScreenWindow(_view.gameObject);
			// The fitted position becomes the tween target; the view starts at y equal to the
			// design height and slides to that target over _aniShowDelay.
			if(_aniShow){
				Vector3 endPos = _view.gameObject.transform.localPosition;
				v.y = GameConstants.normalScreenH;
				v.x = endPos.x;
				v.z = endPos.z;
				_view.gameObject.transform.localPosition = v;
				TweenPosition.Begin(_view.gameObject,_aniShowDelay,endPos);
			}
		}
		
		/// <summary>
		/// Works like show but skips recentring, fitting and the slide; anchors are still refreshed
		/// with flush.
		/// </summary>
		public virtual void showNoSetCamera(){
			// A hide still tweening must not finish after this show and hide the window again.
			BatchManager.instance.removeTask(animationShowComplete);
			_isShow = true;
			GameObjectUtil.showUI(_view.gameObject);
			
			if(_audioPlayer!=null){
				_audioPlayer.play();
			}
            refreshGameUIAnchor(true);
		}
		
		
		/**
		 * 隐藏界面
		 */ 
		public virtual void hide(){
			if(_audioPlayer!=null){
				_audioPlayer.stop();
			}
			Vector3 v ;
			// An animated hide tweens the view up to the design height and leaves it active, with
			// isShow true, until animationShowComplete runs.
			if(_aniShow){
				v = _view.gameObject.transform.localPosition;
				Vector3 endPos = _view.gameObject.transform.localPosition;
				endPos.y = GameConstants.normalScreenH;
				TweenPosition.Begin(_view.gameObject,_aniShowDelay,endPos);
				BatchManager.instance.addTask(null,new Dispatcher.Method(animationShowComplete),_aniShowDelay+.05f);
			}else{
				GameObjectUtil.hideUI(_view.gameObject);
				v = _view.gameObject.transform.localPosition;
				v.x = 0;
				v.y = 0;
				_view.gameObject.transform.localPosition = v ;
				_isShow = false;
			}
			/** 回调 */
			if(_backMethod!=null){
				// The callback receives the stored data under "data" and is then cleared, so a
				// second hide does not repeat it; with animation on, it runs before the tween
				// ends.
				Events e = new Events();
				e.data.put("data",_backData);
				_backMethod(e);
				_backMethod = null;
			}
			// The background is hidden only when this view is its recorded owner, so closing an
			// older window keeps the background of a newer one.
			if(_view.gameObject.name!="WindowBGView" && WinBGModule.instance.showViewRoot==_view.gameObject){
				WinBGModule.instance.hide();
			}
		}
		private void animationShowComplete(Events evt){
			GameObjectUtil.hideUI(_view.gameObject);
			Vector3 v = _view.gameObject.transform.localPosition;
			v.x = 0;
			v.y = 0;
			_view.gameObject.transform.localPosition = v ;
			_isShow = false;
		}
		
		/** 是否显示 */
		public bool isShow { get {return _isShow;} }
		/**
		 * 发送数据
		 */
		public void send(System.Object orderBean){
			if(orderBean!=null){
				GameData.socket.send(orderBean);
			}
		}
		/**
		 * 延时发送数据
		 */
		public bool sendCheckDelay(HashMap map){
			// A null map returns false without touching the socket.
			if(map!=null){
				return GameData.socket.sendCheckDelay(map);
			}
			return false;
		}
	}
}
