/*
 * Shows a pooled particle effect above the object named "DefendTurret" while that turret's
 * turretCurrState is false, and removes it while the flag is true. OnEnable looks up the turret
 * and resets the counter. Update then spawns the effect once for each stretch where the flag stays
 * false, using n as a latch that resets whenever the flag turns true.
 */
using UnityEngine;

public class DefendMapTypeCheck : MonoBehaviour
{
    public GameObject xiaoGuo;

    private GameObject showPoint;
    private bool isPlay;
    private ParticleSystem[] particles;
    private DefendTurret defendTurret;
    private GameObject TurretPoint;
    /// <summary>
    /// 0 means nothing has been spawned since the flag was last true. Update raises it after
    /// spawning so that the effect is not respawned every frame.
    /// </summary>
    private int n = 0;

    private GameObject _cloneXiaoGuo;

    void OnEnable()
    {
        n = 0;
        TurretPoint = GameObject.Find("DefendTurret");
        // The turret is looked up only here, so it must exist when this component is enabled.
        defendTurret = TurretPoint.GetComponent<DefendTurret>();
    }

    void Update()
    {

        if(defendTurret.turretCurrState == true)
        {
            this.isPlay = false;
            this.StopXiaoGuo();
            n = 0;

        }
        else
        {
            this.isPlay = true;
            
        }
        
        if(isPlay && n == 0)
        {
            this.PlayXiaoGuo();
            n++;
        }
        

    }

    private void PlayXiaoGuo()
    {
        Vector3 point = TurretPoint.transform.position;
        _cloneXiaoGuo = VelteLix.GamePool.spawn( xiaoGuo, true) ;
        // If the pool returns nothing, nothing plays. Update still raises n, so there is no retry
        // until the flag turns true again.
        if(_cloneXiaoGuo == null)
        {
            return ;
        }
        _cloneXiaoGuo.transform.rotation =  Quaternion.Euler(270f,0f,0f);
        // Placed 1.5 units above the turret and turned 270 degrees about x.
        _cloneXiaoGuo.transform.position = new Vector3(point.x, point.y + 1.5f, point.z);
        particles = _cloneXiaoGuo.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem a in particles)
        {
            a.Play();
        }
    }

    private void StopXiaoGuo()
    {
        if (_cloneXiaoGuo == null) return;
        VelteLix.GamePool.despawn(_cloneXiaoGuo);
        _cloneXiaoGuo = null;
    }
}
