/*
 * Base class for every tutorial guide. It holds the guide's ID, its current and next phase and the
 * phase count, and drives the step sequence. The constructor calls the virtual OnBeginPhase(0), so
 * a subclass's phase 0 runs before the subclass constructor body and must not rely on state that
 * body sets. Each OnOperationComplete call advances one phase and either begins it or, on reaching
 * totalPhase, calls OnGuideComplete, which unregisters the guide from its GuideManager. In the
 * SelectLevel scene, the function panel's back state is set while a guide runs and cleared when it
 * ends.
 */
using UnityEngine;

public class GuideProcessBase
{
    #region field

    /// <summary>
    /// Starts at 0 as the default int and becomes -1 after a timeout. It reaches totalPhase on the
    /// final advance.
    /// </summary>
    protected int phase;
    /// <summary>
    /// identifier for guide process.
    /// </summary>
    private GuideIdentifier id;
    protected GuideManager manager;
    /// <summary>
    /// The phase the next normal advance moves to; a timeout leaves it unchanged.
    /// </summary>
    protected int nextPhase = 1;
    protected int totalPhase = 1;

    #endregion

    protected GuideProcessBase(GuideManager manager, GuideIdentifier identifier, int totalPhase)
    {
        this.manager = manager;
        this.id = identifier;
        this.totalPhase = totalPhase;
        if (Application.loadedLevelName == "SelectLevel")
        {
            GameObject.Find("FunctionPanelParent").GetComponent<SelectLevelNGUIPanel>().SetPanelBack(true);
        }
        OnBeginPhase(0);
    }

    #region properties
    /// <summary>
    /// Gets the identify.
    /// </summary>
    /// <value>The identify.</value>
    public GuideIdentifier ID
    {
        get { return this.id; }
    }

    /// <summary>
    /// Gets the phase.
    /// </summary>
    /// <value>The phase.</value>
    public int Phase
    {
        get { return this.phase; }
    }
    #endregion

    #region protected method
    /// <summary>
    /// Raises the guide complete event.
    /// </summary>
    public virtual void OnGuideComplete()
    {
        GuideUI.Instance.enabled = false;
        this.manager.UnRegisterGuideProcess(this.ID);
        //关于选关界面隐藏面板打开状态图标
        if (Application.loadedLevelName == "SelectLevel")
        {
            GameObject.Find("FunctionPanelParent").GetComponent<SelectLevelNGUIPanel>().SetPanelBack(false);
        }
    }

    /// <summary>
    /// Raises the operation complete event.
    /// </summary>
    /// <param name="timeout">If set to <c>true</c> timeout.</param>
    public virtual void OnOperationComplete(bool timeout = false)
    {
        Debug.Log("~~~~~~~~~~~~OnOperationComplete");
        if(timeout)
        {
            // A timeout hides GuideUI but leaves the guide registered and nextPhase untouched, so
            // a later normal call resumes the sequence.
            this.phase = -1;
            GuideUI.Instance.enabled = false;
            return;
        }

        this.phase = this.nextPhase;
        this.nextPhase++;

        // Example: with totalPhase 4, advances give phases 1, 2 and 3, then 4, which completes the
        // guide instead of beginning a phase.
        if(this.phase == this.totalPhase)
        {
            OnGuideComplete();
        }
        else
        {
            if (Application.loadedLevelName == "SelectLevel")
            {
                // Reasserted on every step while the guide is still running.
                GameObject.Find("FunctionPanelParent").GetComponent<SelectLevelNGUIPanel>().SetPanelBack(true);
            }
            //当前引导没有结束时进行下一步
            OnBeginPhase(this.phase);
            Debug.Log("guide start phase:" + this.phase + " totalPhase:" + this.totalPhase);
        }
    }

    /// <summary>
    /// Builds the parameter object that subclasses pass to GuideModule.ShowGuide.
    /// </summary>
    public GuideParameter setGuidParameter(string guideNameP, string descLabelP, string guideCompentP, string animatorNameP,Vector3 scaleP)
    {
        return new GuideParameter()
        {
            guideName = guideNameP,
            descLabel = descLabelP,
            guideCompent = guideCompentP,
            animatorName = animatorNameP,
            scale = scaleP
        };
    }
    protected virtual void OnBeginPhase(int phase)
    {

    }

    #endregion
}
