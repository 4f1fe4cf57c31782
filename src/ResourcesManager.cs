using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 加载资源
/// </summary>
public class ResourcesManager
{
    /// <summary>
    /// 单例
    /// </summary>
    public static ResourcesManager Instance => instance;

    /// <summary>
    /// 静态对象
    /// </summary>
    private static volatile ResourcesManager instance=new ResourcesManager();

    /// <summary>
    /// 同步加载公共资源
    /// </summary>
    /// <param name="path"></param>
    /// <param name="systemTypeInstance"></param>
    /// <returns></returns>
    public Object LoadResSync(string path, Type systemTypeInstance = null)
    {
        return null;
    }

    /// <summary>
    /// 异步加载资源
    /// </summary>
    /// <param name="path">资源路径</param> 
    /// <param name="callBack">资源加载完毕后的回调</param>
    /// <param name="systemTypeInstance">资源类型</param>
    public void LoadResAsync(string path, Action<string, Sprite> callBack, Type systemTypeInstance = null)
    {
        // Requested at Critical priority.
        Game.Asset.AssetManager.GetGameObject(path, Game.Asset.ETaskPriority.Critical, (_obj) =>
        {
            // The result is cast straight to Sprite, so any other non-null object type throws
            // here; callBack must be non-null. The requested path is passed back with the sprite.
            callBack.Invoke(path, (Sprite)_obj);
        });
    }

}
