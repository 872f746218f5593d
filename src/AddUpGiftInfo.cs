/*
 * Holds one tier's reward list, filled by AddUpChongZhi through ShouChongItems; GiftLevel,
 * CanClick and HasClick are plain stored values.
 */
using System.Collections.Generic;
using UnityEngine;

public class AddUpGiftInfo {
	
	public int GiftLevel{get;set;}
	
	private List<ShouChongItem> shouChongItems;
	
	public List<ShouChongItem> ShouChongItems{
		get{
			return this.shouChongItems;
		}
		set{
			this.shouChongItems = value;
		}
	}
	private bool _canClick;
	
	public bool CanClick{
		get{
			return this._canClick;
		}
		set{
			_canClick = value;
		}
	}
	private bool _hasClick;
	public bool HasClick{
		get{
			return _hasClick;
		}
		set{
			this._hasClick = value;
		}
	}
}
