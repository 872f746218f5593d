/*
 * Spinning pickup that counts the item and gives the eater a DmgAbsorb buff for duration with a
 * value of 10000. It then defers to the base pickup handling.
 */
using UnityEngine;

public class ShieldItem : EatableItem {
    public float rotSpeed;
    public float duration;

    void Update() {
        transform.localEulerAngles = new Vector3(0.0f, transform.localEulerAngles.y + (Time.deltaTime * rotSpeed), 0.0f);
    }

    protected override void OnEaten(GameObject eater) {
        Counter.OnGetItem(itemID);

        eater.GetComponent<PlayerController>().OnTryAddBuff(PlayerBuff.DmgAbsorb, duration, 10000f);

        base.OnEaten(eater);
    }
}
