/*
 * Pooled gold coin that hops out when spawned, spins, blinks during its last two seconds and goes
 * back to the pool after existTime unless collected first. OnEnable rejects the coin when too many
 * are tagged Gold; otherwise it starts the Bumping and Disapearing coroutines. A coin is collected
 * by trigger contact with a Player-tagged object, or through AutoCollecting, which replaces the
 * hop with a flight to the given transform. Both paths end in OnEaten, which credits the gold to
 * the PlayerController, plays feedback and returns the coin to the pool.
 */
using UnityEngine;
using System.Collections;

public class Gold : MonoBehaviour 
{
    public int itemID = 2101;
    public GameObject eatenEffect;
    public AudioClip eatenSoundFx;

    [HideInInspector]
    public int gold = 10;
	public float rotateSpeed = 180.0f;
    public float existTime = 4.0f;
    public float bumpTime = 0.5f;

	bool eaten;
	Vector3 startPosition;
	float startTime;

    void OnEnable() 
	{
        eaten = false;

        // 金币数量限制为最大5个
        GameObject[] arr = FindTag.instance.finds("Gold", false);

        // With more than five found, the coin goes straight back to the pool and none of its
        // coroutines start.
        if (arr.Length > 5)
        {
            VelteLix.GamePool.instance.gcGameObject(gameObject);
            return;
        }
        else
        {
            VelteLix.GameObjectUtil.staticGameObject(gameObject);
            startTime = Time.time;
            startPosition = transform.position;
            // Bumping is started by name because AutoCollecting stops it by name. StopCoroutine
            // with a string only stops coroutines that were started that way.
            StartCoroutine("Bumping");
            StartCoroutine(Disapearing());
        }
	}
	
	void OnDisable()
	{

	}

    public void AutoCollecting(Transform player)
    {
        StopCoroutine("Bumping");
        StartCoroutine(FlyTowards(player));
    }

	void Update() 
	{
		transform.RotateAroundLocal(Vector3.up, rotateSpeed*Time.deltaTime);
	}

    protected void OnEaten(GameObject eater)
    {
        if (eater == null) 
			return;
        
		PlayerController pc = eater.GetComponent<PlayerController>();
		
        if (pc != null)
        {
            // Credits the coin's gold value to the player that touched it.
            pc.OnTryCollectGold(gold);
        }

        if (eatenEffect)
        {
            if (CommonFunction.EatenGold())
            {
				if (pc != null )
					{
	                	// The effect coroutine runs on the player's component rather than on this
	                	// coin, which is handed to the pool just below.
	                	pc.StartCoroutine(ShowEatenEffect(eatenEffect.name));
					}
            }
            else
            {
                SoundFXController sfc = eater.GetComponent<SoundFXController>();
                if (sfc != null)
                {
                    sfc.PlayOneShot(eatenSoundFx, 0, false);
                }
            }
        }

		try {
			VelteLix.GamePool.instance.gcGameObject(transform.gameObject);
		} catch (System.Exception ex) {
			Debug.Log(ex.Message + "\n" + ex.StackTrace);
		}
	}

	IEnumerator Bumping ()
	{
		while(true)
		{
			float timeLen = Time.time - startTime;
			if(timeLen < bumpTime)
			{
				// For bumpTime seconds the coin moves one unit along x per second and rises on
				// half a sine wave. With bumpTime 0.5, at 0.25 s it is 0.25 to the right and 1 up,
				// and at 0.5 s it is back at its starting height.
				transform.position = startPosition + new Vector3(timeLen, Mathf.Sin(timeLen*3.14f/bumpTime), 0);
			}
			else
			{
				// Once the hop ends, y snaps back to the starting height while x keeps its last
				// offset.
				transform.position = new Vector3(transform.position.x, startPosition.y, transform.position.z);
				break;
			}
			yield return new WaitForEndOfFrame();
		}
	}

    IEnumerator Disapearing()
    {
        // With existTime 4, the coin stays solid for 2 s, blinks for 2 s and then returns to the
        // pool.
        yield return new WaitForSeconds(existTime - 2.0f);
        StartCoroutine(Blinking());
        yield return new WaitForSeconds(2.0f);

        if (gameObject != null)
        {
            VelteLix.GamePool.instance.gcGameObject(transform.gameObject);
        }
    }

    IEnumerator Blinking()
    {
        while (renderer != null)
        {
            // Toggles visibility every 0.1 s for as long as the coroutine keeps running.
            renderer.enabled = !renderer.enabled;
            yield return new WaitForSeconds(0.1f);
        }
    }

    IEnumerator FlyTowards(Transform target)
    {
        while (enabled)
        {
            Vector3 delta = target.position - transform.position;
            float deltaMag = delta.magnitude;
            // The coin moves a fixed 0.5 units toward the target each frame and snaps onto it once
            // within 1 unit. From 3.2 units away it takes five steps to reach 0.7, and it is then
            // eaten.
            if (deltaMag <= 1.0f)
            {
                transform.position = target.position;
                OnEaten(target.gameObject);                
                break;
            }
            transform.position += delta / deltaMag * 0.5f;
            yield return new WaitForEndOfFrame();
        }
    }

    protected void OnTriggerEnter(Collider other)
    {
        // Only a Player-tagged collider can take the coin, and the eaten flag blocks a second
        // contact.
        if (other.gameObject.tag != "Player" || eaten)
            return;

        eaten = true;
        OnEaten(other.gameObject);        
    }

    IEnumerator ShowEatenEffect(string libName)
    {
        // The effect is taken from the pool by prefab name, shown for one second and then
        // returned.
        GameObject effect = VelteLix.GamePool.instance.createGameObject(libName, true, null);
        effect.transform.position = transform.position;
        VelteLix.GameObjectUtil.show(effect);
        effect.GetComponent<SoundFXController>().PlayOneShot(eatenSoundFx, 0, false);
        yield return new WaitForSeconds(1.0f);
        VelteLix.GamePool.instance.gcGameObject(effect);
    }
}
