using System;
using Game.Asset;
using UnityEngine;

namespace Game.Logic
{
    /// <summary>Reads resources of the local package and hands them over the next frame.</summary>
    public class LoadAsyncContext
    {
        /// <summary>path names folders with '$', for example "font$lantinghei.ttf.single".</summary>
        public void ReadFromLocalRes<T>(string path, Action<T> callback) where T : UnityEngine.Object
        {
            T res = (T)Resources.Load(PathManager.GetInstance().FileNameToPath(path), typeof(T));
            GameContext.GetInstance().InvokeNextFrame(() => callback(res));
        }
    }
}
