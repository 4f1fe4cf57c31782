using System;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

namespace Game.Logic
{
    /// <summary>
    /// Clock helpers: the current time since the Unix epoch in seconds, milliseconds or
    /// microseconds.
    /// </summary>
    public static class Utils
    {
        public static long GetTimeInSecond()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        public static long GetTimeInMillisecond()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        public static long GetTimeInMicrosecond()
        {
            return (DateTime.UtcNow.Ticks - DateTime.UnixEpoch.Ticks) / 10;
        }

        /// <summary>A copy of prefab under parent, named name.</summary>
        public static GameObject Instantiate(string name, GameObject prefab, GameObject parent)
        {
            GameObject obj = UnityEngine.Object.Instantiate(prefab, parent != null ? parent.transform : null, false);
            obj.name = name;
            return obj;
        }

        /// <summary>Renders the scene at scale of the screen's resolution while isOpen, else at full size.</summary>
        public static void SetScaleMode(bool isOpen, float scale)
        {
            var pipeline = GraphicsSettings.currentRenderPipeline as UniversalRenderPipelineAsset;
            if (pipeline != null)
            {
                pipeline.renderScale = isOpen ? scale : 1f;
            }
        }
    }
}
