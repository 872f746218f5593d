/*
 * Spinning pickup that records itself as collected and gives the eater an ExtraHp buff with
 * extraHpRate for duration. EatableItem then plays feedback and returns it to the pool. Update
 * turns it about y by rotSpeed degrees per second.
 */
using UnityEngine;
using Boomlagoon.JSON;
using VelteLix;

public class WineItem : EatableItem
{
    public float extraHpRate;
    public float duration;
    public float rotSpeed;

    void Update() {
        transform.localEulerAngles = new Vector3(0.0f, transform.localEulerAngles.y + (Time.deltaTime * rotSpeed), 0.0f);
    }

    protected override void OnEaten(GameObject eater) {
        Counter.OnGetItem(itemID);

        eater.GetComponent<PlayerController>().OnTryAddBuff(PlayerBuff.ExtraHp, duration, extraHpRate);
        base.OnEaten(eater);
    }
}
