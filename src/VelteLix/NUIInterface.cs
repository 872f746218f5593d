/*
 * Binds an NGUI window prefab to this class. init finds the child of the Anchor object named after
 * _windowName, or takes one from GamePool, places it under Anchor and scans all its descendants.
 * Each descendant with an NGUIEvent is written by reflection into the field of the same name and
 * recorded in two name-keyed maps. The listener helpers attach handlers through those NGUIEvent
 * dispatchers, and the layer setter turns a 1–50 layer into a z depth.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;

namespace VelteLix{
	
	/**
	 * NGUI界面基础类
	 * @version 2.0
	 * @date 2012.1.14 
	 */
	public class NUIInterface:EventDispatcher{
		protected string _nodeNames = string.Empty;
		protected string _windowName = string.Empty;
		protected GameObject _gameObject;
		protected UIPanel _window;
		private HashMap _nguiEventMap = new HashMap();//gameObject.name -> NGUIEvent 给go绑定的事件 //仅创建一次
		private HashMap _elementMap = new HashMap();//窗口元素map,包含属性：ngui,name
		private bool _createWindowGoFromPool = false;
        /// <summary>
        /// Static and shared by all instances; it is found once by name and reused by later init
        /// calls.
        /// </summary>
        protected static GameObject _nguiAnchor = null;
        private static int LayerLength = 15;
		protected void init(){
            if (_nguiAnchor == null)
            {
                _nguiAnchor = GameObject.Find("Anchor");
            }
            GameObject parent = _nguiAnchor;
            if (parent == null)
            {
                return;
            }
			GameObject sceneWindowGo = null;
			GameObject childGo;
			int len = parent.transform.childCount;
			// The loop has no break, so when several children share the window name, the last one
			// is used.
			for(int i=0;i<len;i++){
				childGo = parent.transform.GetChild(i).gameObject;
				if(childGo.name != _windowName){
					continue ;
				}
				sceneWindowGo = childGo;
			}
			
			// Marks that the window came from the pool rather than from the scene.
			if(sceneWindowGo==null){
				sceneWindowGo = GamePool.instance.createGameObject(_windowName,true,null);
                sceneWindowGo.name = _windowName;
				_createWindowGoFromPool = true;
			}
			if(sceneWindowGo!=null){
                sceneWindowGo.transform.parent = _nguiAnchor.transform;
                sceneWindowGo.transform.localPosition = Vector3.zero;
				setWindowValue(sceneWindowGo);
			}
		}
		public bool createWindowGoFromPool{
			get{ return _createWindowGoFromPool;}
		}
		
		
		
		/// <summary>
		/// Each entry is compared with a component's GetType().ToString(); a match makes that
		/// component the child's ngui widget.
		/// </summary>
		public static string[] _classArray = new string[]{"UIGrid","UIButton","UISprite","UIImageButton","UISlicedSprite","UIPanel","UILabel","UITiledSprite","UIFilledSprite","UICheckbox","UIScrollBar","UISlider","UIPopupList","UIInput","UITexture"};
		
		private void setWindowValue(GameObject windowGo){
			GameObject go;
			string type;
			bool isNgui = false;
			bool isNguiEvent = false;
			List<GameObject>childList = null;
			_gameObject =  windowGo;
			_window =  _gameObject.GetComponent<UIPanel>();
			childList = new List<GameObject>();
			GameObjectUtil.getChilds(childList,windowGo);
			for (int i=0;i<childList.Count;i++) {
				go =childList[i];
				isNgui = false;
				isNguiEvent = false;
				type = string.Empty;
				MonoBehaviour ngui = null;
				NGUIEvent nguie = null;
				MonoBehaviour[] behaviors = go.GetComponents<MonoBehaviour>();
				// The loop stops once both an NGUIEvent and a listed widget have been seen; until
				// then, a later listed widget replaces an earlier one.
				for (int j=0;j<behaviors.Length;j++) {
					type = ((System.Object)behaviors[j]).GetType().ToString();
					if(type == "NGUIEvent"){
						isNguiEvent = true;
						nguie = (NGUIEvent)((System.Object)behaviors[j]);
					}
					for (int k=0;k<_classArray.Length;k++) {
						if( type == _classArray[k]){
							ngui = behaviors[j];
							isNgui = true;
							break ;
						}
					}
					if(isNgui && isNguiEvent){
						break ;
					}
				}
				// Only children with an NGUIEvent are bound. The reflected field receives the
				// widget, or the GameObject when no listed widget exists, and the event data and
				// _elementMap store ngui, name and go under the child's name.
				if(isNguiEvent){
					if(isNgui){
						ClassUtil.setFieldValue(this,go.name,ngui);
					}else{
						ngui = null;
						ClassUtil.setFieldValue(this,go.name,go);
					}
					nguie.events.data.put("ngui",ngui);
					nguie.events.data.put("name",go.name);
					nguie.events.data.put("go",go);
					_nguiEventMap.put(go.name,nguie);
					HashMap m = new HashMap();
					m.put("ngui",ngui);
					m.put("name",go.name);
					m.put("go",go);
					m.put("event",nguie);
					_elementMap.put(go.name,m);
				}
			}
			childList.Clear();
		}
		
		public ArrayList getElementList(){
			return _elementMap.getKeyList();
		}
		/// <summary>
		/// A null or empty name returns null; otherwise the element's map holds the keys ngui,
		/// name, go and event.
		/// </summary>
		public HashMap getElementMap(string name){
			if(name==null || name==string.Empty){
				return null;
			}
			return (HashMap)_elementMap.get(name);
		}
		public GameObject getElementGo(string name){
			HashMap m = getElementMap(name);
			if(m==null){
				return null;
			}
			return (GameObject)m.get("go");
		}
		
		/**
		 *给游戏对象添加事件
		 * @param go
		 * @param method
		 * 
		 */
		public void addGoEvent(GameObject go,string type, Dispatcher.Method method){
			// Works on any GameObject and adds an NGUIEvent if one is missing, so the object need
			// not be bound by setWindowValue. It stores ngui as null.
			if(go==null || method==null || type==null || type==string.Empty){
				Debug.Log("can't add go event");
				return ;
			}
			NGUIEvent nguie = go.GetComponent<NGUIEvent>();
			if(nguie==null){
				nguie = go.AddComponent<NGUIEvent>();
			}
			nguie.events.data.put("go",go);
			nguie.events.data.put("name",go.name);//
			nguie.events.data.put("ngui",null);
			nguie.dispatcher.addEventListener(type, method);
		}
		public void removeGoEvent(GameObject go,string type, Dispatcher.Method method){
			if(go==null || method==null || type==null || type==string.Empty){
				return ;
			}
			NGUIEvent nguie = go.GetComponent<NGUIEvent>();
			if(nguie==null){
				return ;
			}
			nguie.dispatcher.removeEventListener(type,method);
		}
		
		public bool containsEvent(GameObject go, string type, Dispatcher.Method method){
			if(go == null || method==null || type ==null || type==string.Empty){
				return false;
			}
			NGUIEvent nguie = go.GetComponent<NGUIEvent>();
			if(nguie==null){
				return false;
			}
			return nguie.dispatcher.contains(type,method);
		}
		
		/**
		 * 给UI元素添加事件
		 * @param go
		 * @param method
		 * 
		 */
		public void addEvent(MonoBehaviour ngui,string type, Dispatcher.Method method){
			if(ngui==null || method==null){
				Debug.Log("ngui, method is null! ngui:" + ngui +" method:" + method);
				return ;
			}
			string name = ngui.gameObject.name;
			// The NGUIEvent is found by the widget's GameObject name, so only widgets bound in
			// setWindowValue accept listeners; others are logged and ignored.
			NGUIEvent nguie = (NGUIEvent)_nguiEventMap.get(name);
			if(nguie==null || nguie.dispatcher==null){
				Debug.Log("nguiEvent, dispatcher is null! ngui:" + nguie + " dispatcher:" + (nguie==null ? null : nguie.dispatcher));
				return ;
			}
			nguie.dispatcher.addEventListener(type,method);
		}
		public void removeEvent(MonoBehaviour ngui,string type, Dispatcher.Method method){
			if(ngui==null || method==null){
				Debug.Log("ngui, method is null! ngui:" + ngui +" method:" + method);
				return ;
			}
			string name = ngui.gameObject.name;
			NGUIEvent nguie = (NGUIEvent)_nguiEventMap.get(name);
			if(nguie==null || nguie.dispatcher==null){
				Debug.Log("nguiEvent, dispatcher is null! ngui:" + nguie + " dispatcher:" + (nguie==null ? null : nguie.dispatcher));
				return ;
			}
			nguie.dispatcher.removeEventListener(type,method);
		}
		
		public bool containsEvent(MonoBehaviour ngui, string type, Dispatcher.Method method){
			if(ngui==null || method==null){
				Debug.Log("ngui, method is null! ngui:" + ngui +" method:" + method);
				return false;
			}
			string name = ngui.gameObject.name;
			NGUIEvent nguie = (NGUIEvent)_nguiEventMap.get(name);
			if(nguie==null || nguie.dispatcher==null){
				Debug.Log("nguiEvent, dispatcher is null! ngui:" + nguie + " dispatcher:" + (nguie==null ? null : nguie.dispatcher));
				return false;
			}
			return nguie.dispatcher.contains(type,method);
		}
		/** gameObject */
		public GameObject gameObject{
			get{ return _gameObject;}
		}

        /// <summary>
        /// The derived presets are AlertLayer 45 and PushMessageLayer 44, both between MiddleLayer
        /// 25 and TopLayer 50.
        /// </summary>
        public static int BottomLayer = 1;
        public static int TopLayer = 50;
        public static int MiddleLayer = 25;
        public static int AlertLayer = TopLayer - 5;
        public static int PushMessageLayer = AlertLayer -1;

        /// <summary>
        /// Starts at the bottom layer, 1.
        /// </summary>
        private int _layer = BottomLayer;
		/** 窗口显示层次(1-50),值越大显示越前，最前显示为50层,最底显示为1层 */
		public int layer{
			get{ return _layer;}
			// Clamps the value to 1–50 and sets z to −layer × 15, so higher layers get more
			// negative z. For example, 25 gives −375, and 80 is clamped to 50, giving −750. It
			// then refits the window, so _gameObject must already be set.
			set{
                _layer = value;
                if (_layer < NUIInterface.BottomLayer)
                {
                    _layer = NUIInterface.BottomLayer;
                }
                if (_layer > NUIInterface.TopLayer)
                {
                    _layer = NUIInterface.TopLayer;
                }
                Vector3 p = _gameObject.transform.localPosition;
                p.z = -1 * _layer * NUIInterface.LayerLength;
                _gameObject.transform.localPosition = p;
                ModuleInterfaceNGUI.setNoFillScreenWindow(_gameObject);
            }
		}
		/** 获取窗口 */
		public UIPanel window{
			get{ return _window;}
		}
	}
}
