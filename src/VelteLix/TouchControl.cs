using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// 触摸控制: sends TOUCH_CLICK when a touch ends anywhere on the screen, and steers the scene
	/// camera around GameData.cameraTarget: it keeps the camera at a distance and height behind
	/// the target, lets a one-finger drag move the target inside a range, and a two-finger pinch
	/// zoom when allowed.
	/// </summary>
	public class TouchControl : UnityDispatcher
	{
		private static TouchControl _instance;
		public static TouchControl instance
		{
			get
			{
				if (_instance == null)
				{
					GameObject go = new GameObject("TouchControl");
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<TouchControl>();
				}
				return _instance;
			}
		}

		/// <summary>
		/// A 2D scene lies on the plane z = 0 rather than on the ground.
		/// </summary>
		public bool is2DScene = false;

		private int _cameraKind = 0;
		private float _distance = 3f;
		private float _height = 1f;
		private float _speed = 1f;
		private float _heightPercent = 0.5f;
		private float _maxDistance = 3f;
		private bool _limitDistance = false;
		private bool _moveEnabled = false;
		private bool _zoomEnabled = false;
		private bool _cameraActive = false;
		private Rect _moveRange;
		private bool _scrollH = false;
		private bool _scrollV = false;
		private Rect _scrollRect;
		private float _lastPinch = -1f;
		private Events _touchEvt = new Events(Events.TOUCH_CLICK);

		/// <summary>
		/// GameConstants.CameraPerspective or another camera kind of the scene.
		/// </summary>
		public void setCameraKind(int kind)
		{
			_cameraKind = kind;
		}

		/// <summary>
		/// Distance behind and height above the target; speed scales drag and zoom.
		/// </summary>
		public void setCameraDH(float distance, float height, float speed)
		{
			_distance = distance;
			_height = height;
			_speed = speed;
			_maxDistance = distance;
		}

		/// <summary>
		/// Part of the height the camera looks at above the target (0 the ground, 1 the top).
		/// </summary>
		public void setHeightPercent(float percent)
		{
			_heightPercent = percent;
		}

		public void setMoveEnable(bool enable)
		{
			_moveEnabled = enable;
		}

		public void setMoveRange(Rect range)
		{
			_moveRange = range;
		}

		/// <summary>
		/// With limit the zoom never takes the camera farther than the distance it was set to.
		/// </summary>
		public void setMaxDistance(bool limit)
		{
			_limitDistance = limit;
		}

		public void setZoomEnabled(bool enable)
		{
			_zoomEnabled = enable;
		}

		/// <summary>
		/// Drags inside rect scroll a view sideways (horizontal) or up and down (vertical)
		/// instead of moving the camera.
		/// </summary>
		public void setScrollViewDragEnabled(bool horizontal, bool vertical, Rect rect)
		{
			_scrollH = horizontal;
			_scrollV = vertical;
			_scrollRect = rect;
		}

		/// <summary>
		/// Puts the camera at its place behind the target now, and keeps it there from then on.
		/// </summary>
		public void setCameraToPosition()
		{
			_cameraActive = true;
			placeCamera();
		}

		void Update()
		{
			if (Input.touchCount == 1)
			{
				Touch touch = Input.GetTouch(0);
				if (touch.phase == TouchPhase.Ended)
				{
					_touchEvt.data.put("position", touch.position);
					dispatch(_touchEvt);
				}
				else if (touch.phase == TouchPhase.Moved)
				{
					drag(touch.position, touch.deltaPosition);
				}
				_lastPinch = -1f;
			}
			else if (Input.touchCount >= 2)
			{
				pinch(Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position));
			}
			else
			{
				_lastPinch = -1f;
			}
		}

		void LateUpdate()
		{
			if (_cameraActive)
			{
				placeCamera();
			}
		}

		private void drag(Vector2 position, Vector2 delta)
		{
			bool inScroll = (_scrollH || _scrollV) && _scrollRect.Contains(position);
			if (!_moveEnabled || inScroll || GameData.cameraTarget == null)
			{
				return;
			}
			// Dragging right moves the view right, so the target goes the other way.
			Vector3 pos = GameData.cameraTarget.transform.position;
			float scale = _speed * 0.01f;
			pos.x -= delta.x * scale;
			pos.z -= delta.y * scale;
			if (_moveRange.width > 0f && _moveRange.height > 0f)
			{
				pos.x = Mathf.Clamp(pos.x, _moveRange.xMin, _moveRange.xMax);
				pos.z = Mathf.Clamp(pos.z, _moveRange.yMin, _moveRange.yMax);
			}
			GameData.cameraTarget.transform.position = pos;
		}

		private void pinch(float fingerDistance)
		{
			if (_zoomEnabled && _lastPinch > 0f)
			{
				// Fingers moving apart bring the camera nearer.
				_distance -= (fingerDistance - _lastPinch) * _speed * 0.01f;
				_distance = Mathf.Max(_distance, 1f);
				if (_limitDistance)
				{
					_distance = Mathf.Min(_distance, _maxDistance);
				}
			}
			_lastPinch = fingerDistance;
		}

		private void placeCamera()
		{
			if (GameData.camera == null || GameData.cameraTarget == null)
			{
				return;
			}
			GameData.camera.orthographic = _cameraKind != GameConstants.CameraPerspective;
			Transform target = GameData.cameraTarget.transform;
			Transform cam = GameData.camera.transform;
			cam.position = target.position - target.forward * _distance + Vector3.up * _height;
			cam.LookAt(target.position + Vector3.up * _height * _heightPercent);
		}
	}
}
