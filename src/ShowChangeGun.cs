/*
 * Plays a frame-counted weapon-change pop-up. On enable, the info panel starts at 0.3 scale. For
 * 45 frames it eases toward 5 while the effect spins. At frame 80, time scale is reset and the
 * object despawns.
 */
using UnityEngine;
using VelteLix;

public class ShowChangeGun : MonoBehaviour {
    public GameObject weaponInfo;
    public UITexture effect;
    private int timeflag = 0;
    public float RotateSpeed = 10;
    public float ScaleSpeed = 0.05f;
	// Use this for initialization
	void Start () {
        weaponInfo.transform.localScale = new Vector3(0.3f, 0.3f, 1);
	}

	void OnEnable () {
        // The counter restarts whenever the pooled object is re-enabled.
        timeflag = 0;
        weaponInfo.transform.localScale = new Vector3(0.3f, 0.3f, 1);
	}
	
    void Update()
    {
        timeflag++;
        if (timeflag <= 45)
        {
            weaponInfo.transform.localScale = Vector3.Lerp(weaponInfo.transform.localScale, new Vector3(5, 5, 1), ScaleSpeed);
            effect.transform.Rotate(Vector3.forward, RotateSpeed * 0.02f);
        }
        if (timeflag == 45 + 35)
        {
            TimeOutClose();
        }
    }
    private void TimeOutClose()
    {
        Time.timeScale = 1;
        GamePool.despawn(gameObject);
    }
    
}
