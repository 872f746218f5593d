/*
 * Base class for pickups that only the main player can collect, by trigger contact. OnTriggerEnter
 * filters the touching collider, marks the item eaten, disables its collider and calls the virtual
 * OnEaten. Subclasses apply their effect in OnEaten and then call the base, which plays feedback
 * and returns the item to the pool. OnEnable re-arms the collider and the flag, so a pooled item
 * can be collected again.
 */
using UnityEngine;
using Boomlagoon.JSON;
using VelteLix;

public class EatableItem : MonoBehaviour
{
    public int itemID = 2101;
    public GameObject eatenEffect;
    public AudioClip eatenSoundFx;

    GameObject effect;
    bool eaten = false;

    protected virtual void OnTriggerEnter(Collider other)
    {
        // The eaten flag blocks a second trigger for a pickup that has already been taken.
        if (other.gameObject.tag != "Player" || eaten) return;

        if (other.gameObject != CommonFunction.getMainPlayer(false)) {
            Debug.Log("only main player can eaten item!");
            return ;
        }
        if (other.gameObject.activeSelf == false) {
            Debug.Log("other active = false");
            return ;
        }
        Debug.Log("name:" + other.gameObject.name + " activeSelf:" + other.gameObject.activeSelf);
        // The flag and the collider are both set before OnEaten runs, so further contacts during
        // the same pickup are ignored.
        eaten = true;

        collider.enabled = false;
        OnEaten(other.gameObject);
    }

    protected virtual void OnEnable()
    {
        collider.enabled = true;
        eaten = false;
    }

    protected virtual void OnEaten(GameObject eater)
    {
        if (eatenEffect) {
            // When CommonFunction.EatenGold() is true, the sound plays from an effect spawned at
            // the item's position. Otherwise it plays from the eater's own SoundFXController if
            // the eater has one. Both happen only when eatenEffect is assigned.
            if (CommonFunction.EatenGold()) {
                effect = GamePool.spawn(eatenEffect, transform.position, Quaternion.identity, true);
                effect.GetComponent<SoundFXController>().PlayOneShot(eatenSoundFx, 0, false);
            } else {
                SoundFXController sfc = eater.GetComponent<SoundFXController>();
                if (sfc != null) {
                    sfc.PlayOneShot(eatenSoundFx, 0, false);
                }
            }
        }
        try {
            // The pickup goes back to the pool through its parent object. The item itself is
            // despawned only if that call throws.
            if (transform.parent != null) {
                GamePool.despawn(gameObject.transform.parent.gameObject);
            }
        } catch (System.Exception) {
            GamePool.despawn(gameObject);
        }
    }
}
