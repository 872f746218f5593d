/*
 * Serializable holder for a default shop item ID and category (Weapon at first).
 */
using UnityEngine;
using System;

[Serializable]
public class ShopSceneInfo 
{
	public int defaultItemID = 0;
	public ShopCategory defaultCategory = ShopCategory.Weapon;
	public ShopSceneInfo(){}
}
