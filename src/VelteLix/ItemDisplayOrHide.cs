using System.Collections.Generic;
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Sits on the grid of a dragged list whose rows run down from y 0. Each frame it shows only
	/// the rows inside the visible height, measured from how far the list's panel has been dragged
	/// since Start, and hides the rest.
	/// </summary>
	public class ItemDisplayOrHide : MonoBehaviour
	{
		public List<GameObject> items = new List<GameObject>();
		//可见区域高度
		public float viewHeight = 336f;
		//上下多显示的范围，约一行
		public float margin = 56f;

		private Transform _panel;
		private float _startPanelY;

		void Start()
		{
			_panel = transform.parent;
			if (_panel != null)
			{
				_startPanelY = _panel.localPosition.y;
			}
		}

		void LateUpdate()
		{
			if (items == null)
			{
				return;
			}
			// Dragging the list up moves its panel up, so a row at y -280 comes into view once
			// the panel has moved 280 - viewHeight up.
			float scroll = 0f;
			if (_panel != null)
			{
				scroll = _panel.localPosition.y - _startPanelY;
			}
			GameObject item;
			for (int i = 0; i < items.Count; i++)
			{
				item = items[i];
				if (item == null)
				{
					continue;
				}
				float y = scroll + item.transform.localPosition.y;
				bool show = y <= margin && y >= -viewHeight - margin;
				if (item.activeSelf != show)
				{
					item.SetActive(show);
				}
			}
		}
	}
}
