using UnityEngine;

/// <summary>
/// The lucky wheel's daily notice (prefab LuckyFabs/BoutiqueWarn): two lines about the free draw,
/// or one line when there is no network.
/// </summary>
public class BoutiquesInWarn : MonoBehaviour
{
    public UILabel str_head;
    public UILabel str_bottom;
    public UILabel netWorkStr;
}
