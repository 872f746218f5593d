// Stand-in for Unity's Component: a part attached to a GameObject, with the GameObject's shortcuts.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _gameObject;

		/// <summary>
		/// There is no destroyed check here; Unity throws MissingReferenceException when gameObject
		/// is read on a destroyed component.
		/// </summary>
		public GameObject gameObject
		{
			get { return _gameObject; }
		}

		public Transform transform
		{
			get { return _gameObject != null ? _gameObject.transform : null; }
		}

		public override string name
		{
			get { return _gameObject != null ? _gameObject.name : base.name; }
			set
			{
				if (_gameObject != null)
					_gameObject.name = value;
				else
					base.name = value;
			}
		}

		public string tag
		{
			get { return _gameObject.tag; }
			set { _gameObject.tag = value; }
		}

		public bool CompareTag(string tag)
		{
			return _gameObject.CompareTag(tag);
		}

		public Renderer renderer { get { return _gameObject.renderer; } }
		public Collider collider { get { return _gameObject.collider; } }
		public Animation animation { get { return _gameObject.animation; } }
		public AudioSource audio { get { return _gameObject.audio; } }
		public Rigidbody rigidbody { get { return _gameObject.rigidbody; } }

		public Component GetComponent(string type) { return _gameObject.GetComponent(type); }
		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }

		public void SendMessage(string methodName, SendMessageOptions options) { _gameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { _gameObject.SendMessage(methodName, value, options); }
	}
}
