/*
 * Inspector-set data holding a target's type, priority, radius and hate values; it has no
 * behaviour.
 */
using UnityEngine;
using VelteLix;

public class DamagableObject : MonoBehaviour
{ 
    public DamageableObjectType type;
    public int priority;
    public float selfRadium;
    public float baseHate;
    public string objName = string.Empty;
    public bool alive = true;
    public float hateCoeff = 0.01f;
}
