/*
 * Shows short player notices in two forms: a top banner that slides down, holds and slides back,
 * and a stack of short-lived text lines, plus an optional particle-and-sound success effect. The
 * instance getter gets the module from ModuleManager and runs init, which builds the view, the
 * line list and a timer whose handler places the newest line. Each line comes from GamePool, takes
 * the highest free slot below the wait height, and is faded in and out by a coroutine, then
 * dropped from the list and returned to the pool. Coroutines check _instance, destroyed or an
 * alert counter, so a stale one stops without touching the view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace VelteLix
{
	public class PushMessageModule : MonoModuleInterface 
	{
		private float _alertLineHeight = 39f;
		private int _maxLine = 5;
		private PushMessageView _root;
		/// <summary>
		/// Counter for top banners: each showTopAlert takes the next value, so an older coroutine
		/// can tell that a newer banner now owns the container.
		/// </summary>
		private int _topAlertIndex;
		private int _lineAlertIndex;
		private float _startH;
		/// <summary>
		/// Y of the most recently placed line, reset to _lineWaitH when the list is empty; showLine
		/// also uses it to refuse lines once the stack has grown too low.
		/// </summary>
		private float _minH;
		/// <summary>
		/// Vertical spacing between stacked lines.
		/// </summary>
		private float _lineH = 50f;
		private float _lineStartH;
		private float _lineWaitH;
		private List<PushLineBean> _popUpGoList;
		private Timer _popUpTextTimer;
		private static PushMessageModule _instance = null;
		private Vector3 _showPos;
		private Vector3 _hidePos;
		private Vector3 _topPos;
		private Vector3 _lowerPos;
		private GameObject _effectGo;
		
		public static PushMessageModule instance
		{
			get
			{
				if(_instance == null)
				{
					_instance = ModuleManager.getModule("PushMessageView", true) as PushMessageModule;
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
			base.OnDestroy ();
			foreach(PushLineBean lineBean in _popUpGoList)
			{
				if( lineBean != null && lineBean.go != null)
				{
					GamePool.instance.gcGameObject(lineBean.go);
				}
			}
			_popUpGoList.Clear();
			// Clearing the singleton makes pending showTopAlert coroutines stop, and a later
			// instance access fetches the module again.
			_instance = null;
		}
		
		protected override bool init ()
		{
			if(!base.init())
				return false;

			initWindow( "PushMessageView" );
			_root = view as PushMessageView;
			_root.layer = MonoUIInterface.TopLayer + 100;
			_popUpGoList = new List<PushLineBean>();
			_popUpTextTimer = new Timer(500, 0);
			_popUpTextTimer.addEventListener(Events.TIMER, popUpTextTimerHandler);
			GameObjectUtil.show(_root.gameObject);
			GameObjectUtil.hide(_root.TopContainer.gameObject);
			GameObjectUtil.hide(_root.LineContainer.gameObject);
			
			_topPos = new Vector3(0, CommonFunction.ScreenH/2, 0);
			_lowerPos = new Vector3(0, - ( CommonFunction.ScreenH/2 ), 0);
			// The screen spans -ScreenH/2 to ScreenH/2; with ScreenH 640 this gives 0.85*640-320 =
			// 224, the y just above the first line slot.
			_lineWaitH = (_topPos.y -_lowerPos.y) * .85f + _lowerPos.y;
			_lineStartH = (_topPos.y -_lowerPos.y) * .5f + _lowerPos.y;
			_minH = _lineWaitH;
			
			return true;
		}
		
		public override void show ()
		{
			base.show ();
		}
		
		public override void hide()
		{
			base.hide();
			
			if (_effectGo != null)
			{
				_effectGo.transform.parent = null;
				GamePool.despawn(_effectGo);
				_effectGo = null;
			}
		}
		
		public void alert(string msg)
		{
			alert(msg, false, false);
		}

		public void alert( string msg, bool topWindowAlert, bool successFLG = false , bool showUI = true)
		{
			// With showUI false only the success effect runs, and it stays until hideEffect or
			// hide is called, because showSuccessEffect waits and hides only when showUI is true.
			if(showUI)
			{
				if( topWindowAlert )
				{
					StartCoroutine(showTopAlert(msg, successFLG));
				}
				else
				{
					showLine( msg );
				}
			}

			if (successFLG)
				StartCoroutine(showSuccessEffect(showUI));
		}
		
		private IEnumerator showSuccessEffect(bool showUI)
		{
			_root.EffectContainer.gameObject.SetActive(true);
			ParticleSystem effectParticle = null;
			AudioPlayer audioPlayer = null;
			// An effect already playing is reused and restarted rather than spawned twice.
			if(_effectGo == null)
			{
				_effectGo = GamePool.spawn("UI_LiHua", true);
				_effectGo.transform.parent = _root.EffectContainer.transform;
				_effectGo.transform.localPosition = Vector3.zero;
				_effectGo.transform.localRotation = Quaternion.Euler(Vector3.zero);
				_effectGo.transform.localScale = Vector3.one;
				GameObjectUtil.changeLayer(_effectGo, LayerMask.NameToLayer("NGUI"));
			}
			
			effectParticle = _effectGo.GetComponent<ParticleSystem>();
			if (effectParticle != null)
			{
				effectParticle.Play(true);
			}
			
			audioPlayer = _effectGo.GetComponent<AudioPlayer>();
			if (audioPlayer != null)
			{
				audioPlayer.play();
			}
			
			if (showUI)
			{
				yield return new WaitForSeconds(3f);
				
				hideEffect();
			}
		}
		
		public void hideEffect()
		{
			if (_effectGo != null)
			{
				_effectGo.transform.parent = null;
				GamePool.despawn(_effectGo);
				_effectGo = null;
			}
		}
		
		private IEnumerator showTopAlert(string msg, bool successFLG = false )
		{
			float screenH = CommonFunction.ScreenH;
			float delay = 0.3f;
			++_topAlertIndex;
			int alertIndex = _topAlertIndex;
			
			GameObjectUtil.show(_root.TopContainer.gameObject);
			Vector3 startPos = new Vector3(0, screenH/2 + 100, 0);
			Vector3 endPos = new Vector3(0, screenH/2, 0);
			_root.TopContainer.gameObject.transform.localPosition = startPos;
			_root.MessageLabel.text = msg;
			TweenPosition.Begin(_root.TopContainer.gameObject, delay, endPos);
			float wait = successFLG ? 3.6f : 3f;
			
			// The banner slides in over 0.3 s, then holds 3 s, or 3.6 s with a success effect.
			yield return new WaitForSeconds(delay + wait);
			
			// If another banner began meanwhile, this one stops here and leaves the container to
			// the newer coroutine.
			if(_instance == null || alertIndex != _topAlertIndex)
			{
				yield break;
			}
			
			TweenPosition.Begin(_root.TopContainer.gameObject, delay, startPos);
			
			yield return new WaitForSeconds(delay + 0.05f);
			
			if(_instance == null  || alertIndex != _topAlertIndex)
			{
				yield break;
			}
			
			GameObjectUtil.hide(_root.TopContainer.gameObject);
			
			hideEffect();
		}

		private void showLine( string msg )
		{
			GameObject lineGo = GamePool.spawn( "PushMessageLineItem", true);
			if(lineGo == null)
			{
				Debug.Log("PushMessageLineItem is null");
				return;
			}
			UILabel _messageLabel = GameObjectUtil.findChild(lineGo, "MessageLabel").GetComponent<UILabel>();
			if(_messageLabel == null)
			{
				Debug.Log("MessageLabel is null");
				return;
			}
			float popUpMaxCount = 5f;

			// Lines are refused when more than five are listed or when the last slot is below the
			// lowest allowed one; with _lineWaitH 224 and _lineH 50 the limit is 224-250 = -26, so
			// slots 174 down to -26 are allowed.
			if(_popUpGoList.Count > popUpMaxCount || _minH < _lineWaitH - _lineH * popUpMaxCount )
			{
				GamePool.despawn(lineGo);
				Debug.Log("Count > maxCount");
				return;
			}
			Debug.Log ("showLine : "+msg);
			UIPanel uiPanel = lineGo.GetComponent<UIPanel> ();
			if (uiPanel == null) 
			{
				Debug.Log("UIPanel is null");
				return;
			}

			uiPanel.depth = MonoUIInterface.TopLayer;

			_root.LineContainer.SetActive(true);
			_messageLabel.text = msg;
			_messageLabel.CheckLayer();
			_messageLabel.MakePixelPerfect();
			lineGo.transform.parent = _root.LineContainer.transform;
			lineGo.transform.localScale = Vector3.one;
			if (!_popUpTextTimer.running)
			{
				_popUpTextTimer.start();
			}
			PushLineBean pushLineBean = new PushLineBean();
			pushLineBean.go = lineGo;
			pushLineBean.panel = uiPanel;
			_popUpGoList.Add(pushLineBean);

			// Starts invisible for LineAlphaTween, and the handler is called directly so the line
			// appears without waiting for a timer tick.
			uiPanel.alpha = 0f;
			popUpTextTimerHandler(null);
		}
		
		private void popUpTextTimerHandler(Events evt)
		{
			float topPosY = _lineWaitH;
			float lineStarPosY = _lineStartH;

			if (_popUpGoList.Count == 0)
			{
				_minH = topPosY;
				return;
			}
			
			// Only the newest entry is placed; once it is marked shown, later calls do nothing
			// until another line is added.
			PushLineBean lineBean = _popUpGoList[_popUpGoList.Count-1];
			if (lineBean.isShow)
				return;
				
			lineBean.isShow = true;
			
			GameObject lineGo = lineBean.go;
			if (lineGo == null)
			{
				return;
			}
			GameObjectUtil.show(lineBean.go);
			// Each shown line takes the highest slot below _lineWaitH, one _lineH apart, that no
			// listed line still holds.
			_minH = topPosY - _lineH;
			// For example, with other lines at 174 and 124 the search steps past both and places
			// the new line at 74; if the line at 174 has left, 174 is reused.
			bool slotTaken = true;
			while (slotTaken)
			{
				slotTaken = false;
				foreach (PushLineBean other in _popUpGoList)
				{
					if (other != lineBean && other.go != null && Mathf.Approximately(other.go.transform.localPosition.y, _minH))
					{
						slotTaken = true;
						_minH = _minH - _lineH;
						break;
					}
				}
			}
			Vector3 pos = _topPos;
			pos.y = _minH;
			lineGo.transform.localPosition = pos;
			
            StartCoroutine(LineAlphaTween(lineBean));
		}
		
		private IEnumerator LineAlphaTween(PushLineBean lineBean)
		{
			float tweenTime = 0.2f;
			TweenAlpha.Begin(lineBean.go, tweenTime, 1f);
			
			// The line is fully shown for 1.2 s after a 0.2 s fade in.
			yield return new WaitForSeconds(tweenTime + 1.2f);

			// A line already removed from the list, or a destroyed module, skips the fade out and
			// pool return.
			if(destroyed || !_popUpGoList.Contains(lineBean))
			{
				yield break;
			}
			
			TweenAlpha.Begin(lineBean.go, tweenTime, 0f);
			// Leaving the list before the fade out ends frees its slot, so a new line may be
			// placed there while this one fades.
			_popUpGoList.Remove(lineBean);
			yield return new WaitForSeconds(tweenTime);			

			if(destroyed)
			{
				yield break;
			}
			
			lineBean.free = true;
			GamePool.instance.gcGameObject(lineBean.go);
		}
	}
	
	public class PushLineBean
	{
		public static int Index = 0;
		/// <summary>
		/// The static counter gives each bean a new id in order of creation.
		/// </summary>
		public int id = Index++;
		/// <summary>
		/// Set once popUpTextTimerHandler has placed the line.
		/// </summary>
		public bool isShow = false;
		public bool free = false;
		public GameObject go;
		public UIPanel panel;
	}
}
