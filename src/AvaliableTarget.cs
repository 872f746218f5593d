/*
 * Wraps one possible target for an AI and scores it. The constructor caches the target's
 * DamagableObject and Transform along with the observer's Transform. UpdateValue then recomputes
 * the flat XZ distance and the unit direction first, and the hate score second, because the score
 * subtracts that distance.
 */
using UnityEngine;

public class AvaliableTarget
{
    public DamagableObject targetInfo;
    public Transform targetTransform;
    public float accmDmg;

    private float distance;
    private float hateValue;
    private Vector3 toTarget;
    private Transform self;

    public AvaliableTarget()
    {

    }

    public AvaliableTarget(GameObject target, Transform self)
    {
        if (target == null)
        {
            Debug.Log("target is null");
            return;
        }
        this.targetInfo = target.GetComponent<DamagableObject>();
        this.targetTransform = target.transform;
        this.accmDmg = 0;
        this.self = self;
        CalcDistance();
    }

    public bool IsNull
    {
        get { return targetInfo == null || targetTransform == null; }
    }

    public float Distance
    {
        get { return distance; }
    }

    public float HateValue
    {
        get { return hateValue; }
    }

    public Vector3 toDir
    {
        get { return toTarget; }
    }

    public void UpdateValue()
    {
        CalcDistance();
        CalcHateValue();
    }

    private void CalcDistance()
    {
        if (targetTransform)
        {
            float dx = targetTransform.position.x - self.position.x;
            float dz = targetTransform.position.z - self.position.z;
            // Y stays zero, so the direction is horizontal. Normalize sets it to zero when both
            // differences are tiny.
            toTarget.x = dx;
            toTarget.z = dz;
            toTarget.Normalize();
            // Distance is measured to the target's edge, not its centre. For example, a 5 unit gap
            // with selfRadium 1 gives 4. The value can go negative when the two overlap.
            distance = Mathf.Sqrt(dx * dx + dz * dz) - targetInfo.selfRadium;
        }
        else
        {
            toTarget = Vector3.zero;
            distance = float.PositiveInfinity;
        }
    }

    private void CalcHateValue()
    {
        // Accumulated damage plus base hate, scaled by hateCoeff, minus one per unit of distance.
        // For example, (10 + 5) * 2 - 4 = 26.
        hateValue = (accmDmg + targetInfo.baseHate) * targetInfo.hateCoeff - distance;
    }
}
