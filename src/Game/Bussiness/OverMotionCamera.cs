/*
 * Exposes one shared static instance; its Stop and Initialize methods have empty bodies, so
 * calling them has no effect.
 */
using Game.BussinessData;
using UnityEngine;
namespace Game.Bussiness
{
    /// <summary>
    /// 超移镜头
    /// </summary>
    public class OverMotionCamera
    {
        public static OverMotionCamera Instance = new OverMotionCamera();

        public OverMotionCamera()
        {
        }



        //停止
        public void Stop()
        {
        }

        public void Initialize()
        {
        }
    }
}
