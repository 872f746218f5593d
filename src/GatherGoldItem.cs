/*
 * Spinning pickup that, when eaten, asks the eater's PlayerController to use item 2012 and then
 * runs the base pickup handling. Update turns it about y by rotSpeed degrees per second.
 */
using UnityEngine;

public class GatherGoldItem : EatableItem
{
    public float extraAtkRate;
    public float duration;
    public float rotSpeed;

    void Update()
    {
        transform.localEulerAngles = new Vector3(0.0f, transform.localEulerAngles.y + (Time.deltaTime * rotSpeed), 0.0f);
    }

    protected override void OnEaten(GameObject eater)
    {
        eater.GetComponent<PlayerController>().TryUseItem(2012);
        base.OnEaten(eater);
    }
}
