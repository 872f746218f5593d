/*
 * Fades out scenery that blocks this object's forward view. Start launches a coroutine that runs
 * every half second while the component is enabled. Each pass casts a ray 10 units forward against
 * blockerMask. A newly hit transform has all its AutoTransparent children made transparent and the
 * previously hit one is restored. When nothing is hit, the last one is restored and forgotten.
 */
using UnityEngine;
using System.Collections;

public class EliminateBlock : MonoBehaviour {
    
    public LayerMask blockerMask; 
    private RaycastHit hitInfo; 
    /// <summary>
    /// Transform whose children were made transparent by the latest check; null when nothing is
    /// faded.
    /// </summary>
    private Transform lastHit; 
	private CameraFollow cameraScript;
	// Use this for initialization
	void Start () {
		cameraScript = VelteLix.GameData.zombieCameraFollow;
		if(cameraScript == null && VelteLix.GameData.cameraShakeRoot != null)
		{
			cameraScript = VelteLix.GameData.cameraShakeRoot.GetComponent<CameraFollow>();
		}
		StartCoroutine(CheckViewBlocking()); 
	}
	
	// Update is called once per frame
	void Update () {
	}
    IEnumerator CheckViewBlocking() 
    {
        AutoTransparent[] trans = null;    
        AutoTransparent t = null;
        while (enabled)
        {
            if(Physics.Raycast(transform.position, transform.forward, out hitInfo, 10, (int)blockerMask))  
            {  
                
                // Hitting the same object as the previous check changes nothing, so materials are
                // not reset on every tick.
                if (lastHit == null || hitInfo.transform != lastHit)  
                {
                  trans = hitInfo.transform.GetComponentsInChildren<AutoTransparent>();
                     var len = trans.Length; 
                   for(var i=0;i<len;i++){ 
                       t = trans[i]; 
                       t.SetMat(true);
                   } 
                   if(lastHit!= null){ 
                       trans = lastHit.GetComponentsInChildren<AutoTransparent>(); 
                        len= trans.Length; 
                       for(var i=0;i<len;i++){ 
                           t = trans[i]; 
                           t.SetMat(false); 
                       }    
                   }    
                   lastHit = hitInfo.transform;  
                         
                 
                } 
             
            }  
            else   
            {  
                // Nothing blocks the view now, so restore the last blocker once and clear it so
                // later misses skip this.
                if(lastHit!=null){
                    trans = lastHit.GetComponentsInChildren<AutoTransparent>();
                  var len= trans.Length; 
                   for(var i=0;i<len;i++){ 
                       t = trans[i]; 
                       t.SetMat(false); 
                   }   
                   lastHit = null;
                }
            } 
            // The half-second interval keeps the raycast and component lookups off the per-frame
            // path.
            yield return new WaitForSeconds(0.5f); 
        }
    }
    
    
    
}
