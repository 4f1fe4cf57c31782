/*
 * Forwards pointer down, up and click on a scene object to a Lua table, and down and up also to C#
 * delegates. Each event is ignored unless its flag is set. When an event is enabled, the Lua
 * method of the same name runs first and the delegate second, and either one is skipped if unset.
 * Click has no delegate.
 */
using UnityEngine;
using LuaInterface;
using UnityEngine.Events;
using UnityEngine.EventSystems;

[CustomLuaClass]
public class LuaSceneBehaviour : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public bool isPointerDown;
    public bool isPointerUp;
    public bool isPointerClick;

    private LuaTable luaTable;
    private System.Action<PointerEventData> onPointerDown;
    private System.Action<PointerEventData> onPointerUp;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!isPointerDown)
        {
            return;
        }
        if (luaTable != null)
        {
            luaTable.Call<PointerEventData>("OnPointerDown", eventData);
        }
        if (onPointerDown != null)
        {
            onPointerDown(eventData);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!isPointerUp)
        {
            return;
        }
        if (luaTable != null)
        {
            luaTable.Call<PointerEventData>("OnPointerUp", eventData);
        }
        if (onPointerUp != null)
        {
            onPointerUp(eventData);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!isPointerClick)
        {
            return;
        }
        if (luaTable != null)
        {
            luaTable.Call<PointerEventData>("OnPointerClick", eventData);
        }
    }

    public void SetClass(LuaTable luaTable)
    {
        this.luaTable = luaTable;
    }

    /// <summary>
    /// Replaces both delegates together; passing null for one turns off that C# callback but keeps
    /// the Lua call.
    /// </summary>
    public void SetClick(System.Action<PointerEventData> onPointerDown, System.Action<PointerEventData> onPointerUp)
    {
        this.onPointerDown = onPointerDown;
        this.onPointerUp = onPointerUp;
    }


}
