/*
 * Component that calls AnimationManager.Update on every frame for as long as it is enabled in the
 * scene.
 */
using Game.Asset;
using UnityEngine;
using UnityEngine.Profiling;

namespace Game.Logic
{
    using LuaInterface;
    /// <summary>
    /// 顶点动画
    /// </summary>
    [CustomLuaClass]
    public class MeshVerticesComponent : MonoBehaviour
    {
        void Update()
        {
            AnimationManager.Update();
        }

        void LateUpdate()
        {

        }
    }

}
