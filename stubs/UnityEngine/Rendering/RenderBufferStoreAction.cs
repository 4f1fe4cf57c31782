// Stand-in for Unity's UnityEngine.Rendering.RenderBufferStoreAction: the named values the Lua wraps register.
namespace UnityEngine.Rendering
{
    public enum RenderBufferStoreAction
    {
        Store = 0,
        Resolve = 1,
        StoreAndResolve = 2,
        DontCare = 3,
    }
}
