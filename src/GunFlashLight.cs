/*
 * Flashes a gun's light, its light-panel tint and its muzzle effect for each shot. Start caches
 * the Light and the particle systems and mesh renderers under muzzleFlash, switches them off and
 * starts the flashLight coroutine, which polls needFlash every flashTime seconds. Flash raises
 * that flag and detaches muzzleFlash to place it at the QiangKou anchor facing QiangKouForward. It
 * then plays the particles, shows the renderers with a random roll and scale, and zeroes
 * timeCouter. FixedUpdate counts from that zero: it keeps the flash on the anchor, reattaches it
 * after particleDelay and hides the renderers after flashTime.
 */
using System.Collections;
using UnityEngine;
using VelteLix;

public class GunFlashLight : MonoBehaviour {

	public Transform muzzleFlash;

    public QiangKouAnchor QiangKouForward;
    public QiangKouAnchor QiangKou;
	 
	public float flashTime = 0.05f;
	public float lightTime = 0.1f;
	public float sizeChange = 0.2f;
	/// <summary>
	/// Seconds since the last Flash; FixedUpdate compares it with flashTime and particleDelay.
	/// </summary>
	private float timeCouter = 0;
    /// <summary>
    /// Scale of this object (not of muzzleFlash), used as the centre of the random scale chosen in
    /// Flash.
    /// </summary>
    private Vector3 defaultScale;
    private Light light = null;
	
	private bool needFlash = false;

	private Renderer lightPanelRender;
	private Color lightColor1;
	private Color lightColor2;
    public long id =TimeUtil.currentTimeMillis() % 100000;

	private Transform _lightPanel;

    private ParticleSystem[] _particles = null;
	private Renderer[] _renders = null;
    private Transform _tempFlashParent;
    private float particleDelay = 0.3f;
    /// <summary>
    /// Unity calls OnEnable before Start on the first enable, so this flag keeps OnEnable from
    /// starting a flashLight coroutine before Start has started the first one.
    /// </summary>
    private bool _flashStarted = false;
	void Start()
	{
        light = GetComponent<Light>();
        if (light != null)
        {
            light.enabled = false;
        }

		if (muzzleFlash) 
		{
            // Remembered so FixedUpdate can put the flash back under this parent after Flash has
            // detached it.
            _tempFlashParent = muzzleFlash.transform.parent;
            _particles = muzzleFlash.gameObject.GetComponentsInChildren<ParticleSystem>();
            CommonFunction.StopParticle(muzzleFlash.gameObject, _particles);

            _renders = muzzleFlash.GetComponentsInChildren<MeshRenderer>();
            defaultScale = transform.localScale;
            CommonFunction.StopRender(_renders);
		}

		StartCoroutine(flashLight());
		_flashStarted = true;
	}
    void OnEnable()
    {
        if (_flashStarted)
        {
            StopAllCoroutines();
            StartCoroutine(flashLight());
        }
        if (light != null)
        {
            light.enabled = false;
        }

        if (muzzleFlash)
        {
            CommonFunction.StopParticle(muzzleFlash.gameObject, _particles);
            CommonFunction.StopRender(_renders);
        }
    }
    void OnDestroy()
    {
        // A detached flash is no longer under its parent, so it is destroyed here along with this
        // component; while attached it is left alone.
        if (muzzleFlash != null && muzzleFlash.transform.parent == null)
        {
            Destroy(muzzleFlash.gameObject);
            muzzleFlash = null;
        }
    }

    public Transform lightPanel
	{
		get
		{
			return _lightPanel;
		}
		set
		{
			_lightPanel = value;
			if(_lightPanel != null)
			{
				lightPanelRender = _lightPanel.renderer;
				// Both tints come from the material's _TintColor and differ only in alpha: 0.05
				// for the resting state and 0.12 while flashing; the panel must carry a renderer.
				if(lightPanelRender.material.HasProperty("_TintColor"))
				{
					lightColor1 = lightPanelRender.material.GetColor("_TintColor");
					lightColor1.a = 0.05f;
				}
				if(lightPanelRender.material.HasProperty("_TintColor"))
				{
					lightColor2 = lightPanelRender.material.GetColor("_TintColor");
					lightColor2.a = 0.12f;
				}
			}
		}
	}
		
