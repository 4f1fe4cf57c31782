using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// Lets plain C# managers and controllers run every frame: the handlers added with AddUpdate
    /// are called from this behaviour's Update, LateUpdate or FixedUpdate with the frame's delta
    /// time. The behaviour lives on its own GameObject, made on first use.
    /// </summary>
    public class CSUpdater : MonoBehaviour
    {
        private static CSUpdater instance;

        public static CSUpdater Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = new GameObject("CSUpdater");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<CSUpdater>();
                }
                return instance;
            }
        }

        private readonly Dictionary<CSUpdateType, List<Action<float>>> handlers = new Dictionary<CSUpdateType, List<Action<float>>>();

        public void AddUpdate(CSUpdateType type, Action<float> handler)
        {
            List<Action<float>> list;
            if (!handlers.TryGetValue(type, out list))
            {
                list = new List<Action<float>>();
                handlers[type] = list;
            }
            list.Add(handler);
        }

        private void Run(CSUpdateType type, float delta)
        {
            List<Action<float>> list;
            if (!handlers.TryGetValue(type, out list)) return;
            // A handler added during the walk runs from the next frame on.
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                list[i](delta);
            }
        }

        private void Update()
        {
            Run(CSUpdateType.Update, Time.deltaTime);
        }

        private void LateUpdate()
        {
            Run(CSUpdateType.LateUpdate, Time.deltaTime);
        }

        private void FixedUpdate()
        {
            Run(CSUpdateType.FixedUpdate, Time.fixedDeltaTime);
        }
    }
}
