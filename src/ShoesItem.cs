/*
 * Spinning pickup that counts the item and gives the eater a SpeedUp buff with addSpeedPer (0.3 by
 * default) for duration (10 by default). The base pickup handling then plays feedback and despawns
 * it.
 */
using UnityEngine;

public class ShoesItem : EatableItem
{
    public float rotSpeed;
    public float addSpeedPer = 0.3f;
    public float duration = 10;
	
	void Update () 
	{
		transform.localEulerAngles = new Vector3(0.0f, transform.localEulerAngles.y + (Time.deltaTime * rotSpeed), 0.0f);
	}

    protected override void OnEaten(GameObject eater)
    {
        Counter.OnGetItem(itemID);

        eater.GetComponent<PlayerController>().OnTryAddBuff(PlayerBuff.SpeedUp, duration, addSpeedPer);
        base.OnEaten(eater);
    }
}
