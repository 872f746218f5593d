/*
 * Holds one reward entry of a sign-in day: an item id, the sprite name shown for it and the amount
 * given.
 */
using UnityEngine;
using VelteLix;
using NetTime;



public class DailySignGiftItem {

	private DailySignModule loginGift = DailySignModule.instance;

	
	private int id;
	private string giftPic;
	private int count;
	public string GiftPic{
		set{giftPic = value;}
		get{return giftPic;}
	}
	public int Count{
		set{count = value;}
		get{return count;}
	}
	
	public int Id{
		set{id = value;}
		get{return id;}
	}
	
	
	private bool _canClickGet;

}
