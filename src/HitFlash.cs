/*
 * Makes every skinned mesh under this object blink for a limited time. Materials are gathered
 * once. Enabling the component or calling refresh restarts the count and the clock and starts the
 * timer. Each timer tick paints all materials either white or the stored color. Once more than
 * delayTime seconds have passed, the tick disables the component, and OnDisable stops the timer
 * and leaves the materials white.
 */
using UnityEngine;
using VelteLix;

public class HitFlash : MonoBehaviour
{
    private float _startFlashTime = 0;
    /// <summary>
    /// Built only while null, so Awake and refresh share one collection; slots stay null for
    /// renderers without a material and are skipped when colors are applied.
    /// </summary>
    private Material[] _matArray = null;
    private int _flashCount = 0;
    private float _delayTime = 2.0f;
    
    /// <summary>
    /// Alternate flash color; setOldColor changes it, and every disable sets it back to this red.
    /// </summary>
    private Color _oldColor = new Color(1f, 0, 0, 1f);
    private Color _whiteColor = Color.white;
    
    private Timer _timer = null;
    
    void Awake()
    {
        if( _matArray  == null)
        {
            SkinnedMeshRenderer[] smrArray = this.GetComponentsInChildren<SkinnedMeshRenderer>();
            _matArray = new Material[smrArray.Length];
            for(int i = 0; i < smrArray.Length; i++)
            {
                SkinnedMeshRenderer smr = smrArray[i];
                if((smr != null) && (smr.material != null))
                    _matArray[i] = smr.material;
            }
        }
        
        // Created in Awake because Unity runs Awake before OnEnable, and refresh needs the timer
        // to exist.
        _timer = new Timer(60);
        _timer.addEventListener(Events.TIMER, timerTick);
    }
    
    public float delayTime
    {
        get{
            return _delayTime;
        }
        set{
            _delayTime = value;
        }
    }

    void OnEnable() {
        refresh();
    }
    
    public void refresh()
    {
        if( _matArray  == null)
        {
            SkinnedMeshRenderer[] smrArray = this.GetComponentsInChildren<SkinnedMeshRenderer>();
            _matArray = new Material[smrArray.Length];
            for(int i = 0; i < smrArray.Length; i++)
            {
                SkinnedMeshRenderer smr = smrArray[i];
                if((smr != null) && (smr.material != null))
                    _matArray[i] = smr.material;
            }
        }
        
        _flashCount = 0;
        // Restarting the clock means a refresh during a flash lets it run a full delayTime from
        // now.
        _startFlashTime = Time.time;
        
        // Only starts the timer when it is not already running.
        if(_timer.running == false)
            _timer.start();
    }
    
    void OnDisable()
    {
        Color flashColor = _whiteColor;
        _startFlashTime = 0;
        _oldColor = new Color(1f, 0, 0, 1f);
        _timer.stop();
        
        if( _matArray != null )
        {
            foreach(Material mat in _matArray )
            {
                if(mat == null)
                    continue;
                mat.color = flashColor;
            }
        }
    }
    
    public void setOldColor(Color color)
    {
        _oldColor = color;
    }
    void timerTick(Events evt)
    {
        Color flashColor = _whiteColor;
        if(Time.time - _startFlashTime > _delayTime)
        {
            // Example: with delayTime 2 and a refresh at time 10, the first tick after time 12
            // lands here; disabling triggers OnDisable, which stops the timer and restores white.
            this.enabled = false;
            return;
        }
        
        // Even counts give white and odd counts the stored color, so ticks go white, color, white,
        // and so on.
        if( (_flashCount%2) == 0)
            flashColor = _whiteColor;
        else
            flashColor = _oldColor;
        
        foreach(Material mat in _matArray )
        {
            if(mat == null)
                continue;
            mat.color = flashColor;
        }
        
        _flashCount ++;
    }
    
}
