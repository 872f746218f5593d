using UnityEngine;
using System.Collections.Generic;

namespace VelteLix
{
	/// <summary>
	/// 场景管理: the objects placed in the scene itself (not taken from the pool) that are
	/// active now; each adds itself on enable and removes itself on disable.
	/// </summary>
	public class SceneManager
	{
		private static SceneManager _instance;
		public static SceneManager instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new SceneManager();
				}
				return _instance;
			}
		}

		private List<GameObject> _goList = new List<GameObject>();

		public void addGo(GameObject go)
		{
			if (go != null)
			{
				_goList.Add(go);
			}
		}

		/// <summary>
		/// Removes one entry of go.
		/// </summary>
		public void removeGo(GameObject go)
		{
			_goList.Remove(go);
		}
	}
}
