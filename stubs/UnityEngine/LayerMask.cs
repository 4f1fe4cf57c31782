// Stand-in for Unity's UnityEngine.LayerMask: layer names. The engine's built-in layers keep their numbers;
// the project's own layers (its settings are not here) take the free user slots 8..31 in the order first asked.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly Dictionary<string, int> s_Layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
        };

        private static int s_NextUserLayer = 8;

        private int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }

        /// <summary>-1 for an empty name or when all 32 layers are taken.</summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            int layer;
            if (s_Layers.TryGetValue(layerName, out layer)) return layer;
            if (s_NextUserLayer > 31) return -1;
            layer = s_NextUserLayer++;
            s_Layers[layerName] = layer;
            return layer;
        }
    }
}
