// Stand-in for Unity's UnityEngine.SortingLayer: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public struct SortingLayer
    {
        public delegate void LayerCallback(SortingLayer layer);
        /// <summary>
        /// IDToName and IsValid give null and false for every ID here, unlike Unity, whose Default
        /// layer always exists.
        /// </summary>
        public static string IDToName(int arg0) { return default; }
        public static bool IsValid(int arg0) { return default; }
        public static SortingLayer[] layers { get; set; } = new SortingLayer[0];
        public int id { get; set; }
        public string name { get; set; }
        public int value { get; set; }
        public static global::UnityEngine.SortingLayer.LayerCallback onLayerAdded { get; set; }
        public static global::UnityEngine.SortingLayer.LayerCallback onLayerRemoved { get; set; }
        public static int GetLayerValueFromID(int arg0) { return default; }
        public static int GetLayerValueFromName(string arg0) { return default; }
        public static int NameToID(string arg0) { return default; }
    }
}
