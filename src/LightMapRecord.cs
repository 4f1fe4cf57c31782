using UnityEngine;

/// <summary>
/// Component on a map prefab listing the lightmaps its renderers use, so the loaders can fetch the
/// textures by key before the map is shown and LightmapManager can count their users.
/// </summary>
public class LightMapRecord : MonoBehaviour
{
    public LightingMapData[] mapData;
    public AlphaRendererData[] alphaData;
    public LightingRendererData[] rendererData;
}
