/*
 * Scrolls a vertical list of views, treated as equal height, by a single finger inside an IMGUI
 * rect. Dragging past either end meets resistance, and the list snaps to item boundaries. OnDraw
 * must be called on each GUI pass: it runs a three-state machine (None, FingerSlide, AutoSlide),
 * then draws each view at currentPosY plus its index times itemHeight. A touch beginning inside
 * the rect starts FingerSlide; releasing or leaving the rect picks a snap target and switches to
 * AutoSlide, which eases toward it and returns to None. Page and index are recomputed only when a
 * slide settles or CurrentIndex is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class VerticalTouchSlidePanel
{
    private enum SlideState
    {
        None,
        FingerSlide,
        AutoSlide
    }

    /// <summary>
    /// Active sets both flags. EnableSlide alone can block new slides while the list is still drawn
    /// and updated.
    /// </summary>
    private bool active = true, enableSlide = true;
    private bool fingerSlide = false;

    public bool Active
    {
        set
        {
            active = value;
            enableSlide = value;
        }
    }

    public bool EnableSlide
    {
        set
        {
            enableSlide = value;
        }
    }

    private Rect rect;
    private float height, interval, itemHeight, autoSlideSpeed;
    private Vector3 startClickPos = Vector3.zero;

    /// <summary>
    /// 0 at the top and 1 at the bottom limit: currentPosY -350 with maxPosY 700 gives 0.5. Values
    /// go outside 0..1 while the list overshoots.
    /// </summary>
    public float SlidePosPercentage
    {
        get
        {
            return -currentPosY / maxPosY;
        }
    }

    private int itemsPerPage;
    private SlideType slideType;

    private List<ITouchSlidePanelView> views;

    /// <summary>
    /// currentPosY is 0 when the first view sits at the top and grows more negative as the list
    /// scrolls. autoSlideUp true means currentPosY is decreasing toward autoSlideTargetPos.
    /// </summary>
    private float currentPosY, lastMouseY, currentSlideSpeed, autoSlideTargetPos;
    private bool autoSlideUp, slideBack;
    private float maxPosY;

    /// <summary>
    /// Keeps a reference to the passed list, so later changes to contents show up in views.
    /// Geometry is set only when the list is non-empty.
    /// </summary>
    public VerticalTouchSlidePanel(Rect rect, List<ITouchSlidePanelView> contents, float interval = 0f, float autoSpeed = 200)
    {
        this.rect = new Rect(rect);
        this.interval = interval;
        this.autoSlideSpeed = autoSpeed;

        views = contents;
        currentPage = 0;
        currentIndex = 0;
        if (contents.Count > 0)
        {
            SetViewAttribute(contents[0].Height);
        }
    }

    public List<ITouchSlidePanelView> Views
    {
        get
        {
            return views;
        }

        set
        {
            views = value;
        }
    }

    private int currentPage;

    public int CurrentPage
    {
        get
        {
            return currentPage;
        }
    }

    private int totalPage;

    public int TotalPage
    {
        get
        {
            return totalPage;
        }
    }

    private int currentIndex;

    public int CurrentIndex
    {
        get
        {
            return currentIndex;
        }

        // Jumps without animation or clamping. For example, value 3 with itemHeight 100 sets
        // currentPosY to -300, then PageUpdate recomputes page and index.
        set
        {
            currentPosY = -value * itemHeight;
            PageUpdate();
        }
    }

    public void AddView(ITouchSlidePanelView view)
    {
        views.Add(view);
        // Geometry is recomputed on every add, so totalPage and maxPosY cover all views.
        SetViewAttribute(views[0].Height);
    }

    /// <summary>
    /// Example: rect height 500, view height 90 and interval 10 give itemHeight 100 and 5 items per
    /// page. With 12 views, totalPage is (12 + 4) / 5 = 3 and maxPosY is 100 * 7 = 700. Fewer views
    /// than fit on a page make maxPosY negative.
    /// </summary>
    private void SetViewAttribute(float viewHeight)
    {
        height = viewHeight;
        itemHeight = height + interval;
        itemsPerPage = (int)(rect.height / itemHeight);
        totalPage = (views.Count + itemsPerPage - 1) / itemsPerPage;
        maxPosY = itemHeight * (views.Count - itemsPerPage);
    }

    #region public functions

    public void OnDraw()
    {
        // When inactive, no scrolling runs and an empty label-styled button covers the rect.
        if (active)
            Update();
        else
            GUI.Button(rect, string.Empty, "Label");

        int i = 0;
        Debug.Log("views.size:" + views.Count);
        foreach (var item in views)
        {
            // The third argument becomes false once a single touch moves. It returns to true when
            // that touch ends or a new one begins, and keeps its value while there is not exactly
            // one touch.
            item.OnDrawView(0, currentPosY + i * itemHeight, (!fingerSlide));
            i++;
        }
    }

    #endregion

    #region Update functions

    private SlideState currentState;
    private void Update()
    {
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                fingerSlide = true;
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Began)
            {
                fingerSlide = false;
            }
        }
        switch (currentState)
        {
            case SlideState.None:
                NoneUpdate();
                break;
            case SlideState.FingerSlide:
                FingerSlideUpdate();
                break;
            case SlideState.AutoSlide:
                AutoSlideUpdate();
                break;
        }
    }

    private void NoneUpdate()
    {
        if (!enableSlide)
            return;

        if (Input.touchCount == 1)
        {
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                Vector3 finger = Input.touches[0].position;
                // Touch positions use a bottom-left origin; flipping y gives the top-left GUI
                // coordinates used by rect.
                finger.y = Screen.height - finger.y;
                if (rect.Contains(finger))
                {
                    lastMouseY = finger.y;
                    currentState = SlideState.FingerSlide;
                }
            }
        }
    }

    private void FingerSlideUpdate()
    {
        // With no touch, the position is rebuilt from lastMouseY, which gives a zero delta.
        Vector3 finger = Input.touchCount > 0 ? (Vector3)Input.touches[0].position : new Vector3(0, Screen.height - lastMouseY, 0);
        finger.y = Screen.height - finger.y;

        float deltaY = finger.y - lastMouseY;


        // Past either end, movement is damped by 1 / (1 + overshoot * 0.4). For example, 10 beyond
        // the top passes only a fifth of the finger's motion.
        float OutsideMove = 1;
        if (currentPosY > 0)
        {
            OutsideMove = 1 / (1 + currentPosY * 0.4f);
        }
        else if (currentPosY < -maxPosY)
        {
            OutsideMove = 1 / (1 + (-maxPosY - currentPosY) * 0.4f);
        }

        currentPosY += deltaY * OutsideMove;

        lastMouseY = finger.y;
        // Releasing, leaving the rect or disabling slides ends the drag; the last step's delta
        // times 30 becomes the starting speed.
        if (Input.touchCount == 0
            || Input.touches[0].phase == TouchPhase.Ended
            || !rect.Contains(finger)
            || !enableSlide)
        {
            currentState = SlideState.AutoSlide;
            currentSlideSpeed = deltaY * 30;
            if (currentPosY > 0)
            {
                autoSlideTargetPos = 0;
                autoSlideUp = true;
                currentSlideSpeed = Mathf.Clamp(currentSlideSpeed, 0, 500);
            }
            else if (currentPosY < -Mathf.Max(maxPosY, 0))
            {
                autoSlideTargetPos = -Mathf.Max(maxPosY, 0);
                autoSlideUp = false;
                currentSlideSpeed = Mathf.Clamp(currentSlideSpeed, -500, 0);
            }
            else
            {
                // pos is the index of the item at the top edge. A move of more than 50 in the last
                // step counts as a flick and snaps in its direction. Otherwise the nearer boundary
                // wins: currentPosY -260 with itemHeight 100 gives pos 2 and y 60, so the target
                // is -300.
                int pos = (int)(-currentPosY / itemHeight);
                if (Mathf.Abs(deltaY) > 50)
                {
                    if (currentSlideSpeed > 0)
                    {
                        autoSlideTargetPos = -pos * itemHeight;
                        autoSlideUp = false;
                        currentSlideSpeed = Mathf.Clamp(currentSlideSpeed, 0, 500);
                    }
                    else
                    {
                        autoSlideTargetPos = -(pos + 1) * itemHeight;
                        autoSlideUp = true;
                        currentSlideSpeed = Mathf.Clamp(currentSlideSpeed, -500, 0);
                    }
                }
                else
                {
                    float y = -currentPosY - pos * itemHeight;
                    if (y > itemHeight * 0.5f)
                    {
                        autoSlideTargetPos = -(pos + 1) * itemHeight;
                        autoSlideUp = true;
                    }
                    else
                    {
                        autoSlideTargetPos = -pos * itemHeight;
                        autoSlideUp = false;
                    }
                }
            }
        }

    }

    /// <summary>
    /// A new touch inside the rect switches back to FingerSlide, but this call still advances the
    /// slide once.
    /// </summary>
    private void AutoSlideUpdate()
    {
        if (Input.touchCount == 1)
        {
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                Vector3 finger = Input.touches[0].position;
                finger.y = Screen.height - finger.y;
                if (rect.Contains(finger))
                {
                    lastMouseY = finger.y;
                    currentState = SlideState.FingerSlide;
                }
            }
        }

        if (autoSlideUp)
        {
            // Each call, speed moves 40% of the way to autoSlideSpeed in the slide's direction.
            // Position advances by a fixed speed * 0.03333 regardless of frame time: from 0 toward
            // 200, speed becomes 80 and the list moves about 2.67.
            currentSlideSpeed = Mathf.Lerp(currentSlideSpeed, -autoSlideSpeed, 0.4f);
            currentPosY += currentSlideSpeed * 0.03333f;
            // Passing the target clamps to it, ends the slide and refreshes page and index.
            if (currentPosY < autoSlideTargetPos)
            {
                currentPosY = autoSlideTargetPos;
                currentState = SlideState.None;
                PageUpdate();
            }
        }
        else
        {
            currentSlideSpeed = Mathf.Lerp(currentSlideSpeed, autoSlideSpeed, 0.4f);
            currentPosY += currentSlideSpeed * 0.03333f;
            if (currentPosY > autoSlideTargetPos)
            {
                currentPosY = autoSlideTargetPos;
                currentState = SlideState.None;
                PageUpdate();
            }
        }
    }

    #endregion

    #region private functions
    private void PageUpdate()
    {
        // The +1 stops float error just below a boundary from rounding down. For example,
        // -currentPosY of 299.9999 with itemHeight 100 still gives index 3.
        currentPage = (int)((-currentPosY + 1) / (itemsPerPage * itemHeight));
        currentIndex = (int)((-currentPosY + 1) / itemHeight);
    }
    #endregion
}
