/*
 * Finds a window's module component under the scene object named Anchor, creating the window from
 * GamePool when asked, through one lazily created instance.
 */
using UnityEngine;

//窗口模块控制类
namespace VelteLix
{
	public class MonoModuleManager:EventDispatcher
	{
		private GameObject _nguiAnchor;
        public MonoModuleManager()
        {

        }

        private static MonoModuleManager _instance = null;
        public static MonoModuleManager instance
        {
            get
            {
                // Created on first access and reused afterwards.
                if (_instance == null)
                {
                    _instance = new MonoModuleManager();
                }
                return _instance;
            }
        }
		
		public MonoModuleInterface getModule(string windowName, bool noExistCreate=false){
			// The anchor is searched by name on every call; without it the result is null.
			_nguiAnchor = GameObject.Find("Anchor");
			GameObject nauiGo = _nguiAnchor;
			if (nauiGo == null)
			{
				return null;
			}
			int cLen = nauiGo.transform.childCount;
			GameObject childGameObject = null;
			GameObject childGo = null;
			// If several children share the name, the last one is used.
			for(int i=0; i< cLen; ++i)
			{
				childGo = nauiGo.transform.GetChild(i).gameObject;
				if (childGo.name != windowName)
				{
					continue;
				}
				childGameObject = childGo;
			}
			// No match returns null unless noExistCreate is true, in which case a pooled window is
			// created and renamed to the window name.
			if (childGameObject == null && !noExistCreate)
			{
				return null;
			}
			if (childGameObject == null)
			{
				childGameObject = GamePool.instance.createGameObject(windowName, true, null);
				childGameObject.name = windowName;
			}
			childGameObject.transform.parent = _nguiAnchor.transform;
			childGameObject.transform.localPosition = Vector3.zero;
			// An inactive window is activated briefly so Unity runs its components' Awake before
			// the lookup, then its earlier active state is restored.
			bool hadActive = childGameObject.activeSelf;
			if (!hadActive)
			{
				childGameObject.SetActive(true);
			}
			MonoModuleInterface moduleInterface = childGameObject.GetComponent<MonoModuleInterface>();
			if (moduleInterface == null)
			{
                Debug.Log("MonoModuleInterface is null, windowGo:" + childGameObject.name);
			}
			childGameObject.SetActive(hadActive);
			return moduleInterface;
		}

	}
}
