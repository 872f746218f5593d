// Stand-in for Unity's Input: the touches and keys that the host feeds in.
// The host's calls are queued and take effect from the next frame, one change per finger or key
// a frame, so a tap is Began in one frame and Ended in the next, and a key press is down in one
// frame and up in the next.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		sealed class HostEvent
		{
			public int Finger;       // finger id, or -1 for a key
			public KeyCode Key;
			public TouchPhase Phase; // Began (down), Moved, Ended (up); keys use Began and Ended
			public Vector2 Position;
		}

		static readonly List<HostEvent> _queue = new List<HostEvent>();
		static readonly List<Touch> _touches = new List<Touch>();
		static readonly Dictionary<KeyCode, TouchPhase> _keys = new Dictionary<KeyCode, TouchPhase>();
		static int _frame = -1;
		static int _nextFinger;

		static Input()
		{
			EngineHost.ResetHooks.Add(Forget);
		}

		// ---- host side ----

		// A tap at a screen point (pixels from the bottom left): down in the next frame, up in the one after.
		public static void HostTouch(float x, float y)
		{
			int finger = HostTouchDown(x, y);
			HostTouchUp(finger);
		}

		// Puts a finger down and keeps it there until HostTouchUp; gives the finger's id.
		public static int HostTouchDown(float x, float y)
		{
			int finger = _nextFinger++;
			_queue.Add(new HostEvent { Finger = finger, Phase = TouchPhase.Began, Position = new Vector2(x, y) });
			return finger;
		}

		public static void HostTouchMove(int fingerId, float x, float y)
		{
			_queue.Add(new HostEvent { Finger = fingerId, Phase = TouchPhase.Moved, Position = new Vector2(x, y) });
		}

		public static void HostTouchUp(int fingerId)
		{
			_queue.Add(new HostEvent { Finger = fingerId, Phase = TouchPhase.Ended });
		}

		// A key press by KeyCode name ("Escape", "B"; case does not matter): down next frame, up the frame after.
		public static void HostKey(string name)
		{
			KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
			_queue.Add(new HostEvent { Finger = -1, Key = key, Phase = TouchPhase.Began });
			_queue.Add(new HostEvent { Finger = -1, Key = key, Phase = TouchPhase.Ended });
		}

		// A finger that taps while the host's click on an object is delivered (a tap on a phone is a
		// touch that ends as NGUI sends OnClick): counted from now to EndClickTouch, in this frame only.
		internal static int BeginClickTouch()
		{
			Advance();
			int finger = _nextFinger++;
			Touch t = new Touch();
			t.fingerId = finger;
			t.tapCount = 1;
			t.phase = TouchPhase.Ended;
			t.deltaTime = Time.deltaTime;
			_touches.Add(t);
			return finger;
		}

		internal static void EndClickTouch(int fingerId)
		{
			_touches.RemoveAll(t => t.fingerId == fingerId);
		}

		// ---- game side ----

		public static int touchCount
		{
			get
			{
				Advance();
				return _touches.Count;
			}
		}

		public static Touch[] touches
		{
			get
			{
				Advance();
				return _touches.ToArray();
			}
		}

		public static Touch GetTouch(int index)
		{
			Advance();
			return _touches[index];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			Advance();
			TouchPhase phase;
			return _keys.TryGetValue(key, out phase) && phase == TouchPhase.Began;
		}

		public static bool GetKeyUp(KeyCode key)
		{
			Advance();
			TouchPhase phase;
			return _keys.TryGetValue(key, out phase) && phase == TouchPhase.Ended;
		}

		// Brings the touches and keys to the current frame, on the frame's first read (a frame in which
		// nothing reads input leaves the queue for the next one, so no Began or key down goes unseen).
		static void Advance()
		{
			if (_frame == Time.frameCount)
				return;
			_frame = Time.frameCount;

			_touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < _touches.Count; i++)
			{
				Touch t = _touches[i];
				t.phase = TouchPhase.Stationary;
				t.deltaPosition = Vector2.zero;
				t.deltaTime = Time.deltaTime;
				_touches[i] = t;
			}
			List<KeyCode> released = new List<KeyCode>();
			foreach (KeyValuePair<KeyCode, TouchPhase> k in _keys)
				if (k.Value == TouchPhase.Ended)
					released.Add(k.Key);
			foreach (KeyCode k in released)
				_keys.Remove(k);
			foreach (KeyCode k in new List<KeyCode>(_keys.Keys))
				_keys[k] = TouchPhase.Stationary;

			// Apply queued events in order, at most one for each finger or key this frame.
			HashSet<string> changed = new HashSet<string>();
			List<HostEvent> later = new List<HostEvent>();
			foreach (HostEvent e in _queue)
			{
				string who = e.Finger >= 0 ? "f" + e.Finger : "k" + e.Key;
				if (changed.Contains(who))
				{
					later.Add(e);
					continue;
				}
				changed.Add(who);
				if (e.Finger < 0)
				{
					_keys[e.Key] = e.Phase;
					continue;
				}
				int at = _touches.FindIndex(t => t.fingerId == e.Finger);
				if (e.Phase == TouchPhase.Began)
				{
					Touch t = new Touch();
					t.fingerId = e.Finger;
					t.position = e.Position;
					t.tapCount = 1;
					t.phase = TouchPhase.Began;
					t.deltaTime = Time.deltaTime;
					_touches.Add(t);
				}
				else if (at >= 0)
				{
					Touch t = _touches[at];
					if (e.Phase == TouchPhase.Moved)
					{
						t.deltaPosition = e.Position - t.position;
						t.position = e.Position;
					}
					t.phase = e.Phase;
					_touches[at] = t;
				}
			}
			_queue.Clear();
			_queue.AddRange(later);
		}

		static void Forget()
		{
			_queue.Clear();
			_touches.Clear();
			_keys.Clear();
			_frame = -1;
		}
	}
}
