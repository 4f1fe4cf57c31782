/*
 * Turns a panel's Container child into a paged view that snaps horizontally. Changes to the
 * scrollbar value set the swipe direction. When a drag ends on the added PageTabbedController, the
 * scrollbar position is turned into a page and the container's anchored X is tweened to that
 * page's offset; a press destroys any running tween. OnMoveEnd fires MoveEndEvent with the page
 * and direction only when the pair differs from the last one fired, and TurnPage moves straight to
 * a given page.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Game.Bussiness;

public class TabbedPanel : BaseClass
{
    private enum Direction
    {
        None = -1,
        Mid = 0,
        Left = 1,
        Top = 2,
        Right = 3,
        Bottom = 4
    
    }

    private GameObject panel;
    private GameObject container;
    private Scrollbar scrollbar;
    private RectTransform rectTransform;

    private int pageCount;
    private float perWidth;
    private float tweenTime;

    private float width;
    private float height;
    private int currentPage;
    /// <summary>
    /// Null until MoveEndEvent first fires, so the first comparison in OnMoveEnd always differs.
    /// </summary>
    private int? lastcurrentPage;
    private float scrollbarValue;

    private PageTabbedController pageController;

    public EventLib MoveEndEvent;

    /// <summary>
    /// Holds the running page tween, if any; each new move destroys the previous one first, so two
    /// tweens never drive the container at once.
    /// </summary>
    private CSParallelTween ltDescr;

    private Direction direction;
    private Direction lastdirection;


    /// <summary>
    /// Requires a child named Container, which is used at once, and takes an optional Scrollbar.
    /// Without a scrollbar, scrollbarValue stays 0 and drag ends never animate. The tween time
    /// defaults to 0.6 s.
    /// </summary>
    public TabbedPanel(GameObject panel, int pageCount, float perWidth, float? tweenTime = null)
        :base()
    {
        this.panel = panel;
        this.pageCount = pageCount;
        this.perWidth = perWidth;

        container = panel.transform.Find("Container").gameObject;
        var t = panel.transform.Find("Scrollbar");
        if (t != null)
        {
            scrollbar = t.gameObject.GetComponent<Scrollbar>();
        }

        if (scrollbar != null)
        {
            this.scrollbar.onValueChanged.AddListener(OnValueChanged);
        }
        rectTransform = container.gameObject.GetComponent<RectTransform>();

        if (tweenTime == null)
        {
            this.tweenTime = 0.6f;
        }
        else
        {
            this.tweenTime = (float)tweenTime;
        }

        width = this.rectTransform.rect.width;
        height = this.rectTransform.rect.height;
        currentPage = 1;
        lastcurrentPage = null;
        scrollbarValue = 0;

        // Starts as Left with lastdirection None, so the first OnMoveEnd comparison always
        // differs.
        direction = Direction.Left;
        lastdirection = Direction.None;

        this.pageController = panel.AddComponent<PageTabbedController>();
        this.pageController.onEndDragEvent.AddListener(OnEndDragEvent);
        this.pageController.onDownEvent.AddListener(OnDownEvent);

        MoveEndEvent = new EventLib();
    }

    /// <summary>
    /// Only changes the count that GetTargetValue uses; the current position and page stay as they
    /// are.
    /// </summary>
    public void SetPageCount(int pageCount)
    {
        this.pageCount = pageCount;
    }

    /// <summary>
    /// Direction follows the change in value: a decrease means Right, an increase means Left, and
    /// an equal value keeps the previous direction.
    /// </summary>
    private void OnValueChanged(float value)
    {
        Debug.Log(value);
        float lastValue = scrollbarValue;
        scrollbarValue = value;
        if (lastValue > value)
        {
            direction = Direction.Right;
        }
        else if (lastValue < value)
        {
            direction = Direction.Left;
        }
    }
    
    /// <summary>
    /// At either end of the scrollbar (0 or 1) there is nothing to snap, so it only recomputes
    /// currentPage and calls OnMoveEnd at once. Otherwise it tweens to the snapped position with
    /// easeOutQuart.
    /// </summary>
    private void OnEndDragEvent()
    {
        if (scrollbarValue != 0 && scrollbarValue != 1)
        {
            if (ltDescr != null)
            {
                ltDescr.Destroy();
                ltDescr = null;
            }
            var x = new CSMoveAnchorXTween(rectTransform, this.GetTargetValue(), this.tweenTime);
            x.SetEase(LeanTweenType.easeOutQuart);
            CSCallBackTween y = new CSCallBackTween(this.OnMoveEnd);
            ltDescr = new CSParallelTween(x, y);
            ltDescr.Play();
        }
        else
        {
            if (ltDescr != null)
            {
                ltDescr.Destroy();
                ltDescr = null;
            }
            this.GetTargetValue();
            this.OnMoveEnd();
        }
    }

    /// <summary>
    /// Destroys any running tween when the panel is pressed, leaving the container where it is.
    /// </summary>
    private void OnDownEvent()
    {
        if (ltDescr != null)
        {
            ltDescr.Destroy();
            ltDescr = null;
        }
    }
    
    /// <summary>
    /// Takes the same tween path as the middle case of OnEndDragEvent, but at either end of the
    /// scrollbar it does nothing.
    /// </summary>
    private void OnUpEvent()
    {
        if (scrollbarValue != 0 && scrollbarValue != 1)
        {
            if (ltDescr != null)
            {
                ltDescr.Destroy();
                ltDescr = null;
            }
            var x = new CSMoveAnchorXTween(rectTransform, this.GetTargetValue(), this.tweenTime);
            x.SetEase(LeanTweenType.easeOutQuart);
            CSCallBackTween y = new CSCallBackTween(this.OnMoveEnd);
            ltDescr = new CSParallelTween(x, y);
            ltDescr.Play();
        }
    }
    /// <summary>
    /// Maps scrollbarValue to a page, sets currentPage and returns the container's target anchored
    /// X. Each page spans per = 1/(pageCount-1) of the scrollbar, and targetPage is
    /// ceil(value/per). With 5 pages and perWidth 100, per is 0.25 and a value of 0.3 gives
    /// targetPage 2. Moving Left from below page 5 then goes to page 3 at x -200; otherwise it goes
    /// to page 2 at x -100.
    /// </summary>
    private float GetTargetValue()
    {
        if (this.pageCount <= 1)
        {
            currentPage = 1;
            return 0;
        }
        else
        {
            var per = 1f / (this.pageCount - 1);
            var perX = perWidth;
            var targetPage = (int)(Math.Ceiling(this.scrollbarValue  / per));
            if (direction == Direction.Left && currentPage < (pageCount))
            {
                currentPage = targetPage + 1;
                return -targetPage * perX;
            }
            else
            {
                // Clamps to page 1, so a value of 0 (targetPage 0) never gives page 0 or a
                // positive offset.
                if (targetPage <= 1)
                {
                    targetPage = 1;
                }

                currentPage = targetPage;
                return -(targetPage - 1) * perX;
            }
        }
    }

    /// <summary>
    /// Clears the tween reference and fires MoveEndEvent with currentPage and direction only if the
    /// pair differs from the last one fired. Repeated snaps to the same page in the same direction
    /// raise no event.
    /// </summary>
    private void OnMoveEnd()
    {
        ltDescr = null;
        if (!(lastdirection == direction && currentPage == lastcurrentPage))
        {
            lastdirection = direction;
            lastcurrentPage = currentPage;
            if (this.MoveEndEvent != null)
            {
                MoveEndEvent.Fire<int, Direction>(currentPage, direction);
            }
        }
    }

    /// <summary>
    /// Sets currentPage before tweening and does not check pageIndex against pageCount; for
    /// example, page 3 with perWidth 100 moves to x -200. direction is left unchanged, so
    /// MoveEndEvent reports the last swipe direction.
    /// </summary>
    public void TurnPage(int pageIndex)
    {
        if (ltDescr != null)
        {
            ltDescr.Destroy();
            ltDescr = null;
        }
        this.currentPage = pageIndex;
        var posX = -(pageIndex - 1) * this.perWidth;
        var x = new CSMoveAnchorXTween(rectTransform, posX, this.tweenTime);
        x.SetEase(LeanTweenType.easeOutQuart);
        CSCallBackTween y = new CSCallBackTween(this.OnMoveEnd);
        ltDescr = new CSParallelTween(x, y);
        ltDescr.Play();
    }
}
