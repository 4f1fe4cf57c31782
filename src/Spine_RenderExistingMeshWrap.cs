/// <summary>
/// Lets Lua scripts drive a Spine.RenderExistingMesh component: they can call its OnDestroy,
/// ResetClone and CloneSpine methods, compare instances, and read or replace its referenceRenderer
/// and replacementMaterials fields. Register builds the class table with MonoBehaviour as its base
/// type. Each callback validates the Lua stack, forwards the call to the component and converts
/// failures into Lua errors. Method callbacks check the exact argument count, while the field
/// accessors only read the object at index 1 and the value at index 2.
/// </summary>
public class Spine_RenderExistingMeshWrap
{
    /// <summary>
    /// The class table is opened with UnityEngine.MonoBehaviour as its base, and all registrations
    /// must stay between BeginClass and EndClass.
    /// </summary>
    public static void Register(LuaInterface.LuaState L)
    {
        L.BeginClass(typeof(Spine.RenderExistingMesh), typeof(UnityEngine.MonoBehaviour), null);
        
        L.RegFunction("OnDestroy", OnDestroy);
        L.RegFunction("ResetClone", ResetClone);
        L.RegFunction("CloneSpine", CloneSpine);
        // Binding __eq lets Lua's == operator use Unity's object equality rather than comparing
        // raw references.
        L.RegFunction("__eq", op_Equality);
        L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
        L.RegVar("referenceRenderer", get_referenceRenderer, set_referenceRenderer);
        L.RegVar("replacementMaterials", get_replacementMaterials, set_replacementMaterials);
        L.EndClass();
    }
    
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int OnDestroy(System.IntPtr L)
    {
        try
        {
            // Only the component itself is passed, as in comp:OnDestroy(); the wrapper calls the
            // method directly, whether or not Unity is destroying the object at that moment.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            Spine.RenderExistingMesh obj = (Spine.RenderExistingMesh)LuaInterface.ToLua.CheckObject<Spine.RenderExistingMesh>(L, 1);
            obj.OnDestroy();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int ResetClone(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            Spine.RenderExistingMesh obj = (Spine.RenderExistingMesh)LuaInterface.ToLua.CheckObject<Spine.RenderExistingMesh>(L, 1);
            obj.ResetClone();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int CloneSpine(System.IntPtr L)
    {
        try
        {
            // Three stack slots are required: the component, then a MeshRenderer, then a Material,
            // as in comp:CloneSpine(renderer, material). Any other count raises an error before
            // anything is read.
            LuaInterface.ToLua.CheckArgsCount(L, 3);
            Spine.RenderExistingMesh obj = (Spine.RenderExistingMesh)LuaInterface.ToLua.CheckObject<Spine.RenderExistingMesh>(L, 1);
            UnityEngine.MeshRenderer arg0 = (UnityEngine.MeshRenderer)LuaInterface.ToLua.CheckObject<UnityEngine.MeshRenderer>(L, 2);
            // Materials are read through the dedicated CheckMaterial converter rather than the
            // generic CheckObject used for the renderer.
            UnityEngine.Material arg1 = LuaInterface.ToLua.CheckMaterial(L, 3);
            obj.CloneSpine(arg0, arg1);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int op_Equality(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            // ToObject is used instead of a checked read, so nil is accepted on either side. A
            // non-Unity object fails the cast, and the resulting exception becomes a Lua error.
            UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
            // Unity's overloaded == treats a destroyed object as equal to null, so a destroyed
            // component compares equal to nil from Lua.
            bool o = arg0 == arg1;
            LuaInterface.LuaDLL.lua_pushboolean(L, o);	
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_referenceRenderer(System.IntPtr L)
    {
        object o = null;
        
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Spine.RenderExistingMesh obj = (Spine.RenderExistingMesh)o;
            UnityEngine.MeshRenderer ret = obj.referenceRenderer;
            // Push converts the renderer, or null, into its Lua representation as the single
            // result.
            LuaInterface.ToLua.Push(L, ret);
            return 1;
        }
        catch(System.Exception e)
        {
             return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index referenceRenderer on a nil value");
        }
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_replacementMaterials(System.IntPtr L)
    {
        object o = null;
        
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Spine.RenderExistingMesh obj = (Spine.RenderExistingMesh)o;
            Spine.RenderExistingMesh.MaterialReplacement[] ret = obj.replacementMaterials;
            LuaInterface.ToLua.Push(L, ret);
            return 1;
        }
        catch(System.Exception e)
        {
             return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index replacementMaterials on a nil value");
        }
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_referenceRenderer(System.IntPtr L)
    {
        object o = null;
        
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Spine.RenderExistingMesh obj = (Spine.RenderExistingMesh)o;
            // CheckObject raises an error if argument 2 is not a MeshRenderer.
            UnityEngine.MeshRenderer arg0 = (UnityEngine.MeshRenderer)LuaInterface.ToLua.CheckObject<UnityEngine.MeshRenderer>(L, 2);
            obj.referenceRenderer = arg0;
            return 0;
        }
        catch(System.Exception e)
        {
             return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index referenceRenderer on a nil value");
        }
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_replacementMaterials(System.IntPtr L)
    {
        object o = null;
        
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Spine.RenderExistingMesh obj = (Spine.RenderExistingMesh)o;
            // CheckStructArray reads the Lua value at index 2 as a MaterialReplacement array. The
            // assignment replaces the whole field and does not merge entries with the existing
            // array.
            Spine.RenderExistingMesh.MaterialReplacement[] arg0 = LuaInterface.ToLua.CheckStructArray<Spine.RenderExistingMesh.MaterialReplacement>(L, 2);
            obj.replacementMaterials = arg0;
            return 0;
        }
        catch(System.Exception e)
        {
             return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index replacementMaterials on a nil value");
        }
    }
}
