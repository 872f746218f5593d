/*
 * Holds one first-top-up prize for FirstChongZhiPanel. ItemType picks how the prize is granted,
 * ItemId names the weapon or item, and the texture fills its slot.
 */
using UnityEngine;

public class ShouChongItem
{
    private int id;
    private int itemId;
    private ShouChongItemType itemType;

    private Texture _shouChongTexture;

    public Texture ShouChongTexture
    {
        get { return _shouChongTexture; }
        set { _shouChongTexture = value; }
    }
    /// <summary>
    /// Kept as text: the slot label shows it as is, and the grant code turns it into a number with
    /// int.Parse.
    /// </summary>
    private string _shouChongItemNum;

    public string ShouChongItemNum
    {
        get { return _shouChongItemNum; }
        set { _shouChongItemNum = value; }
    }

    public int Id
    {
        get{
            return id;
        }
        set{
            id = value;   
        }
    }

    public int ItemId
    {
        get {
            return itemId; 
        }
        set { 
            itemId = value;
        }
    }

    public ShouChongItemType ItemType
    {
        get{
            return itemType;
        }
        set{
            itemType = value;    
        }
    }
}