	public void Flash()
	{
        // fps low , then close light
        if (GameData.fpsPercent > 30f)
        {
            if (light == null)
            {
                light = GetComponent<Light>();
            }
        }
        else
        {
            if (light != null)
            {
                light.enabled = false;
            }
            light = null;
        }

		// needFlash is raised only while a light exists, so at low frame rates the panel tint
		// stops pulsing too.
		if(light != null)
		{
			needFlash = true;
		}

        if (QiangKou != null && QiangKouForward != null && muzzleFlash != null)
        {
            if (muzzleFlash.transform.parent != null)
            {
                // Detaching lets the world position and direction be set directly; FixedUpdate
                // reattaches it after particleDelay.
                muzzleFlash.transform.parent = null;
            }

            muzzleFlash.transform.forward = QiangKouForward.transform.position - QiangKou.transform.position;
            muzzleFlash.transform.position = QiangKou.transform.position;
        }

        if (muzzleFlash)
        {
            if (_particles != null && _particles.Length > 0)
            {
                CommonFunction.PlayParticle(muzzleFlash.gameObject, _particles);
            }

            if (_renders != null && _renders.Length > 0)
            {
                CommonFunction.StartRender(_renders);

                // random
                Vector3 angles = transform.localEulerAngles;
                // Example: with defaultScale (1,1,1) and sizeChange 0.2, x and z each land in 0.8
                // to 1.2 while y stays 1, and the roll falls anywhere in -180 to 180 degrees; both
                // go on this transform.
                angles.z = Random.Range(-180.0f, 180.0f);

                Vector3 scale = new Vector3(Random.Range(defaultScale.x - sizeChange, defaultScale.x + sizeChange), defaultScale.y, Random.Range(defaultScale.z - sizeChange, defaultScale.z + sizeChange));

                transform.localEulerAngles = angles;
                transform.localScale = scale;
            }
        }
		timeCouter = 0;
	}

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so this advances once per
        // physics step.
        timeCouter += Time.deltaTime;
        if (QiangKou != null && QiangKouForward != null && muzzleFlash != null)
        {
            muzzleFlash.transform.forward = QiangKouForward.transform.position - QiangKou.transform.position;
            muzzleFlash.transform.position = QiangKou.transform.position;

            if (timeCouter > particleDelay)
            {
                muzzleFlash.transform.parent = _tempFlashParent;
            }
        }

        if (_renders != null && _renders.Length > 0 && timeCouter > flashTime)
        {
            // The first renderer stands for the whole group when deciding whether to hide them.
            if (_renders[0].renderer.enabled == true)
            {
                CommonFunction.StopRender(_renders);
            }
        }
    }

	/// <summary>
	/// Each pass either holds the dim state for flashTime or, when needFlash is set, shows the
	/// bright state for flashTime and then the dim state for flashTime. Example: with flashTime
	/// 0.05, a flash waits up to 0.05 s to start, lasts 0.05 s, and the next cannot start sooner
	/// than 0.1 s after it began.
	/// </summary>
	IEnumerator flashLight()
	{
		float delay = flashTime;

		// The loop ends once this component is disabled; OnEnable starts it again.
		while(enabled)
		{
			if(!needFlash)
			{
				if(lightPanelRender != null)
				{
					lightPanelRender.material.SetColor("_TintColor", lightColor1);
				}
				if(light != null)
				{
					light.enabled = false;
				}
				yield return new WaitForSeconds(delay);
			}
			else
			{
				needFlash = false;

                if (lightPanelRender != null)
				{
					lightPanelRender.material.SetColor("_TintColor", lightColor2);
				}
				
				if(light != null)
				{
					light.enabled = true;
				}
				
				yield return new WaitForSeconds(delay);
				
				if(lightPanelRender != null)
				{
					lightPanelRender.material.SetColor("_TintColor", lightColor1);
				}
				
				if(light != null)
				{
					light.enabled = false;
				}
			yield return new WaitForSeconds(delay);
			}
		}
	}
}
