/*
 * Stores a selected character id and references to hero confirm and close buttons, a warning label
 * and a token info object; both morph unlock methods have empty bodies.
 */
using VelteLix;
using UnityEngine;

public class MuitUseMission
{
    private int selectCharId;


    public UIImageButton btnHeroSure { get; set; }
    public UIImageButton btnHeroClose { get; set; }
    public UILabel labWarnInfo { get; set; }
    public GameObject TokenInfo { get; set; }
    public int SelectCharId
    {
        get { return selectCharId; }
        set { selectCharId = value; }
    }

    public void MorphUnLockMission()
    {

    }

    public void MorphUnLockLevelMission()
    {

    }
}
