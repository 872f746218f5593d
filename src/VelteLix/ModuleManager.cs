/*
 * Finds or creates a window under the UI camera object by name and prepares it. getMonoModule
 * scans the camera's direct children for a match and, when asked, creates one from GamePool if
 * none exists. It then moves the window to the origin under the camera, runs initWindow while the
 * window is active, and afterwards restores or sets its active state. The static getModule
 * forwards to the lazily created shared instance.
 */
using UnityEngine;

namespace VelteLix{
	/**
	 * 模块管理器
	 * @version 2.0
	 * @date 2011.11.6
	 */
	public class ModuleManager:EventDispatcher{
        private GameObject _nguiAnchor;
        public ModuleManager()
        {
        }
		/** 单例 */
		private static ModuleManager _instance = null;
		public static ModuleManager instance{
			get{
				if (_instance == null)
                {
					_instance = new ModuleManager();
				}
				return _instance;
			}
		}
		
		/** 获取对应的窗口，没有则返回null */
		public static MonoModuleInterface getModule(string windowName,bool noExistCreate = false){
			return instance.getMonoModule(windowName,noExistCreate);
		}
        public MonoModuleInterface getMonoModule(string windowName, bool noExistCreate = false)
        {
            GameObject parent = CommonFunction.getUICamera();
            if (parent == null)
            {
                Debug.Log("nguiCamera is null");
                return null;
            }
            _nguiAnchor = parent;
            parent = _nguiAnchor;
            if (parent == null)
            {
                return null;
            }
            MonoModuleInterface sceneWindow = null;
            GameObject sceneWindowGo = null;
            GameObject childGo;
            int so = parent.transform.childCount;
            // Children with the right name but no MonoModuleInterface are skipped, and the first
            // child with both wins.
            for (int i = 0; i < so; i++)
            {
                childGo = parent.transform.GetChild(i).gameObject;
                if (childGo.name != windowName)
                {
                    continue;
                }
                sceneWindow = childGo.GetComponent<MonoModuleInterface>();
                if (sceneWindow == null)
                {
                    continue;
                }
                sceneWindowGo = childGo;
                break;
            }
            // Without noExistCreate, a missing window yields null. With it, a new one comes from
            // GamePool and goes back to the pool if it lacks the component.
            if (sceneWindowGo == null && !noExistCreate)
            {
                return null;
            }
            if (sceneWindowGo == null)
            {
                sceneWindowGo = GamePool.instance.createGameObject(windowName, true, null);
                if (sceneWindowGo == null)
                {
                    return null;
                }
                sceneWindow = (MonoModuleInterface)sceneWindowGo.GetComponent<MonoModuleInterface>();
                if (sceneWindow == null)
                {
                    GamePool.despawn(sceneWindowGo);
                    return null;
                }
                sceneWindowGo.name = windowName;
            }
            sceneWindowGo.transform.parent = _nguiAnchor.transform;
            sceneWindowGo.transform.localPosition = Vector3.zero;
            // The original active flag is saved, so initWindow runs on an active object and the
            // earlier state can be restored afterwards.
            bool goActiveSelf = sceneWindowGo.activeSelf;
            if (goActiveSelf == false)
            {
                sceneWindowGo.SetActive(true);
            }
            sceneWindow = sceneWindowGo.GetComponent<MonoModuleInterface>();
            if (sceneWindow == null)
            {
                Debug.Log("MonoModuleInterface is null, windowGo:" + sceneWindowGo.name);
            }
            else
            {
                sceneWindow.initWindow(windowName);
            }
            // startShow windows get their original active state back; other windows are switched
            // off if they are active while isShow is false.
            if (sceneWindow.startShow)
            {
                sceneWindowGo.SetActive(goActiveSelf);
            }
            else
            {
                if(sceneWindowGo.activeSelf && sceneWindow.isShow==false){
                    sceneWindowGo.SetActive(false);
                }
            }
            return sceneWindow;
        }
	}
}
