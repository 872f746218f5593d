/*
 * Pools and throttles short-lived hit effects such as blood and sparkles. addTask finds or creates
 * a record for the effect kind and drops the request when that kind already has too many live
 * effects. A request that comes sooner than the kind's delay after the last shown effect is passed
 * to BatchManager to run later; otherwise an object is taken from the name's free list or GamePool
 * and placed. A repeating timer, run by start(), returns effects older than their kind's life to
 * the free list, and stop() clears everything back to GamePool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VelteLix;

namespace VelteLix {
	public class HitManagerType {
		public static string Blood = "Blood";
		public static string Sparkle = "Sparkle";
	}

	public class HitEffectManager : EventDispatcher {
		private bool _isInit = false;
		private List<HitKindBean> _effectList;
		/// <summary>
		/// Maps kind to its HitKindBean; _effectList holds the same beans for the timer to loop
		/// over.
		/// </summary>
		private HashMap _effectMap;
		/// <summary>
		/// Maps library name to inactive objects that are waiting to be reused.
		/// </summary>
		private HashMap _libraryMap;


		Timer _timer;
		//=====================================================================
		//  单例处理
		//=====================================================================
		private static HitEffectManager _instance = null;

		public static HitEffectManager instance {
			get {
				if (_instance == null) {
					_instance = new HitEffectManager();
					// init is called right after construction, and the _isInit flag keeps it from
					// running twice.
					_instance.init();
				}
				return _instance;
			}
		}

		private void init() {
			if (_isInit) {
				return;
			}
			_isInit = true;

			_effectList = new List<HitKindBean>();

			_timer = new Timer(100, 0);
			_timer.addEventListener(Events.TIMER, timerHandle);

			_effectMap = new HashMap();
			_libraryMap = new HashMap();
		}

		public void addTask(string kind, string libName, Vector3 pos, Quaternion rat) {
			HitKindBean kindBean = (HitKindBean)_effectMap.get(kind);
			if (kindBean == null) {
				kindBean = new HitKindBean();
				kindBean.kind = kind;
				// Kinds other than Blood and Sparkle keep the HitKindBean defaults of 5, 0.12 and
				// 1.
				if (kind == HitManagerType.Blood) {
					kindBean.maxCount = 8;
					kindBean.delay = 0.1f;
					kindBean.life = 1f;
				}
				else if (kind == HitManagerType.Sparkle) {
					kindBean.maxCount = 8;
					kindBean.delay = 0.12f;
					kindBean.life = 1f;
				}
				_effectMap.put(kind, kindBean);
				_effectList.Add(kindBean);
			}

			// The test uses > rather than >=, so with a maxCount of 8 a ninth live effect is still
			// added.
			if (kindBean.effectList.Count > kindBean.maxCount) {
				return;
			}

			// Every early request writes into the kind's one shared event, so a later request
			// overwrites the fields of an earlier one still waiting.
			if (kindBean.delay > getTimer() - kindBean.lastHitTime) {
				kindBean.minDelayEvt.data.put("kind", kind);
				kindBean.minDelayEvt.data.put("libName", libName);
				kindBean.minDelayEvt.data.put("pos", pos);
				kindBean.minDelayEvt.data.put("rat", rat);
				BatchManager.instance.addTask(kindBean.minDelayEvt, delayAddTaskMethod, kindBean.delay);
				return;
			}

			kindBean.lastHitTime = getTimer();

			GameObject go = spawn(libName);
			if (go == null) {
				return;
			}
			go.transform.position = pos;
			go.transform.rotation = rat;
			if (go.activeSelf == false) {
				go.SetActive(true);
			}
			HitEffectBean bean = new HitEffectBean();
			bean.go = go;
			bean.createTime = getTimer();
			kindBean.effectList.Add(bean);
		}

		/// <summary>
		/// Replays a deferred request through addTask, which checks the cap and the delay again.
		/// </summary>
		void delayAddTaskMethod(Events evt) {
			string kind = (string)evt.data.get("kind");
			string libName = (string)evt.data.get("libName");
			Vector3 pos = (Vector3)evt.data.get("pos");
			Quaternion rat = (Quaternion)evt.data.get("rat");

			if (kind == string.Empty || libName == string.Empty) {
				return;
			}

			addTask(kind, libName, pos, rat);

		}

		public void removeTask(GameObject go) {
		}

		public void stop() {
			clear();
			_timer.stop();
		}

		public void start() {
			_timer.start();
		}

		public void clear() {
			ArrayList keyArr = _libraryMap.getKeyList();
			for (int i = 0; i < keyArr.Count; i++) {
				List<GameObject> libList = (List<GameObject>)_libraryMap.get(keyArr[i]);
				if (libList == null) {
					return;
				}
				for (int x = 0; x < libList.Count; x++) {
					GamePool.despawn(libList[x]);
				}
				libList.Clear();
			}
			_libraryMap.clear();

			int length = _effectList.Count;
			for (int k = 0; k < length; k++) {
				HitKindBean kindBean = _effectList[k];
				if (kindBean == null) {
					continue;
				}
				int count = kindBean.effectList.Count;
				for (int j = 0; j < count; j++) {
					HitEffectBean bean = kindBean.effectList[j];
					if (bean == null) {
						continue;
					}
					GamePool.despawn(bean.go);
				}
			}
			_effectList.Clear();
			_effectMap.clear();
		}

		private GameObject spawn(string libName) {	
			List<GameObject> libList = (List<GameObject>)_libraryMap.get(libName);
			if (libList == null) {
				libList = new List<GameObject>();
				_libraryMap.put(libName, libList);
			}
			GameObject go;
			// A new object is named after its library so that despawn can file it back under the
			// same key.
			if (libList.Count == 0) {
				go = GamePool.spawn(libName);
				if (go == null) {
					return null;
				}
				go.name = libName;
				return go;
			}
			// Reused objects come back inactive from despawn; addTask activates them.
			go = libList[0];
			libList.RemoveAt(0);
			return go;
		}

		private void despawn(GameObject go) {
			if (go == null) {
				return;
			}
			string libName = go.name;
			List<GameObject> libList = (List<GameObject>)_libraryMap.get(libName);
			if (libList == null) {
				libList = new List<GameObject>();
				_libraryMap.put(libName, libList);
			}

			// The Contains check keeps an object from being listed twice in the same free list.
			if (libList.Contains(go) == false) {
				if (go.activeSelf) {
					go.SetActive(false);
				}
				libList.Add(go);
			}
		}

		void timerHandle(Events evt) {
			if (_effectList == null || _effectList.Count == 0) {
				return;
			}

			// Expired items are collected first and removed after the inner loop, so removals
			// don't shift the indices still being read.
			List<HitEffectBean> delList = new List<HitEffectBean>();
			int count = _effectList.Count;

			for (int i = 0; i < count; i++) {
				HitKindBean kindBean = _effectList[i];
				if (kindBean == null) {
					continue;
				}

				delList.Clear();
				int subCount = kindBean.effectList.Count;
				for (int j = 0; j < subCount; j++) {
					HitEffectBean item = kindBean.effectList[j];
					if (item == null) {
						continue;
					}
					// For example, a Blood effect created at 2.0 with a life of 1 is returned on
					// the first tick after getTimer() passes 3.0.
					if (getTimer() - item.createTime > kindBean.life) {
						despawn(item.go);
						delList.Add(item);
					}
				}
				subCount = delList.Count;
				for (int j = 0; j < subCount; j++) {
					kindBean.effectList.Remove(delList[j]);
				}
				delList.Clear();

			}
		}
	}
	public class HitKindBean {
		/// <summary>
		/// Time the kind last showed an effect, compared with delay to decide whether the next
		/// request must wait.
		/// </summary>
		public float lastHitTime = 0;
		public string kind = string.Empty;
		public int maxCount = 5;
		public float delay = 0.12f;
		/// <summary>
		/// One event per kind is reused for every deferred request of that kind.
		/// </summary>
		public Events minDelayEvt = new Events();
		public float life = 1f;
		public List<HitEffectBean> effectList = new List<HitEffectBean>();
	}
	public class HitEffectBean {
		public GameObject go;
		public float createTime;
	}
}
