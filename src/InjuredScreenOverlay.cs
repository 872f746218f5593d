using UnityEngine;

public class InjuredScreenOverlay : MonoBehaviour {
    public Texture2D texInjuredOverlay;
	// Use this for initialization
	void Start () {
        // Starts disabled so Update stays idle until enabled.
        enabled = false;
	}
	
	public void InjuredForSeconds(float screenBloodDelay)
    {
       
    }
	
	// Update is called once per frame
	void Update () {
	
	}
	}
