using System.Collections;
using System.Collections.Generic;

namespace VelteLix
{
	/// <summary>
	/// Key/value map that keeps its keys in the order they were first put. get returns null for a
	/// key that is not there.
	/// </summary>
	public class HashMap
	{
		private Dictionary<object, object> _map = new Dictionary<object, object>();
		private ArrayList _keyList = new ArrayList();

		public HashMap()
		{
		}

		/// <summary>
		/// Copies the entries of map; null gives an empty map.
		/// </summary>
		public HashMap(HashMap map)
		{
			if (map == null)
			{
				return;
			}
			for (int i = 0; i < map._keyList.Count; ++i)
			{
				put(map._keyList[i], map._map[map._keyList[i]]);
			}
		}

		public void put(object key, object value)
		{
			if (key == null)
			{
				return;
			}
			if (!_map.ContainsKey(key))
			{
				_keyList.Add(key);
			}
			_map[key] = value;
		}

		public object get(object key)
		{
			object value;
			if (key == null || !_map.TryGetValue(key, out value))
			{
				return null;
			}
			return value;
		}

		public bool contains(object key)
		{
			return key != null && _map.ContainsKey(key);
		}

		public object remove(object key)
		{
			object value;
			if (key == null || !_map.TryGetValue(key, out value))
			{
				return null;
			}
			_map.Remove(key);
			_keyList.Remove(key);
			return value;
		}

		public void clear()
		{
			_map.Clear();
			_keyList.Clear();
		}

		/// <summary>
		/// A copy of the keys, so the map may change while the list is walked.
		/// </summary>
		public ArrayList getKeyList()
		{
			return new ArrayList(_keyList);
		}

		public int size
		{
			get { return _keyList.Count; }
		}

		public object this[object key]
		{
			get { return get(key); }
			set { put(key, value); }
		}
	}
}
