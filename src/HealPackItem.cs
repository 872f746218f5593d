/*
 * Spinning pickup that, when eaten, counts the item and asks the eater's PlayerController to
 * recover addHp health. It then runs the base pickup handling.
 */
using UnityEngine;

public class HealPackItem : EatableItem
{
    public int addHp;
    public float rotSpeed;
	
	void Update () 
	{
		transform.localEulerAngles = new Vector3(0.0f, transform.localEulerAngles.y + (Time.deltaTime * rotSpeed), 0.0f);
	}

    protected override void OnEaten(GameObject eater)
    {
        Counter.OnGetItem(itemID);

        eater.GetComponent<PlayerController>().OnTryHpRecovery(addHp);
        
        base.OnEaten(eater);
    }
}
