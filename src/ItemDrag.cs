/*
 * Sends a list item's pointer events to a Lua table while passing drags on to a parent ScrollRect,
 * so the list still scrolls when a drag starts on the item. Each Lua callback fires only when its
 * flag is set and receives param. SetClass must provide the table before any enabled callback
 * runs.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using LuaInterface;
using UnityEngine.UI;

[CustomLuaClass]
public class ItemDrag : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler {

    public int param;
    public ScrollRect scrollRect;
    public float downTime;
    public bool isDown;
    public float beginTime;

    private LuaTable luaTable;
    public bool isPointerDown;
    public bool isPointerUp;
    public bool isPointerClick;
    public bool isKeepDown;
    public bool isDrag;

    /// <summary>
    /// While the pointer is held and isKeepDown is set, OnKeepDown is called every frame once
    /// downTime seconds of real time have passed since the press. Example: with downTime 0.5 and a
    /// press at 10.0, calls start at 10.5 and continue until release.
    /// </summary>
    public void Update()
    {
        if(!isDown || !isKeepDown)
        {
            return;
        }
        if(Time.realtimeSinceStartup - beginTime < downTime)
        {
            return;
        }
        if(isKeepDown)
        {
            luaTable.Call<int>("OnKeepDown", param);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isDown = true;
        beginTime = Time.realtimeSinceStartup;
        if (isPointerDown)
        {
            luaTable.Call<PointerEventData, int>("OnPointerDown", eventData, param);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
        if(isPointerUp)
        {
            luaTable.Call<PointerEventData, int>("OnPointerUp", eventData, param);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if(isPointerClick)
        {
            luaTable.Call<PointerEventData, int>("OnPointerClick", eventData, param);
        }
    }

    /// <summary>
    /// Begin, drag and end are always forwarded, whatever the flags, so the ScrollRect gets a
    /// complete drag sequence.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        scrollRect.OnBeginDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        scrollRect.OnDrag(eventData);

        if (isDrag)
		{
            luaTable.Call<PointerEventData, int>("OnDrag", eventData, param);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        scrollRect.OnEndDrag(eventData);
    }

    public void SetClass(LuaTable luaTable)
    {
        this.luaTable = luaTable;
    }
}
