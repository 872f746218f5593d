/*
 * Draws an immediate-mode tutorial overlay on the main camera. Each OnGUI frame, flags set by the
 * public Show methods decide what appears: invisible buttons that block clicks outside activeArea,
 * a dimmed mask around maskArea, a frame, an animated finger with a tip box chosen by
 * FingerShowType, and a modal info board. Positions are in a 1024x768 layout converted to screen
 * pixels by CsGUI. The board grows in through PopUp and leaves through ShrenkIn, which hides it
 * and runs the confirm callback. A board can close on its confirm button, on WaitForAutoClose, or
 * after a delay handled by WaitForShowGuideInfoBroad.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 主要用来显示遮罩层、箭头指向、鼠标指向 ，信息告知界面
/// </summary>
public class GuideUI : MonoBehaviour
{
	/// <summary>
	/// Within this class the only call, from ShrenkIn, passes false.
	/// </summary>
	public delegate void NotifyInfoFun(bool timeOut = false);

	/// <summary>
	/// Runs inside OnGUI each frame while the board is fully shown, so it may draw IMGUI controls.
	/// </summary>
	public delegate void ShowInfoFunc();

    public GUISkin guideSkin;

    public Texture2D texFingerUp;

    public Texture2D texFingerDown;

    public Texture2D texFingerThumb;

    public Texture2D texTipBg;

    public Texture2D texActiveAreaFrame;

    /// <summary>
    /// 用来遮挡不希望玩家操作画面
    /// </summary>
    private Texture2D texMask;

    /// <summary>
    /// 提示文字的风格
    /// </summary>
    private GUIStyle tipStyle;

    /// <summary>
    /// Selects which finger-drawing branch OnGUI takes.
    /// </summary>
    private FingerShowType showType;

    /// <summary>
    /// 可以点击的区域
    /// </summary>
    private Rect activeArea;

    /// <summary>
    /// 遮罩层大小
    /// </summary>
    private Rect maskArea;


    private float roundRadium;

    /// <summary>
    /// 箭头偏移量
    /// </summary>
    private float yDisplacement;

    private float xDisplacement;

    /// <summary>
    /// 是否只允许点击一个区域 ，除此区域外的所有区域都无法点击
    /// </summary>
    private bool exclusiveActiveArea;

    private bool showMaskLayer = false;

    /// <summary>
    /// 手指的显示和隐藏的控制
    /// </summary>
    private bool showFinger = false;
    
    /// <summary>
    /// 框的显示和隐藏的控制
    /// </summary>
    private bool showActiveAreaFrame = false;

    /// <summary>
    /// 显示信息的对话框
    /// </summary>
    public Texture2D texInfoBoard;

    /// <summary>
    /// 显示信息对话框的信息风格
    /// </summary>
    public GUIStyle infoStyle;

    /// <summary>
    /// 具体的信息
    /// </summary>
    private string tipInfo;

    /// <summary>
    /// 显示信息的本地显示、
    /// </summary>
    private bool showGuideBroad = false;

    /// <summary>
    /// 信息动态信息回调函数
    /// </summary>
    private ShowInfoFunc infoFunc;

    /// <summary>
    /// 引导信息框确认操作回调函数
    /// </summary>
    private NotifyInfoFun onComfirmFunc;

    private string yesButton;

    /// <summary>
    /// 是否显示确定按钮
    /// </summary>
    private bool showYesButton = true;

    /// <summary>
    /// True from a board Show call until PopUp finishes; while set, ShowBroad draws only the board
    /// frame.
    /// </summary>
    private bool playPopupAnimation = false;

    /// <summary>
    /// Set by ShrenkIn and cleared by PopUp, or by ShrenkIn itself when it is interrupted.
    /// </summary>
    private bool playShrenkinAnimation = false;

    /// <summary>
    /// Current board rectangle in screen pixels, rewritten each frame by PopUp and ShrenkIn.
    /// </summary>
    private Rect boardRect;

    private GUIStyle shopButtonStyle;

    /// <summary>
    /// Kept so a later board call can stop a pending auto-close.
    /// </summary>
    private Coroutine autoCloseRoutine;

    public static GuideUI Instance
    {
        get
        {
            // The lookup runs on every access and needs Camera.main to exist. The component is
            // added on first use, so all callers share one instance on the main camera.
            GuideUI guideUI = Camera.main.GetComponent<GuideUI>();

            if (!guideUI)
            {
                guideUI = Camera.main.gameObject.AddComponent<GuideUI>();
            }

            return guideUI;
        }
    }

    // Use this for initialization
    void Start()
    {
		Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~GuideUI");

        //显示提示信息的风格
        infoStyle = new GUIStyle();
        // Sizes are given for the 1024x768 layout and scaled by CsGUI.CY; guideSkin must be
        // assigned before Start runs.
        infoStyle.font = guideSkin.font;
        infoStyle.fontSize = (int)CsGUI.CY(30f);
        infoStyle.normal.textColor = Color.white;
        infoStyle.alignment = TextAnchor.MiddleCenter;
        infoStyle.fontStyle = FontStyle.Bold;
        infoStyle.richText = true;
        infoStyle.wordWrap = true;
        tipStyle = new GUIStyle(guideSkin.GetStyle("labTip"));
        tipStyle.fontSize = (int)CsGUI.CY( 30f);
        tipStyle.alignment = TextAnchor.MiddleCenter;
        tipStyle.normal.textColor = Color.black;
        tipStyle.wordWrap = true;
        shopButtonStyle = new GUIStyle(guideSkin.GetStyle("btnSelectGame"));
        shopButtonStyle.fontSize = (int)CsGUI.CY( shopButtonStyle.fontSize);
        shopButtonStyle.padding.top = (int)CsGUI.CY( shopButtonStyle.padding.top);
        // Confirm-button text, read from the Guide scene script table.
        yesButton = StaticGameScripts.GetSceneScript("Guide").GetScript("Known");

        // A 1x1 black pixel at 40% alpha; DrawTexture stretches it to dim any rectangle.
        texMask = new Texture2D(1, 1);
        texMask.SetPixel(0, 0, new Color(0, 0, 0, 0.4f));
        texMask.Apply();
    }

    void OnEnable()
    {
        // Both loops run only while enabled, so they end after a disable and a fresh pair starts
        // on each enable.
        StartCoroutine(FingerPointDown());
        StartCoroutine(FingerPointRight());
    }

    void OnDisable()
    {
        // Clears the finger, mask, frame and click blocking; the board flags are left as they are.
        ResetFingerGuideUIState();
    }


    void OnGUI()
    {
        //init GUI 
        GUI.depth = -100;
        // When exclusiveActiveArea is set, four empty label-style buttons cover the layout above,
        // below, left and right of activeArea and swallow those clicks. For example, activeArea
        // (400,300,200,100) leaves only x 400 to 600, y 300 to 400 clickable. The mask dims the
        // same four strips around maskArea.
        GUI.skin = guideSkin;

        //只允许操作某块区域 其余的区域都无法操作
        if (exclusiveActiveArea)
        {

            //up range
            GUI.Button(CsGUI.CRect(0f, 0f, 1024f, activeArea.yMin, UIRelative.AllRelative), string.Empty, "Label");
            //down range
            GUI.Button(CsGUI.CRect(0f, activeArea.yMax, 1024f, 768f - activeArea.yMax,UIRelative.AllRelative), string.Empty, "Label");
            //left range
            GUI.Button(CsGUI.CRect(0f, activeArea.yMin, activeArea.xMin, activeArea.height,UIRelative.AllRelative), string.Empty, "Label");
            //right range
            GUI.Button(CsGUI.CRect(activeArea.xMax, activeArea.yMin, 1024f, activeArea.height,UIRelative.AllRelative), string.Empty, "Label");

        }
        //如果有遮罩层
        if (showMaskLayer)
        {
            //up range
            GUI.DrawTexture(CsGUI.CRect(0f, 0f, 1024f, maskArea.yMin,UIRelative.AllRelative), texMask);
            
            //down range
            GUI.DrawTexture(CsGUI.CRect(0f, maskArea.yMax, 1024f, 768f - maskArea.yMax,UIRelative.AllRelative), texMask);

            //left range
            GUI.DrawTexture(CsGUI.CRect(0f, maskArea.yMin, maskArea.xMin, maskArea.height,UIRelative.AllRelative), texMask);

            //right range
            GUI.DrawTexture(CsGUI.CRect(maskArea.xMax, maskArea.yMin, 1024f, maskArea.height,UIRelative.AllRelative), texMask);

        }

        //框的显示
        if (showActiveAreaFrame)
        {
            // Outlines activeArea itself and is drawn over the mask.
            GUI.DrawTexture(CsGUI.CRect(activeArea.x, activeArea.y, activeArea.width, activeArea.height, UIRelative.AllRelative), texActiveAreaFrame);
        }
       
        //手指的显示和隐藏
        if (showFinger)
        {
            // Finger and tip-box positions are offsets from activeArea in layout units; the tip
            // box sits 190 units above the area for the downward and rotating styles, and beside
            // it for left and right.
            if (showType == FingerShowType.PointDown)
            {
                //提示底图
                GUI.DrawTexture(CsGUI.CRect(activeArea.center.x - 105f, activeArea.yMin - 190f, 210f, 94f,UIRelative.AllRelative), texTipBg);
                GUI.Label(CsGUI.CRect(activeArea.center.x - 95f, activeArea.yMin - 185f, 190f, 80f, UIRelative.AllRelative), tipInfo, tipStyle);
                // The matrix is saved so the rotation below applies only to the finger.
                Matrix4x4 mat = GUI.matrix;
                //旋转轴参考的坐标
                Rect target = CsGUI.CRect(activeArea.center.x - 25f, activeArea.yMin - 50f + yDisplacement, 50f, 60f,UIRelative.AllRelative);

                //绘制向右旋转90°的箭头
                GUIUtility.RotateAroundPivot(90f, target.center);

                // Drawn under a 90 degree rotation about the rect's center. yDisplacement, which
                // runs from -40 to 0, makes the finger bob vertically.
                GUI.DrawTexture(target, texFingerDown);
                // Restoring the matrix keeps all later GUI calls unrotated.
                GUI.matrix = mat;
            }
            else if (showType == FingerShowType.PointRight)
            {
                //提示底图
                GUI.DrawTexture(CsGUI.CRect(activeArea.xMin - 300f, activeArea.center.y - 47f, 210f, 94f,UIRelative.AllRelative), texTipBg);
                GUI.Label(CsGUI.CRect(activeArea.xMin - 290f, activeArea.center.y - 42f, 190f, 80f,UIRelative.AllRelative), tipInfo, tipStyle);
                // xDisplacement, from -40 to 0, bobs the finger horizontally.
                Rect target = CsGUI.CRect(activeArea.xMin - 40f + xDisplacement, activeArea.center.y - 30f, 50f, 60f,UIRelative.AllRelative);
                GUI.DrawTexture(target,texFingerDown);
            }
            else if (showType == FingerShowType.PointLeft)
            {
                //提示底图
                GUI.DrawTexture(CsGUI.CRect(activeArea.xMax + 70f, activeArea.center.y - 47f, 210f, 94f,UIRelative.AllRelative), texTipBg);
                GUI.Label(CsGUI.CRect(activeArea.xMax + 70f, activeArea.center.y - 42f, 190f, 80f,UIRelative.AllRelative), tipInfo, tipStyle);
                // The negative width mirrors the texture horizontally.
                Rect target = CsGUI.CRect(activeArea.xMax + 70f + xDisplacement, activeArea.center.y - 30f, -50f, 60f,UIRelative.AllRelative);
                GUI.DrawTexture(target, texFingerDown);
            }
            else if (showType == FingerShowType.LeftRotate)
            {
                //移动面板
                float tipWidth = 140f;
                //提示底图
                GUI.DrawTexture(CsGUI.CRect(activeArea.center.x - (tipWidth + 10f), activeArea.yMin - 190f, 210f, 94f,UIRelative.AllRelative), texTipBg);
                GUI.Label(CsGUI.CRect(activeArea.center.x - tipWidth, activeArea.yMin - 185f, 190f, 80f,UIRelative.AllRelative), tipInfo, tipStyle);
                //绘制旋转手指
                Rect target = new Rect(CsGUI.CX(activeArea.center.x) + CsGUI.CY( (70f * Mathf.Cos(Time.time * 4f))) - CsGUI.CX( texFingerThumb.width),
                CsGUI.CY(activeArea.center.y) + CsGUI.CY(70f * Mathf.Sin(Time.time * 4f)), CsGUI.CX( texFingerThumb.width), CsGUI.CY( texFingerThumb.height));
                // The thumb orbits a point 70 units from the area's center at 4 rad/s. The radius
                // is scaled by CY on both axes so the path stays circular, and subtracting the
                // texture width puts the image left of the orbit point.
                GUI.DrawTexture(target, texFingerThumb);

            }
            else if (showType == FingerShowType.RightRotate)
            {
                //提示底图
                GUI.DrawTexture(CsGUI.CRect(activeArea.center.x - 105f, activeArea.yMin - 190f, 210f, 94f, UIRelative.AllRelative), texTipBg);
                GUI.Label(CsGUI.CRect(activeArea.center.x - 95f, activeArea.yMin - 185f, 190f, 80f, UIRelative.AllRelative), tipInfo, tipStyle);
                //绘制旋转手指
                Rect target = new Rect(CsGUI.CX(activeArea.center.x) + CsGUI.CY((70f * Mathf.Cos(Time.time * 4f))) + CsGUI.CX(texFingerThumb.width),
                CsGUI.CY( activeArea.center.y) + CsGUI.CY( 70f * Mathf.Sin(Time.time * 4f)),-CsGUI.CX( texFingerThumb.width),  CsGUI.CY( texFingerThumb.height));
                // Starting one width to the right with a negative width mirrors the thumb and
                // places it right of the orbit point.
                GUI.DrawTexture(target, texFingerThumb);
            }
        }

        if (showGuideBroad)
        {
            // Drawn last so the board covers all the finger layers.
            ShowBroad();
        }
        

        
    }
    /// <summary>
    /// Draws a full-screen btnMask label, then the board texture at the animated boardRect.
    /// </summary>
    private void ShowBroad()
    {
        //中间不透明画布
        GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "", "btnMask");

        //信息面板
        GUI.DrawTexture(boardRect, texInfoBoard);
        // During either animation only the frame is drawn. Content and the confirm button are
        // skipped, so the button cannot be pressed mid-animation to start a second ShrenkIn.
        if (playPopupAnimation || playShrenkinAnimation)
        {
            return;
        }

        if (infoFunc != null)
        {
            infoFunc();
        }

        if (showYesButton)
        {
            if (GUI.Button(CsGUI.CRect(406f, 460f, 206f, 89f,UIRelative.AllRelative), yesButton, shopButtonStyle))
            {
                 StartCoroutine(ShrenkIn());
            }
        }

        // This full-screen empty button is handled after the confirm button, so it swallows clicks
        // anywhere else while the board is up.
        GUI.Button(new Rect(0f, 0f, (float)Screen.width, (float)Screen.height),string.Empty,"Label");
    }
    
	private IEnumerator PopUp()
    {
        // Clears a leftover shrink flag so ShowBroad can draw content once the grow finishes.
        playShrenkinAnimation = false;
        float timeCounter = 0;
        // The counter grows 0.033 per frame, so each stage takes four frames, with t at 0.33,
        // 0.66, 0.99 and 1.32. Duration depends on frame count, not seconds.
        while (timeCounter < 0.1f)
        {
            timeCounter += 0.033f;
            // Stage one grows from a zero-size point at the layout center to an oversized 764x467
            // rect; stage two settles back to 664x367.
            boardRect = CsGUI.LerpRect(CsGUI.CRect(512f, 384f, 0, 0,UIRelative.AllRelative),
             CsGUI.CRect(130f, 160f, 764f, 467f,UIRelative.AllRelative), timeCounter / 0.1f);
            yield return new WaitForEndOfFrame();

        }

        timeCounter = 0f;
        while (timeCounter < 0.1f)
        {
            timeCounter += 0.033f;
            if (timeCounter >= 0.1f)
            {
                // The last step snaps to the final rect so the overshoot ends exactly.
                boardRect = CsGUI.CRect(180f, 210f, 664f, 367f,UIRelative.AllRelative);
            }
            else
            {
                boardRect = CsGUI.LerpRect(CsGUI.CRect(130f, 160f, 764f, 467f,UIRelative.AllRelative),
             CsGUI.CRect(180f, 210f, 664f, 367f,UIRelative.AllRelative), timeCounter / 0.1f);
            }
            yield return new WaitForEndOfFrame();

        }

        // Lets ShowBroad draw content and the confirm button from the next OnGUI on.
        playPopupAnimation = false;
    }

    private IEnumerator ShrenkIn()
    {
        playShrenkinAnimation = true;
        float timeCounter = 0;
        while (timeCounter < 0.1f)
        {
            // A board shown during the shrink takes priority: the shrink stops without hiding the
            // board or calling back.
            if (playPopupAnimation)
            {
                playShrenkinAnimation = false;
                yield break;
            }
            timeCounter += 0.033f;
            // Shrinks toward a narrow rect at y 800, below the 768 bottom of the layout.
            boardRect = CsGUI.LerpRect(CsGUI.CRect(180f, 210f, 664f, 367f, UIRelative.AllRelative),
             CsGUI.CRect(480f,800f, 64, 0,UIRelative.AllRelative), timeCounter / 0.1f);
            yield return new WaitForEndOfFrame();

        }

        // playShrenkinAnimation stays set here; the next PopUp clears it.
        showGuideBroad = false;

        if (onComfirmFunc !=null)
        {
            onComfirmFunc(false);
            // Cleared after the call so each confirm callback fires once.
            onComfirmFunc = null;
        }
    }



    /// <summary>
    /// 手指反复点击的动画
    /// </summary>
    /// <returns></returns>
    private IEnumerator FingerPointDown()
    {
        float timeCounter = 0;
        while (enabled)
        {
            timeCounter += 0.03f;
            // cos minus 1 ranges over -2 to 0, so yDisplacement swings between -40 and 0. At 0.18
            // rad per frame, one cycle is about 35 frames.
            yDisplacement = (Mathf.Cos(timeCounter * 6f) - 1f) * 20f;
            yield return new WaitForEndOfFrame();
        }
    }

    private IEnumerator FingerPointRight()
    {
        float timeCounter = 0;
        while (enabled)
        {
            timeCounter += 0.03f;
            // Same curve as FingerPointDown, driving the horizontal bob.
            xDisplacement = (Mathf.Cos(timeCounter * 6f) - 1) * 20f;
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// 等待自动关闭面板
    /// </summary>
    /// <returns></returns>
    private IEnumerator WaitForAutoClose()
    {
        float timeCounter=0;
        // 3 / 0.03 gives 100 frames before shrinking, whatever the frame rate.
        while (timeCounter< 3)
        {
            timeCounter += 0.03f;
            yield return new WaitForEndOfFrame();
        }
        StartCoroutine(ShrenkIn());

    }


    public void ShowFingerGuide(Rect rect, FingerShowType showType = FingerShowType.PointDown,
    string tip = "", bool exclusiveActiveArea = true, bool frameActiveArea = false)
    {
        this.activeArea = rect;
        // The mask area follows rect, but the mask itself stays off in this overload.
        this.maskArea = rect;
        this.tipInfo = tip;
        // Enabling runs OnEnable if the component was disabled, which restarts the bob loops.
        this.enabled = true;
        this.exclusiveActiveArea = exclusiveActiveArea;
        this.showMaskLayer = false;//显示手指就默认没有遮罩
        this.showType = showType;
        this.showFinger = true;
        this.showActiveAreaFrame = frameActiveArea;
    }


    public void ShowFingerGuide(Rect rect,Rect maskRect, FingerShowType showType = FingerShowType.PointDown,
    string tip = "", bool exclusiveActiveArea = true, bool frameActiveArea = false)
    {
        this.activeArea = rect;
        // Unlike the other overload, this one dims everything outside maskRect, which may differ
        // from the clickable rect.
        this.maskArea = maskRect;
        this.tipInfo = tip;
        this.enabled = true;
        this.exclusiveActiveArea = exclusiveActiveArea;
        this.showType = showType;
        this.showMaskLayer = true;
        this.showFinger = true;
        this.showActiveAreaFrame = frameActiveArea;
    }
    
    /// <summary>
    /// 显示只有提示信息
    /// </summary>
    /// <param name="broadUIFunc"></param>
    public void ShowAutoInfoBroad(ShowInfoFunc broadUIFunc)
    {
        showYesButton = true;
        this.showGuideBroad = true;
        this.infoFunc = broadUIFunc;
        playShrenkinAnimation = false;
        playPopupAnimation = true;
        StartCoroutine(PopUp());
        enabled = true;
        // The board replaces any finger guide, mask and click blocking.
        ResetFingerGuideUIState();
        // Any earlier auto-close is stopped first, so only one runs.
        StopAutoCloseTimer();
        autoCloseRoutine = StartCoroutine(WaitForAutoClose());
     }

    private void StopAutoCloseTimer()
    {
        if (autoCloseRoutine != null)
        {
            StopCoroutine(autoCloseRoutine);
            autoCloseRoutine = null;
        }
    }

    public void ShowGuideInfoBroad(ShowInfoFunc broadUIFunc, NotifyInfoFun onComfirmFunc,float delay=0)
    {
        if(delay>0)
        {
            // The deferred path returns at once; a pending auto-close is stopped only when the
            // board actually shows.
            StartCoroutine(WaitForShowGuideInfoBroad(broadUIFunc, onComfirmFunc,delay));
            return;
        }

        // Stops a pending auto-close so it cannot shrink this confirmable board.
        StopAutoCloseTimer();
        showYesButton = true;
        this.showGuideBroad = true;
        this.infoFunc = broadUIFunc;
        this.onComfirmFunc = onComfirmFunc;
        playShrenkinAnimation = false;
        playPopupAnimation = true;
        StartCoroutine(PopUp());
        enabled = true;
        ResetFingerGuideUIState();
    }

    private IEnumerator WaitForShowGuideInfoBroad(ShowInfoFunc broadUIFunc, NotifyInfoFun onConfirmFunc,float delay)
    {
        while(delay >0)
        {
            // Counts down 0.03 per frame, so a delay of 0.3 waits ten frames.
            delay -= 0.03f;
            yield return new WaitForEndOfFrame();
        }
        // Called with the default delay of 0, so it takes the immediate path.
        ShowGuideInfoBroad(broadUIFunc,onConfirmFunc);
    }

    /// <summary>
    /// 重置手指引导UI的状态
    /// </summary>
    private void ResetFingerGuideUIState()
    {
        this.showFinger = false;
        exclusiveActiveArea = false;
        showMaskLayer = false;
        showActiveAreaFrame = false;
    }

}
