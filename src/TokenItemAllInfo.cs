using UnityEngine;

/// <summary>
/// Marks one pack of the buy-token panel: Id 1 to 4 are diamond packs, 5 and up gold packs.
/// </summary>
public class TokenItemAllInfo : MonoBehaviour
{
    public int Id;
}
