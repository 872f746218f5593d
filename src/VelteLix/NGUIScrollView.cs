using System.Collections.Generic;
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Keeps the rows of a scrolled NGUI grid: adds rows under the grid, lays them out in a row or
	/// a column, and returns them all to the pool on clear.
	/// </summary>
	public class NGUIScrollView
	{
		private UIGrid _grid;
		private bool _horizontal;
		private List<GameObject> _elementList = new List<GameObject>();

		public NGUIScrollView(UIGrid grid, bool horizontal)
		{
			_grid = grid;
			_horizontal = horizontal;
			if (_grid != null)
			{
				_grid.arrangement = _horizontal ? UIGrid.Arrangement.Horizontal : UIGrid.Arrangement.Vertical;
			}
		}

		/// <summary>
		/// Adds a row made from the pool object of that name; returns null when the pool has none.
		/// </summary>
		public GameObject addElement(string elementName)
		{
			GameObject go = GamePool.instance.createGameObject(elementName, true, null);
			if (go == null)
			{
				Debug.Log("NGUIScrollView element is null, name:" + elementName);
				return null;
			}
			addElement(go);
			return go;
		}

		public void addElement(GameObject go)
		{
			if (go == null || _grid == null)
			{
				return;
			}
			go.transform.parent = _grid.transform;
			go.transform.localScale = Vector3.one;
			if (!_elementList.Contains(go))
			{
				_elementList.Add(go);
			}
			_grid.Reposition();
		}

		/// <summary>
		/// Returns every row to the pool.
		/// </summary>
		public void clear()
		{
			for (int i = 0; i < _elementList.Count; i++)
			{
				if (_elementList[i] != null)
				{
					GamePool.despawn(_elementList[i]);
				}
			}
			_elementList.Clear();
			if (_grid != null)
			{
				_grid.Reposition();
			}
		}
	}
}
