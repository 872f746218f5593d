/*
 * Binds a window prefab to a view object: init finds or creates the window under the UI camera,
 * and setWindowValue scans every descendant, recording panel depths and, for each node carrying
 * MonoUIEvent, storing its UI component or game object into this object's field of the same name
 * and into name-keyed maps. The add, remove and contains methods then register listeners on those
 * per-node events. Depth comes in three bands, bottom, middle and top, each 1000 wide; layer
 * chooses the band and displayRefreshLayer hands out the next depth in it from static counters
 * shared by every view, moving child panels with the window and announcing the result as
 * SET_LAYER.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

namespace VelteLix
{
    public class MonoUIInterface : EventDispatcher
    {
        protected GameObject _nguiAnchor;
        protected GameObject _gameObject;
        protected UIPanel _window;
        private bool _createWindowGoFromPool = false;
        /// <summary>
        /// Band chosen by the layer setter; before the first assignment it is 0, and
        /// displayRefreshLayer then assigns depth 0.
        /// </summary>
        private int _layerKind;
        protected string _nodeNames = string.Empty;//节点名称
        protected string _windowName = string.Empty;//窗口名
        private HashMap _nguiEventMap = new HashMap();
        private HashMap _elementMap = new HashMap();
        /// <summary>
        /// Bottom starts at 1, middle at 1000 and top at 2000; alert sits at 2100 and push messages
        /// one below it at 2099.
        /// </summary>
        public static readonly int LayerStep = 1000;
        public static readonly int BottomLayer = 1;
        public static readonly int MiddleLayer = 1*LayerStep;
        public static readonly int TopLayer = 2*LayerStep;
        /// <summary>
        /// Running offsets within each band, static so all views share them; they start at the band
        /// bases and wrap to 0 once they reach 1000.
        /// </summary>
        public static int BottomIndexLayer = BottomLayer;
        public static int MiddleIndexLayer = MiddleLayer;
        public static int TopIndexLayer = TopLayer;
        public static int AlertLayer = TopLayer+100;
		public static int PushMessageLayer = AlertLayer-1;
        private int _layer = BottomLayer;
        public int layer{
            get
            {
                return _layer;
            }
            set
            {
                _layer = value;
                // Negative values clamp to 0. The band follows the value, e.g. 1500 selects middle
                // and 0 falls back to bottom.
                if (_layer < 0)
                {
                    _layer = 0;
                }
                // Needs init to have set the game object.
                UIPanel panel = _gameObject.GetComponent<UIPanel>();
                if (panel == null) { Debug.Log("UIPanel is null"); return; }
                if (_layer >= TopLayer)
                {
                    _layerKind = TopLayer;
                }
                else if (_layer >= MiddleLayer)
                {
                    _layerKind = MiddleLayer;
                }
                else if (_layer >= BottomLayer)
                {
                    _layerKind = BottomLayer;
                }
                else {
                    _layerKind = BottomLayer;
                }
                // z moves by half the layer, e.g. layer 1000 gives z -500; the depth written here
                // is then replaced by the band depth that displayRefreshLayer assigns.
                panel.depth = _layer;
                _gameObject.transform.localPosition = new Vector3(0f, 0f, -_layer * 0.5f);
                displayRefreshLayer();
            }
        }
        private Events _events = new Events();
        private List<UIPanel> _panelList = new List<UIPanel>();
        private HashMap _panelDepthMap = new HashMap();
        public int displayRefreshLayer()
        {
            int retLayer = 0;
            UIPanel panel = _window;
            if (panel == null) { Debug.Log("UIPanel is null"); return retLayer; }
            // Advances the band's shared counter by 3 and returns band base plus counter. For a
            // middle view the counter starts at 1000, so the first call wraps it to 0 and returns
            // 1000, the next returns 1003; a bottom view first gets 1 + 4 = 5.
            if (_layerKind >= TopLayer)
            {
                TopIndexLayer += 3;
                if (TopIndexLayer >= LayerStep)
                {
                    TopIndexLayer = 0;
                }
                retLayer = TopLayer + TopIndexLayer;
            }
            else if (_layerKind >= MiddleLayer)
            {
                MiddleIndexLayer += 3;
                if (MiddleIndexLayer >= LayerStep)
                {
                    MiddleIndexLayer = 0;
                }
                retLayer = MiddleLayer + MiddleIndexLayer;
            }
            else if (_layerKind >= BottomLayer)
            {
                BottomIndexLayer += 3;
                if (BottomIndexLayer >= LayerStep)
                {
                    BottomIndexLayer = 0;
                }
                retLayer = BottomLayer + BottomIndexLayer;
            }
            panel.depth = retLayer;
            // Child panels keep their recorded offset from the window's recorded depth: window
            // recorded at 10, child at 12 and a new depth of 5 give the child 7.
            int originDepth = (int)_panelDepthMap.get(panel);
            int panelDepth = 0;
            for (int i = 0; i < _panelList.Count; ++i)
            {
                UIPanel panelItem = _panelList[i];
                if (panelItem == null) { continue; }
                if (!_panelDepthMap.contains(panelItem))
                {
                    continue;
                }
                panelDepth = (int)_panelDepthMap.get(panelItem);
                panelItem.depth = retLayer + (panelDepth - originDepth);
            }
            // The same event object is reused for every dispatch, with the depth under the key
            // layer.
            _events.type = Events.SET_LAYER;
            _events.data.put("layer", retLayer);
            dispatch(_events);
            return retLayer;
        }

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

		//UI类映射描述
		public static string[] _classArray = new string[]{
			"UIGrid",
			"UIButton",
			"UISprite",
			"UISlicedSprite",
			"UIPanel",
			"UILabel",
			"UITiledSprite",
			"UIFilledSprite",
			"UICheckbox",
			"UIScrollBar",
			"UISlider",
			"UIPopupList",
			"UIInput",
			"UITexture"
		};

        //初始化函数
        protected void init()
        {
			// The anchor here is the UI camera object itself.
			if (_nguiAnchor == null)
			{
				GameObject nguiCamera = CommonFunction.getUICamera();
				if (nguiCamera == null)
				{
					Debug.Log("nguiCamera is null");
					return;
				}
				_nguiAnchor = nguiCamera;
			}
			GameObject nauiGo = _nguiAnchor;
			if (nauiGo == null)
			{
				Debug.Log("_nguiAnchor is null");
				return;
			}
			GameObject windowGo = null;
			int cLen = nauiGo.transform.childCount;
			GameObject childGo = null;
			// Only a same-named child holding a MonoModuleInterface counts; with several, the last
			// one is used.
			for(int i=0; i< cLen; ++i)
			{
				childGo = nauiGo.transform.GetChild(i).gameObject;
				if (childGo.name != _windowName)
				{
					continue;
				}
				MonoModuleInterface moduleInterface = childGo.GetComponent<MonoModuleInterface>();
				if (moduleInterface == null)
				{
					Debug.Log(childGo.name + " MonoModuleInterface is null");
					continue;
				}
				windowGo = childGo;
			}
			// Without a match a window is created from GamePool and flagged as pool-created.
			if (windowGo == null)
			{
				windowGo = GamePool.instance.createGameObject(_windowName, true, null);
				windowGo.name = _windowName;
				_createWindowGoFromPool = true;
			}
			_gameObject = windowGo;
			if (windowGo != null)
			{
				windowGo.transform.parent = _nguiAnchor.transform;
				windowGo.transform.localPosition = Vector3.zero;
				setWindowValue(windowGo);
			}
        }
        public bool createWindowGoFromPool
        {
            get { return _createWindowGoFromPool; }
        }

        private void setWindowValue(GameObject windowGo)
        {
            _gameObject = windowGo;
			_window = _gameObject.GetComponent<UIPanel>();
            // The window's own depth is recorded as the reference for displayRefreshLayer's child
            // offsets.
            if (_window != null) { _panelDepthMap.put(_window, _window.depth); }
			bool hadEvent = false;
			bool hadUI = false;
			string strKey;
            List<GameObject> nodeList = new List<GameObject>();
			GameObjectUtil.getChilds(nodeList, windowGo);
			GameObject node;
			MonoBehaviour nguiValue = null;
			MonoUIEvent nguiEvent = null;
            UIPanel uiPanel = null;
            for (int j = 0; j < nodeList.Count; ++j)
            {
				node = nodeList[j];
				hadEvent = false;
				hadUI = false;
				strKey = string.Empty;
				nguiValue = null;
				nguiEvent = null;
				MonoBehaviour[] uiArray = node.GetComponents<MonoBehaviour>();
				for(int i=0; i<uiArray.Length; ++i){
					if (uiArray[i] == null) {
						continue;
					}
                    // Each component is identified by its full type name string.
                    strKey = ((object)(uiArray[i])).GetType().ToString();
                    if (strKey == "MonoUIEvent") {
						hadEvent = true;
						nguiEvent = (MonoUIEvent)((object)uiArray[i]);
                    }
                    else if (strKey == "UIPanel") {
                        uiPanel = ((object)uiArray[i]) as UIPanel;
                        // Every UIPanel found is added to the list and depth map, even when the
                        // node has no MonoUIEvent.
                        _panelList.Add(uiPanel);
                        _panelDepthMap.put(uiPanel, uiPanel.depth);
                    }
					// The first component whose type name appears in _classArray becomes the
					// node's UI value.
					for(int n=0; n<_classArray.Length; ++n){
						if (strKey == _classArray[n]) {
							nguiValue = uiArray[i];
							hadUI = true;
							break;
						}
					}
					// Once both are found the node's remaining components are not examined, so a
					// later UIPanel on the same node is not recorded.
					if (hadUI && hadEvent) {
						break;
					}
				}
                // Only nodes with MonoUIEvent are bound: the field named after the node gets the
                // UI component, or the game object when none matched, and the event data gets
                // ngui, name and go. A later node with the same name overwrites both maps'
                // entries.
                if (hadEvent) {
					if (hadUI) {
                        ClassUtil.setFieldValue(this, node.name, nguiValue);
					} else {
						nguiValue = null;
						ClassUtil.setFieldValue(this, node.name, node);
					}
					nguiEvent.events.data.put("ngui", nguiValue);
                    nguiEvent.events.data.put("name", node.name);
					nguiEvent.events.data.put("go", node);
					_nguiEventMap.put(node.name, nguiEvent);
					HashMap item = new HashMap();
					item.put ("ngui", nguiValue);
					item.put ("name", node.name);
					item.put ("go", node);
					item.put ("event", nguiEvent);
					_elementMap.put (node.name, item);
				}
            }
            nodeList.Clear();
        }

        //返回元素名称
        public ArrayList getElementList()
        {
            return _elementMap.getKeyList();
        }
		//返回元素HashMap
		public HashMap getElementMap(string name)
		{
			// Null or empty names return null.
			if (name == null || name == string.Empty) { return null; }
			return (HashMap)_elementMap.get(name);
		}
		public GameObject getElementGo(string name)
		{
			HashMap item = getElementMap(name);
			if (item == null) { return null; }
			return (GameObject)item.get("go");
		}
		
		//给GameObject添加事件
		public void addGoEvent(GameObject go, string type, Dispatcher.Method method){
			// Works on any game object, adding a MonoUIEvent when missing and setting ngui to null
			// in its event data.
			if (go == null || method == null || type == null || type == string.Empty)
			{
				Debug.Log("can't add go event");
				return;
			}
			MonoUIEvent nguiEvent = go.GetComponent<MonoUIEvent>();
			if (nguiEvent == null)
			{
				nguiEvent = go.AddComponent<MonoUIEvent>();
			}
			nguiEvent.events.data.put("go", go);
			nguiEvent.events.data.put("name", go.name);
			nguiEvent.events.data.put("ngui", null);
			nguiEvent.dispatcher.addEventListener(type, method);
		}
		//移除GameObject的事件
		public void removeGoEvent(GameObject go, string type, Dispatcher.Method method){
			// Returns silently when there is nothing to remove.
			if (go == null || method == null || type == null || type == string.Empty)
			{
				return;
			}
			MonoUIEvent nguiEvent = go.GetComponent<MonoUIEvent>();
			if (nguiEvent == null)
			{
				return;
			}
			nguiEvent.dispatcher.removeEventListener(type, method);
		}
		//GameObject事件是否存在
		public bool containsEvent(GameObject go, string type, Dispatcher.Method method){
			if (go == null || method == null || type == null || type == string.Empty)
			{
				return false;
			}
			MonoUIEvent nguiEvent = go.GetComponent<MonoUIEvent>();
			if (nguiEvent == null)
			{
				return false;
			}
			return nguiEvent.dispatcher.contains(type, method);
		}
        //增加事件
        public void addEvent(MonoBehaviour ngui, string type, Dispatcher.Method method)
        {
            // Only components on nodes bound by setWindowValue can take listeners; the lookup goes
            // by the game object's name, so same-named nodes share the last bound event.
            if (ngui == null || method == null)
            {
                Debug.Log("ngui, method is null! ngui:" + ngui + " method:" + method);
                return;
            }
            string strName = ngui.gameObject.name;
            MonoUIEvent nguiEvent = (MonoUIEvent)_nguiEventMap.get(strName);
            if (nguiEvent == null || nguiEvent.dispatcher == null)
            {
                Debug.Log("nguiEvent, dispatcher is null! ngui:" + nguiEvent + " dispatcher:" + (nguiEvent == null ? null : nguiEvent.dispatcher));
                return;
            }
            nguiEvent.dispatcher.addEventListener(type, method);
        }
        //移除事件
        public void removeEvent(MonoBehaviour ngui, string type, Dispatcher.Method method)
        {
            // Same name lookup as addEvent.
            if (ngui == null || method == null)
            {
                Debug.Log("ngui, method is null! ngui:" + ngui + " method:" + method);
                return;
            }
            string strName = ngui.gameObject.name;
            MonoUIEvent nguiEvent = (MonoUIEvent)_nguiEventMap.get(strName);
            if (nguiEvent == null || nguiEvent.dispatcher == null)
            {
                Debug.Log("nguiEvent, dispatcher is null! ngui:" + nguiEvent + " dispatcher:" + (nguiEvent == null ? null : nguiEvent.dispatcher));
                return;
            }
            nguiEvent.dispatcher.removeEventListener(type, method);
        }
        //GameObject事件是否存在
        public bool containsEvent(MonoBehaviour ngui, string type, Dispatcher.Method method)
        {
            // Same name lookup as addEvent; a failed lookup returns false.
            if (ngui == null || method == null)
            {
                Debug.Log("ngui, method is null! ngui:" + ngui + " method:" + method);
                return false;
            }
            string strName = ngui.gameObject.name;
            MonoUIEvent nguiEvent = (MonoUIEvent)_nguiEventMap.get(strName);
            if (nguiEvent == null || nguiEvent.dispatcher == null)
            {
                Debug.Log("nguiEvent, dispatcher is null! ngui:" + nguiEvent + " dispatcher:" + (nguiEvent == null ? null : nguiEvent.dispatcher));
                return false;
            }
            return nguiEvent.dispatcher.contains(type, method);
        }

        public UIPanel window
        {
            get { return _window; }
        }

		public static GameObject showModule(string moduleName)
		{
            return null;
		}
    }
}
