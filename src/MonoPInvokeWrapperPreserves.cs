/*
 * Declares a static callback with the LuaCSFunction signature, marked for reverse P/Invoke wrapper
 * generation; it returns zero.
 */
using System;
using HybridCLR;
using LuaInterface;

//为了让工具能生成ReversePInvokeWrapperGeneration.cs，必须加这个类
public class MonoPInvokeWrapperPreserves
{
    [ReversePInvokeWrapperGeneration(1000)]
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int LuaCallback(IntPtr luaState)//这里的参数没有this
    {
        return default;
    }
}
