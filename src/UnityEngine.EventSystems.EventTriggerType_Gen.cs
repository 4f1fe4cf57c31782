/*
 * Exposes the UnityEngine.EventSystems.EventTriggerType enum to Lua scripts through the ToLua
 * bridge. Register builds a Lua enum table on the given LuaState with read-only fields and an
 * IntToEnum function for converting numbers. Each field is backed by a getter callback that pushes
 * one enum member onto the Lua stack. Register also installs CheckType and Push as the generic
 * type-check and push hooks for this enum, so other bound code can validate and return
 * EventTriggerType values. Register must run on a LuaState before Lua code there can read these
 * fields.
 */
using System;
using UnityEngine;
using LuaInterface;

public class UnityEngine_EventSystems_EventTriggerTypeWrap
{
    public static void Register(LuaState L)
    {
        // Each RegVar between BeginEnum and EndEnum adds a field to the table being built for this
        // enum; the setter argument is null, so every field has only a getter.
        L.BeginEnum(typeof(UnityEngine.EventSystems.EventTriggerType));
        L.RegVar("PointerEnter", get_PointerEnter, null);
        L.RegVar("PointerExit", get_PointerExit, null);
        L.RegVar("PointerDown", get_PointerDown, null);
        L.RegVar("PointerUp", get_PointerUp, null);
        L.RegVar("PointerClick", get_PointerClick, null);
        L.RegVar("Drag", get_Drag, null);
        L.RegVar("Drop", get_Drop, null);
        L.RegVar("Scroll", get_Scroll, null);
        L.RegVar("UpdateSelected", get_UpdateSelected, null);
        L.RegVar("Select", get_Select, null);
        L.RegVar("Deselect", get_Deselect, null);
        L.RegVar("Move", get_Move, null);
        L.RegVar("InitializePotentialDrag", get_InitializePotentialDrag, null);
        L.RegVar("BeginDrag", get_BeginDrag, null);
        L.RegVar("EndDrag", get_EndDrag, null);
        L.RegVar("Submit", get_Submit, null);
        L.RegVar("Cancel", get_Cancel, null);
        // IntToEnum goes into the same enum table as the fields, so Lua calls it as a member of
        // that table.
        L.RegFunction("IntToEnum", IntToEnum);
        L.EndEnum();
        // Setting these static hooks ties the enum type to CheckType and Push for any generic code
        // that checks or pushes EventTriggerType through TypeTraits and StackTraits.
        TypeTraits<UnityEngine.EventSystems.EventTriggerType>.Check = CheckType;
        StackTraits<UnityEngine.EventSystems.EventTriggerType>.Push = Push;
    }

    static void Push(IntPtr L, UnityEngine.EventSystems.EventTriggerType arg)
    {
        // Uses the same ToLua.Push overload as the field getters, so a value returned through
        // StackTraits reaches Lua in the same form as one read from a field.
        ToLua.Push(L, arg);
    }

    static bool CheckType(IntPtr L, int pos)
    {
        // Only reports whether the Lua value at stack index pos can be taken as this enum type; it
        // reads nothing off the stack and converts nothing.
        return TypeChecker.CheckEnumType(typeof(UnityEngine.EventSystems.EventTriggerType), L, pos);
    }

    /// <summary>
    /// The attribute marks this static method as a callback invoked from native Lua code, which
    /// Mono ahead-of-time builds need for methods handed over as function pointers; every getter
    /// below follows the same pattern.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_PointerEnter(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.EventSystems.EventTriggerType.PointerEnter);
        // The return value is the number of results left on the Lua stack, here the single pushed
        // enum value.
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_PointerExit(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.EventSystems.EventTriggerType.PointerExit);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_PointerDown(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.EventSystems.EventTriggerType.PointerDown);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_PointerUp(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.EventSystems.EventTriggerType.PointerUp);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_PointerClick(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.EventSystems.EventTriggerType.PointerClick);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Drag(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.EventSystems.EventTriggerType.Drag);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Drop(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.EventSystems.EventTriggerType.Drop);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Scroll(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.EventSystems.EventTriggerType.Scroll);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_UpdateSelected(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.EventSystems.EventTriggerType.UpdateSelected);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Select(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.EventSystems.EventTriggerType.Select);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Deselect(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.EventSystems.EventTriggerType.Deselect);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Move(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.EventSystems.EventTriggerType.Move);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_InitializePotentialDrag(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.EventSystems.EventTriggerType.InitializePotentialDrag);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_BeginDrag(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.EventSystems.EventTriggerType.BeginDrag);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_EndDrag(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.EventSystems.EventTriggerType.EndDrag);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Submit(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.EventSystems.EventTriggerType.Submit);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Cancel(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.EventSystems.EventTriggerType.Cancel);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int IntToEnum(IntPtr L)
    {
        // Argument 1 is read as a Lua number (a double) and cast straight to the enum, so the
        // fraction is dropped: 2.9 becomes the value 2, and a number matching no named member
        // still yields a value of the enum type.
        UnityEngine.EventSystems.EventTriggerType arg0 = (UnityEngine.EventSystems.EventTriggerType)LuaDLL.lua_tonumber(L, 1);
        ToLua.Push(L, arg0);
        return 1;
    }
}
