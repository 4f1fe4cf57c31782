/*
 * Keeps static, process-wide registries for vertex-baked animation: per-model frame meshes grouped
 * by clip (meshCache), clip names per model (animationNames), and live VerticesAnimation instances
 * keyed by MeshFilter instance id (dicAnimation). One of three loaders must fill meshCache for a
 * model: two binary TextAsset parsers, or a folder of prebuilt meshes. Both parsers build one Mesh
 * per frame through Unity's writable MeshData API and store them by clip name. CreateAnimation
 * attaches the cached clips to a new animation, or registers it unloaded for
 * LoadAssetFramesCallBack to finish once that model's frames arrive. Update drives every
 * registered animation from one millisecond clock read.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LuaInterface;
using Game.Logic;
using Game.Asset;
using Game.Bussiness;
using Unity.Collections.LowLevel.Unsafe;
using Unity.Collections;
using UnityEngine.Rendering;

/// <summary>
/// 顶点动画管理器 
/// </summary>
[CustomLuaClass]
public class AnimationManager
{
    /// <summary>
    /// Format strings filled with a model id: the first names the folder LoadAssetFramesCallBack
    /// reads meshes from, the second the asset whose reference count it raises afterwards.
    /// </summary>
    private const string FramesFolder = "unit${0}$frames.folder";
    private const string FramesAsset = "Unit/{0}/frames/0.asset";

    /// <summary>
    /// Live animations keyed by MeshFilter.GetInstanceID(), so one MeshFilter holds at most one
    /// animation; entries stay until RemoveAllVerticesAnimation or ClearAll.
    /// </summary>
    private static Dictionary<int, VerticesAnimation> dicAnimation = new Dictionary<int, VerticesAnimation>();
    /// <summary>
    /// Clip names per model id in file order, added once per model by whichever loader caches it.
    /// </summary>
    private static Dictionary<int, string[]> animationNames = new Dictionary<int, string[]>();
    // <模型ID，<动作名，<每帧的网格数据>>>
    private static Dictionary<int, Dictionary<string, Mesh[]>> meshCache = new Dictionary<int, Dictionary<string, Mesh[]>>();
    /// <summary>
    /// Three separate vertex streams: stream 0 is a float3 position (12 bytes), stream 1 a float2
    /// UV0 (8 bytes), stream 2 four UNorm8 color bytes (4 bytes). The MemCpy sizes in both parsers
    /// rely on these exact strides.
    /// </summary>
    private static VertexAttributeDescriptor[] vertexFormat = new[] {
        new VertexAttributeDescriptor(VertexAttribute.Position, dimension: 3),
        new VertexAttributeDescriptor(VertexAttribute.TexCoord0, dimension: 2, stream: 1),
        new VertexAttributeDescriptor(VertexAttribute.Color, VertexAttributeFormat.UNorm8, 4, 2)
    };
    
    /// <summary>
    /// 动画播放速度  basic 1f;  zeroness:pause, defaultness:1f
    /// </summary>
    public static float GameSpeed = 1f;

    private static long totalMemory = 0;

    /// <summary>
    /// When true, LoadAssetCallBack calls GC.GetTotalMemory(true), which forces a full collection
    /// before parsing; the returned figure is discarded.
    /// </summary>
    private static bool isLogMemory = false;

    /// <summary>
    /// Private constructor: every member is static, so the class is used without instances.
    /// </summary>
    private AnimationManager()
    {

    }


    /// <summary>
    /// 创建动画
    /// </summary>
    /// <param name="meshFilter">Mesh filter.</param>
    /// <param name="modelId">Model identifier.</param>
    /// <param name="animNames">Anim names.</param>
    /// <returns></returns>
    public static VerticesAnimation CreateAnimation(MeshFilter meshFilter, int modelId, string[] animNames)
    {
        if (meshFilter == null)
        {
            Debug.LogError("meshFilter = null");
        }

        // The MeshFilter's instance id, not modelId, is the key, so several MeshFilters can
        // animate the same model while sharing its cached Mesh arrays.
        int instanceId = meshFilter.GetInstanceID();
        VerticesAnimation animation = null;
        // A second call for the same MeshFilter returns the existing animation unchanged and
        // ignores animNames.
        if (dicAnimation.TryGetValue(instanceId, out animation) && animation != null)
        {
            Debug.LogWarningFormat("VerticesAnimation[{0}] Already Exists!", modelId);
        }
        else
        {
            // If the model's meshes are not cached yet, the animation is registered and returned
            // unloaded. LoadAssetFramesCallBack only completes animations found in dicAnimation.
            animation = new VerticesAnimation(meshFilter, modelId);

            //检查网格资源的合法性，如果没有缓存的网格数据，就放弃该数据的加载
            if (LoadMeshes(modelId, animNames[0]) == null)
            {
                // Reached when animNames[0] is absent from meshCache; animNames must hold at least
                // one entry for that probe. isLoaded false is the flag LoadAssetFramesCallBack
                // later looks for.
                animation.isLoaded = false;
                dicAnimation.Add(instanceId, animation);
                return animation;
            }

            // The name index is set before the clips are added, the same order
            // LoadAssetFramesCallBack uses when it completes a pending animation.
            animation.SetAnimationNameIndex(animNames);
            dicAnimation.Add(instanceId, animation);
            // Each clip receives the cached Mesh[] itself, shared with every other animation of
            // the same model; a name missing from the cache yields null from LoadMeshes.
            foreach (string clipName in animNames)
            {
                Mesh[] meshes = LoadMeshes(modelId, clipName);
                animation.AddAnimationClip(clipName, meshes);
            }

            animation.isLoaded = true;
        }
        return animation;
    }

    /// <summary>
    /// Looks up by MeshFilter only; modelId is not consulted. Returns null when nothing was
    /// registered for this MeshFilter.
    /// </summary>
    public static VerticesAnimation GetAnimation(MeshFilter meshFilter, int modelId)
    {
        VerticesAnimation animation = null;
        int instanceId = meshFilter.GetInstanceID();
        dicAnimation.TryGetValue(instanceId, out animation);

        return animation;
    }

    /// <summary>
    /// Returns the cached frame meshes for one clip of one model, or null when the model or the
    /// clip name is absent from meshCache; it never parses or loads anything.
    /// </summary>
    private static Mesh[] LoadMeshes(int modelId, string clipName)
    {
        Mesh[] meshes = null;
        Dictionary<string, Mesh[]> meshCacheDict = null;
        if (meshCache.TryGetValue(modelId, out meshCacheDict) && meshCacheDict.TryGetValue(clipName, out meshes))
        {
        }
        else
        {
            return meshes;
        }

        return meshes;
    }

    /// <summary>
    /// Attaches one more cached clip to an existing animation; a clip missing from meshCache is
    /// skipped without notice.
    /// </summary>
    public static void AddAnimationClip(VerticesAnimation animation, int modelId, string clipName)
    {
        Mesh[] meshes = LoadMeshes(modelId, clipName);
        if (meshes != null)
        {
            animation.AddAnimationClip(clipName, meshes);
        }
    }

    /// <summary>
    /// 移除所有动画
    /// </summary>
    public static void RemoveAllVerticesAnimation()
    {
        // Each animation's Clear runs before the registry empties; meshCache and animationNames
        // are kept, so later CreateAnimation calls still find cached meshes.
        foreach (KeyValuePair<int, VerticesAnimation> each in dicAnimation)
        {
            each.Value.Clear();
        }
        dicAnimation.Clear();
    }

    /// <summary>
    /// 更新所有动画
    /// </summary>
    public static void Update()
    {
        // A GameSpeed of zero or below pauses every animation by skipping their Update calls; the
        // value itself is not passed on.
        if (GameSpeed > 0)
        {
            // One clock read per frame, so every animation receives the same timestamp.
            long unscaledTimeInMillis = Utils.GetTimeInMillisecond();
            foreach (KeyValuePair<int, VerticesAnimation> each in dicAnimation)
            {
                each.Value.Update(unscaledTimeInMillis);
            }
        }
    }

    private static void CloseStream(MemoryStream ms)
    {
        ms.Close();
    }
    
    /// <summary>
    /// 获取某角色的所有动作名数组
    /// </summary>
    /// <param name="modelId"></param>
    /// <returns></returns>
    public static string[] GetAnimationNames(int modelId)
    {
        // When the model is not registered, TryGetValue replaces this empty array with null, so
        // callers receive null rather than an empty array.
        string[] animationNamesArray = new string[0];
        animationNames.TryGetValue(modelId, out animationNamesArray);
        return animationNamesArray;
    }


    /// <summary>
    /// Parses the indexed binary format: positions, colors, UVs and triangle lists are stored once
    /// in shared tables, and each frame refers to them by index. The stream position is the only
    /// parsing state, so every field must be consumed exactly in file order, and each Read assumes
    /// the full count is present.
    /// </summary>
    public unsafe static void LoadAssetCallBack(TextAsset textAsset, string path)
    {
        if (isLogMemory)
        {
            GC.GetTotalMemory(true);
        }
        byte[] bytes = textAsset.bytes;
        byte[] bytes2 = new byte[2];
        byte[] bytes4 = new byte[4];

        using (MemoryStream ms = new MemoryStream(bytes))
        {
            // Header: an Int32 length followed by that many UTF-8 bytes holding the decimal model
            // id; text int.Parse cannot read throws FormatException.
            int len = 4;
            ms.Read(bytes4, 0, len);
            int idLen = BitConverter.ToInt32(bytes4, 0);
            byte[] bytes8 = new byte[idLen];
            ms.Read(bytes8, 0, idLen);
            var modelIdStr = Encoding.UTF8.GetString(bytes8);
            int modelID = int.Parse(modelIdStr);
            // An already cached model is skipped entirely, so parsing the same asset twice adds no
            // duplicate keys.
            if (meshCache.ContainsKey(modelID))
            {
                CloseStream(ms);
                return;
            }

            // Next come the per-frame vertex count (frameCountNumber, the length of every frame's
            // position, color and UV arrays) and the number of clips.
            ms.Read(bytes4, 0, len);
            int frameCountNumber = BitConverter.ToInt32(bytes4,0);
            ms.Read(bytes4, 0, len);
            int clipCountNumber = BitConverter.ToInt32(bytes4, 0);
            string[] animNames = new string[clipCountNumber];

            UnityEngine.Vector3[][][] vertsArray;
            Color32[][][] colorsArray;
            UnityEngine.Vector2[][][] vertUvsArray;
            ushort[][][] trianglesArray;
            int[] frameNumberPerClip;

            // Clip names are length-prefixed UTF-8 strings, and their order fixes the clip index i
            // used by every later per-clip section.
            for(int i = 0; i < clipCountNumber; i++)
            {
                ms.Read(bytes4, 0, len);
                int nameLen = BitConverter.ToInt32(bytes4, 0);
                byte[] bytes9 = new byte[nameLen];
                ms.Read(bytes9, 0, nameLen);
                animNames[i] = Encoding.UTF8.GetString(bytes9);
            }

            vertsArray = new UnityEngine.Vector3[clipCountNumber][][];
            colorsArray = new Color32[clipCountNumber][][];
            vertUvsArray = new UnityEngine.Vector2[clipCountNumber][][];
            trianglesArray = new ushort[clipCountNumber][][];

            frameNumberPerClip = new int[clipCountNumber];
            byte[] bytes5 = new byte[clipCountNumber * 4];

            // One Int32 frame count per clip, read as a single block; on a little-endian machine
            // the bytes 0A 00 00 00 05 00 00 00 give clips of 10 and 5 frames.
            ms.Read(bytes5, 0, clipCountNumber * 4);
            for(int h = 0; h < clipCountNumber; h++)
            {
                frameNumberPerClip[h] = BitConverter.ToInt32(bytes5, h * 4);
            }

            // The next Int32 and a further clipCount*4 block are consumed to move the stream past
            // them.
            ms.Read(bytes4, 0, 4);
            int keyNum = BitConverter.ToInt32(bytes4, 0);
            ms.Read(bytes5, 0, clipCountNumber * 4);

            // A UInt16 count, then that many UInt16 values, come next; the count caps this block
            // at 65535 entries.
            ms.Read(bytes2, 0, 2);
            ushort triangleNums = BitConverter.ToUInt16(bytes2, 0);

            ushort[] triangleValues = new ushort[triangleNums];

            for (int i = 0; i < triangleNums; i++){
                ms.Read(bytes2, 0, 2);
                triangleValues[i] = BitConverter.ToUInt16(bytes2, 0);
            }

            // Two Int32 fields follow; only the second is kept, as the number of entries in the
            // position table.
            ms.Read(bytes4, 0, 4);
            ms.Read(bytes4, 0, 4);
            // 四个字节转换成int
            int dirNum = BitConverter.ToInt32(bytes4, 0);
            //Read the direct table, then convert every 12 bytes to a Vector3
            bytes5 = new byte[dirNum * 4 * 3];
            ms.Read(bytes5, 0, dirNum * 4 * 3);
            Vector3[] directionValues = new Vector3[dirNum];
            // Each entry is three 4-byte floats assembled by hand in little-endian order: bytes 00
            // 00 80 3F shift into 0x3F800000, which Int32BitsToSingle turns into 1.0f.
            for (int i = 0; i < dirNum; i++){
                int val1 = 0;
                int val2 = 0; int val3 = 0;

                for (int x = 0; x < 4; x++){
                    val1 |= (bytes5[i * 4 * 3 + x] << 8 * x);
                }
                float x_x = BitConverter.Int32BitsToSingle(val1);
                for (int x = 0; x < 4; x++)
                {
                    val2 |= bytes5[i * 4 * 3 + 4 + x] << 8 * x;
                }
                float x_y = BitConverter.Int32BitsToSingle(val2);

                for (int x = 0; x < 4; x++)
                {
                    val3 |= bytes5[i * 4 * 3 + 8 + x] << 8 * x;
                }
                float x_z = BitConverter.Int32BitsToSingle(val3);

                directionValues[i] = new Vector3(x_x, x_y, x_z);
            }

            UnityEngine.Vector3[] verts = null;
            // For every clip and frame, frameCountNumber Int32 indices pick positions from the
            // table; indices 3, 3, 7 yield two copies of entry 3 and one of entry 7. An index
            // outside the table throws IndexOutOfRangeException.
            for (int i = 0; i < animNames.Length; i++){
                int count = frameNumberPerClip[i];
                string name = animNames[i];
                verts = null;
                UnityEngine.Vector3[][] vertsLists = new UnityEngine.Vector3[count][];
                for (int h = 0; h < count; h++){
                    verts = new UnityEngine.Vector3[frameCountNumber];
                    bytes5 = new byte[frameCountNumber * 4];
                    ms.Read(bytes5, 0, frameCountNumber * 4);
                    for (int x = 0; x < frameCountNumber; x++)
                    {
                        int val1 = 0;
                        for (int k = 0; k < 4; k++)
                        {
                            val1 |= bytes5[4*x + k] << 8*k;
                        }
                        verts[x] = directionValues[val1];
                    }
                    vertsLists[h] = verts;
                }
                vertsArray[i] = vertsLists;
            }
            // vertex color

            ms.Read(bytes4, 0, 4);
            // Color palette: an Int32 count followed by raw bytes, four per color in R, G, B, A
            // order.
            int colorFrameNumber = BitConverter.ToInt32(bytes4, 0);
            UnityEngine.Color32[] vertColors = new Color32[colorFrameNumber];
            for (int i = 0; i < colorFrameNumber; i++){
                var r = (byte)ms.ReadByte();
                var g = (byte)ms.ReadByte();
                var b = (byte)ms.ReadByte();
                var a = (byte)ms.ReadByte();

                vertColors[i] = new UnityEngine.Color32(r, g, b, a);
            }

            // color index data
            Color32[] vertColorList;
            ms.Read(bytes4, 0, 4);
            // Color sets: each set is frameCountNumber UInt16 palette indices expanded into a full
            // per-vertex Color32 array.
            int ColorFrameIndexDataNum = BitConverter.ToInt32(bytes4, 0);
            Color32[][] colorIndexDatas = new Color32[ColorFrameIndexDataNum][];
            for (int i = 0; i < ColorFrameIndexDataNum; i++){
                vertColorList = new UnityEngine.Color32[frameCountNumber];
                for (int j = 0; j < vertColorList.Length; j++)
                {
                    ms.Read(bytes2, 0, 2);
                    ushort index = BitConverter.ToUInt16(bytes2, 0);
                    vertColorList[j] = vertColors[index];
                }
                colorIndexDatas[i] = vertColorList;
            }
            // color frame index data
            ms.Read(bytes4, 0, 4);

            // After one Int32 is consumed, each frame picks a color set by UInt16 index; frames
            // with the same index share the same array object.
            for (int i = 0; i < animNames.Length; i++){
                int count = frameNumberPerClip[i];
                string name = animNames[i];
                Color32[][] frameColorLists = new Color32[count][];
                for (int h = 0; h < count; h++){
                    ms.Read(bytes2, 0, 2);
                    ushort index = BitConverter.ToUInt16(bytes2, 0);
                    frameColorLists[h] = colorIndexDatas[index];
                }
                colorsArray[i] = frameColorLists;
            }

            ms.Read(bytes4, 0, 4);
            // UV palette of float pairs, 8 bytes per entry, decoded through BitConverter.ToInt32
            // and Int32BitsToSingle.
            int uvIndexValuesNum = BitConverter.ToInt32(bytes4, 0);
            UnityEngine.Vector2[] uvIndexValues = new UnityEngine.Vector2[uvIndexValuesNum];

            bytes5 = new byte[uvIndexValuesNum * 4 * 2];
            ms.Read(bytes5, 0, uvIndexValuesNum * 4 * 2);
            for (int i = 0; i < uvIndexValuesNum; i++){
                int val1 = BitConverter.ToInt32(bytes5, 0 + i * 8);
                int val2 = BitConverter.ToInt32(bytes5, 0 + i * 8 + 4);

                float x_x = BitConverter.Int32BitsToSingle(val1);
                float x_y = BitConverter.Int32BitsToSingle(val2);

                uvIndexValues[i] = new UnityEngine.Vector2(x_x, x_y);
            }

            // uv index data
            UnityEngine.Vector2[] uvIndexLists;
            ms.Read(bytes4, 0, 4);
            // UV sets mirror the color sets: frameCountNumber UInt16 palette indices per set, then
            // per-frame set indices after one consumed Int32.
            int UVIndexDataNum = BitConverter.ToInt32(bytes4, 0);
            UnityEngine.Vector2[][] uvIndexDatas = new UnityEngine.Vector2[UVIndexDataNum][];
            for (int i = 0; i < UVIndexDataNum; i++){
                uvIndexLists = new UnityEngine.Vector2[frameCountNumber];
                for (int j = 0; j < uvIndexLists.Length; j++)
                {
                    ms.Read(bytes2, 0, 2);
                    ushort index = BitConverter.ToUInt16(bytes2, 0);
                    uvIndexLists[j] = uvIndexValues[index];
                }
                uvIndexDatas[i] = uvIndexLists;
            }

            ms.Read(bytes4, 0, 4);
            for (int i = 0; i < animNames.Length; i++){
                int count = frameNumberPerClip[i];
                string name = animNames[i];
                UnityEngine.Vector2[][] frameUvIndexLists = new UnityEngine.Vector2[count][];
                for (int h = 0; h < count; h++){
                    ms.Read(bytes2, 0, 2);
                    ushort index = BitConverter.ToUInt16(bytes2, 0);
                    frameUvIndexLists[h] = uvIndexDatas[index];
                }
                vertUvsArray[i] = frameUvIndexLists;
            }

            // triangle index data
            ms.Read(bytes4, 0, 4);
            // Triangle sets, unlike the other sets, carry their own UInt16 length, so frames may
            // differ in index count; each is a flat list, three indices per triangle.
            int triangle_index_databaseSize = BitConverter.ToInt32(bytes4, 0);
            ushort[][] triangleIndexDatas = new ushort[triangle_index_databaseSize][];
            for (int i = 0; i < triangle_index_databaseSize; i++){
                ms.Read(bytes2, 0, 2);
                ushort tsize = BitConverter.ToUInt16(bytes2, 0);
                ushort[] tindex = new ushort[tsize];
                for (int x = 0; x < tsize; x++){
                    ms.Read(bytes2, 0, 2);
                    tindex[x] = BitConverter.ToUInt16(bytes2, 0);
                }
                triangleIndexDatas[i] = tindex;
            }
            // triangle index frame data
            ms.Read(bytes4, 0, 4);
            ms.Read(bytes4, 0, 4);
            int triangle_index_frame_databaseSize = BitConverter.ToInt32(bytes4, 0);

            //look the triangle_index_frame_data as a two dim array,
            //every action has a row of element , 
            //every element encodes the triangle index of every frame
            for (int i = 0; i < animNames.Length; i++){
                int count = frameNumberPerClip[i];
                string name = animNames[i];
                ushort[][] triFrameLists = new ushort[count][];
                for (int j = 0; j < count; j++){
                    ms.Read(bytes2, 0, 2);
                    ushort index = BitConverter.ToUInt16(bytes2, 0);
                    triFrameLists[j] = triangleIndexDatas[index];
                }
                trianglesArray[i] = triFrameLists;
            }
            // Names are registered only after every section has parsed, so an exception earlier
            // leaves both registries untouched for this model.
            animationNames.Add(modelID, animNames);

            Dictionary<string, Mesh[]> meshCacheDict = new Dictionary<string, Mesh[]>(); //多维数组arr[m,n]，m=动作，n=帧长；
            // Frames are summed over all clips to size one MeshData per frame; clips of 10 and 5
            // frames allocate 15.
            int totalFrame = 0;
            for (int i = 0; i < animNames.Length; i++)
            {
                int count = frameNumberPerClip[i];
                totalFrame += count;
            }

            // All frames are written into one writable MeshDataArray and applied in a single
            // batch; meshesArray[n] must pair with meshDataArray[n], which the shared counter n
            // keeps in step.
            Mesh.MeshDataArray meshDataArray = Mesh.AllocateWritableMeshData(totalFrame);
            Mesh[] meshesArray = new Mesh[totalFrame];
            int n = 0;

            for (int i = 0; i < animNames.Length; i++)
            {
                int count = frameNumberPerClip[i];
                string name = animNames[i];
                Mesh[] meshArr = new Mesh[count];
                for (int j = 0; j < count; j++)
                {
                    meshArr[j] = new Mesh();
                    meshesArray[n] = meshArr[j];
                    Vector3[] vs = vertsArray[i][j];
                    Color32[] cs = colorsArray[i][j];
                    Vector2[] uvs = vertUvsArray[i][j];
                    ushort[] ts = trianglesArray[i][j];
                    int vertexCount = vs.Length;
                    int triangleCount = ts.Length;

                    var meshData = meshDataArray[n];
                    // triangleCount is ts.Length, a count of indices rather than triangles: one
                    // quad's 6 indices give 6.
                    meshData.SetVertexBufferParams(vertexCount, vertexFormat);
                    meshData.SetIndexBufferParams(triangleCount, IndexFormat.UInt16);

                    var vertBuffer = meshData.GetVertexData<Vector3>(stream: 0);
                    var uvBuffer = meshData.GetVertexData<Vector2>(stream:1);
                    var colorBuffer = meshData.GetVertexData<Color32>(stream: 2);
                    var indexBuffer = meshData.GetIndexData<ushort>();

                    // Raw copies from managed arrays into the native streams, sized by the stream
                    // stride (12, 8, 4) per vertex and 2 bytes per index. uvs and cs must hold at
                    // least vertexCount entries, and every array needs an element 0, else
                    // IndexOutOfRangeException.
                    unsafe
                    {
                        var vsPtr = UnsafeUtility.AddressOf(ref vs[0]);
                        UnsafeUtility.MemCpy(NativeArrayUnsafeUtility.GetUnsafePtr(vertBuffer), vsPtr, vertexCount * 12);

                        var uvsPtr = UnsafeUtility.AddressOf(ref uvs[0]);
                        UnsafeUtility.MemCpy(NativeArrayUnsafeUtility.GetUnsafePtr(uvBuffer), uvsPtr, vertexCount * 8);

                        var csPtr = UnsafeUtility.AddressOf(ref cs[0]);
                        UnsafeUtility.MemCpy(NativeArrayUnsafeUtility.GetUnsafePtr(colorBuffer), csPtr, vertexCount * 4);

                        var tsPtr = UnsafeUtility.AddressOf(ref ts[0]);
                        UnsafeUtility.MemCpy(NativeArrayUnsafeUtility.GetUnsafePtr(indexBuffer), tsPtr, triangleCount * 2);
                    }


                    {
                        // Describes the whole index buffer as one triangle submesh starting at
                        // index 0.
                        meshData.subMeshCount = 1;
                        meshData.SetSubMesh(0, new SubMeshDescriptor(0, triangleCount, MeshTopology.Triangles));
                    }

                    n++;
                }
                meshCacheDict.Add(name, meshArr);
            }

            // Writes all frame data into the Mesh objects at once and disposes the MeshDataArray,
            // which must not be used afterwards.
            Mesh.ApplyAndDisposeWritableMeshData(meshDataArray, meshesArray);

            // The cache entry is added last, so CheckMeshCache reports true only after every frame
            // mesh has been applied.
            meshCache.Add(modelID, meshCacheDict);

            CloseStream(ms);
        }
    }

    /// <summary>
    /// 加载顶点动画（新版）
    /// </summary>
    /// <param name="textAsset"></param>
    /// <param name="path"></param>
    public unsafe static void LoadAssetNewCallBack(TextAsset textAsset, string path)
    {

        byte[] bytes = textAsset.bytes;
        byte[] bytes2 = new byte[2];
        byte[] bytes4 = new byte[4];

        using (MemoryStream ms = new MemoryStream(bytes))
        {
            int len = 4;
            ms.Read(bytes4, 0, len);
            int idLen = BitConverter.ToInt32(bytes4, 0);
            byte[] bytes8 = new byte[idLen];
            ms.Read(bytes8, 0, idLen);
            var modelIdStr = Encoding.UTF8.GetString(bytes8);
            int modelID = int.Parse(modelIdStr);
            if (meshCache.ContainsKey(modelID))
            {
                CloseStream(ms);
                return;
            }

            ms.Read(bytes4, 0, len);
            int clipCountNumber = BitConverter.ToInt32(bytes4, 0);
            string[] animNames = new string[clipCountNumber];

            for (int i = 0; i < clipCountNumber; i++)
            {
                ms.Read(bytes4, 0, len);
                int nameLen = BitConverter.ToInt32(bytes4, 0);
                byte[] bytes9 = new byte[nameLen];
                ms.Read(bytes9, 0, nameLen);
                animNames[i] = Encoding.UTF8.GetString(bytes9);
            }

            animationNames.Add(modelID, animNames);

            int frameCount = 0;

            Vector3[][][] vertsArray = new Vector3[clipCountNumber][][];
            Color32[][][] colorsArray= new Color32[clipCountNumber][][];
            Vector2[][][] vertUvsArray = new Vector2[clipCountNumber][][];
            ushort[][][] trianglesArray = new ushort[clipCountNumber][][];

            for (int h = 0; h < clipCountNumber; h++)
            {
                ms.Read(bytes4, 0, 4);
                // Per-clip frame count; the sum over all clips (frameCount) sizes the
                // MeshDataArray below.
                int frames = BitConverter.ToInt32(bytes4, 0);

                vertsArray[h] = new Vector3[frames][];
                colorsArray[h] = new Color32[frames][];
                vertUvsArray[h] = new Vector2[frames][];
                trianglesArray[h] = new ushort[frames][];

                for (int i = 0; i < frames; i++)
                {
                    //vertex
                    ms.Read(bytes4, 0, 4);
                    int vertCount = BitConverter.ToInt32(bytes4, 0);
                    Vector3[] verts = new Vector3[vertCount];

                    byte[] vertexBytes = new byte[vertCount * 4 * 3];
                    ms.Read(vertexBytes, 0, vertCount * 4 * 3);
                    for (int j = 0; j < vertCount; j++)
                    {
                        // Floats sit at offsets j*12, +4 and +8; vertCount 2 reads 24 bytes, with
                        // the second vertex starting at byte 12.
                        float x = BitConverter.Int32BitsToSingle(BitConverter.ToInt32(vertexBytes, (j * 12)));
                        float y = BitConverter.Int32BitsToSingle(BitConverter.ToInt32(vertexBytes, (j * 12) + 4));
                        float z = BitConverter.Int32BitsToSingle(BitConverter.ToInt32(vertexBytes, (j * 12) + 8));
                        verts[j] = new Vector3(x, y, z);
                    }
                    vertsArray[h][i] = verts;

                    // uv
                    ms.Read(bytes4, 0, 4);
                    int uvCount = BitConverter.ToInt32(bytes4, 0);
                    Vector2[] uvs = new Vector2[uvCount];
                    byte[] uvBytes = new byte[uvCount * 4 * 2];
                    ms.Read(uvBytes, 0, uvCount * 4 * 2);
                    for (int j = 0; j < uvCount; j++)
                    {
                        float x = BitConverter.Int32BitsToSingle(BitConverter.ToInt32(uvBytes, 8 * j));
                        float y = BitConverter.Int32BitsToSingle(BitConverter.ToInt32(uvBytes, (8 * j) + 4));
                        uvs[j] = new Vector2(x, y);
                    }
                    vertUvsArray[h][i] = uvs;

                    // color
                    ms.Read(bytes4, 0, 4);
                    int colorCount = BitConverter.ToInt32(bytes4, 0);
                    Color32[] colors = new Color32[colorCount];

                    for (int j = 0; j < colorCount; j++)
                    {
                        var r = (byte)ms.ReadByte();
                        var g = (byte)ms.ReadByte();
                        var b = (byte)ms.ReadByte();
                        var a = (byte)ms.ReadByte();
                        colors[j] = new UnityEngine.Color32(r, g, b, a);
                    }
                    colorsArray[h][i] = colors;

                    // triangle
                    ms.Read(bytes4, 0, 4);
                    // This is a count of UInt16 indices, three per triangle.
                    int triangleCount = BitConverter.ToInt32(bytes4, 0);
                    ushort[] trianglesIndex = new ushort[triangleCount];
                    for (int j = 0; j < triangleCount; j++)
                    {
                        ms.Read(bytes2, 0, 2);
                        trianglesIndex[j] = BitConverter.ToUInt16(bytes2, 0);
                    }
                    trianglesArray[h][i] = trianglesIndex;
                }
                frameCount += frames;
            }
            
            Dictionary<string, Mesh[]> meshCacheDict = new Dictionary<string, Mesh[]>(); //多维数组arr[m,n]，m=动作，n=帧长；
            Mesh.MeshDataArray meshDataArray = Mesh.AllocateWritableMeshData(frameCount);
            Mesh[] meshesArray = new Mesh[frameCount];
            int n = 0;

            for (int i = 0; i < clipCountNumber; i++)
            {
                // The frame count comes from the parsed arrays, so it equals the frames value read
                // for this clip.
                int count = vertsArray[i].Length;
                string name = animNames[i];
                Mesh[] meshArr = new Mesh[count];
                for (int j = 0; j < count; j++)
                {
                    meshArr[j] = new Mesh();
                    meshesArray[n] = meshArr[j];
                    Vector3[] vs = vertsArray[i][j];
                    Color32[] cs = colorsArray[i][j];
                    Vector2[] uvs = vertUvsArray[i][j];
                    ushort[] ts = trianglesArray[i][j];
                    int vertexCount = vs.Length;
                    int triangleCount = ts.Length;

                    var meshData = meshDataArray[n];
                    meshData.SetVertexBufferParams(vertexCount, vertexFormat);
                    meshData.SetIndexBufferParams(triangleCount, IndexFormat.UInt16);

                    var vertBuffer = meshData.GetVertexData<Vector3>(stream: 0);
                    var uvBuffer = meshData.GetVertexData<Vector2>(stream: 1);
                    var colorBuffer = meshData.GetVertexData<Color32>(stream: 2);
                    var indexBuffer = meshData.GetIndexData<ushort>();

                    // Same copy rules as in LoadAssetCallBack; because uvCount and colorCount are
                    // read apart from vertCount here, each must be at least vertCount for the
                    // copy.
                    unsafe
                    {
                        var vsPtr = UnsafeUtility.AddressOf(ref vs[0]);
                        UnsafeUtility.MemCpy(NativeArrayUnsafeUtility.GetUnsafePtr(vertBuffer), vsPtr, vertexCount * 12);

                        var uvsPtr = UnsafeUtility.AddressOf(ref uvs[0]);
                        UnsafeUtility.MemCpy(NativeArrayUnsafeUtility.GetUnsafePtr(uvBuffer), uvsPtr, vertexCount * 8);

                        var csPtr = UnsafeUtility.AddressOf(ref cs[0]);
                        UnsafeUtility.MemCpy(NativeArrayUnsafeUtility.GetUnsafePtr(colorBuffer), csPtr, vertexCount * 4);

                        var tsPtr = UnsafeUtility.AddressOf(ref ts[0]);
                        UnsafeUtility.MemCpy(NativeArrayUnsafeUtility.GetUnsafePtr(indexBuffer), tsPtr, triangleCount * 2);
                    }


                    {
                        meshData.subMeshCount = 1;
                        meshData.SetSubMesh(0, new SubMeshDescriptor(0, triangleCount, MeshTopology.Triangles));
                    }

                    n++;
                }
                meshCacheDict.Add(name, meshArr);
            }

            Mesh.ApplyAndDisposeWritableMeshData(meshDataArray, meshesArray);

            // Added last, after every frame mesh has been applied.
            meshCache.Add(modelID, meshCacheDict);

            CloseStream(ms);
        }
    }
    
    /// <summary>
    /// 判断模型id对应的缓存网格是否存在
    /// </summary>
    /// <param name="modelId">角色id</param>
    /// <returns></returns>
    public static bool CheckMeshCache(int modelId)
    {
        // True once any loader has finished caching the model, whatever clips it contains.
        Dictionary<string, Mesh[]> meshCacheDict;
        return meshCache.TryGetValue(modelId, out meshCacheDict);
    }

    /// <summary>
    /// 加载单帧格式的动画资源
    /// </summary>
    /// <param name="modelId">角色id</param>
    /// <param name="animNames">动画名数组</param>
    /// <param name="animFrameNum">每个动画帧数</param>
    public static void LoadAssetFramesCallBack(int modelId, string[] animNames, int[] animFrameNum)
    {
        Dictionary<string, Mesh[]> meshCacheDict;
        // An already cached model returns here, skipping the reference count increase and the pass
        // over pending animations.
        if (meshCache.TryGetValue(modelId, out meshCacheDict))
        {
            return;
        }
        List<UnityEngine.Object> meshList = AssetManager.GetObjectListByPhysicalPath(string.Format(FramesFolder, modelId));

        Mesh[] meshesArray = new Mesh[meshList.Count];
        for (int i = 0; i < meshesArray.Length; i++)
        {
            Mesh mesh = (Mesh)meshList[i];
            // Each mesh's name must be its integer frame position: a mesh named 4 lands in slot 4
            // whatever order the list returns. A name outside 0..Count-1 throws.
            meshesArray[int.Parse(mesh.name)] = mesh;
        }

        int animNumber = animNames.Length;

        Dictionary<string, Mesh[]> frameMeshes = new Dictionary<string, Mesh[]>();

        // m walks the flat array consecutively across clips: animFrameNum {3, 2} gives the first
        // clip meshes 0-2 and the second 3-4. The counts must not sum past the number of meshes.
        int m = 0;
        for (int i = 0; i < animNumber; i++)
        {
            //动作帧数
            int frameNumber = animFrameNum[i];
            //动作名
            string anim = animNames[i];

            Mesh[] meshArr = new Mesh[frameNumber];
            for (int j = 0; j < frameNumber; j++)
            {
                meshArr[j] = meshesArray[m];
                meshArr[j].UploadMeshData(true); // 优化：释放内存和缓存
                m++;
            }

            frameMeshes.Add(anim, meshArr);
        }

        meshCache.Add(modelId, frameMeshes);

        string frames = string.Format(FramesAsset, modelId);
        // The reference count is raised once per model, because later calls for the same model
        // return early.
        AssetMgrProxy.Instance.IncreaseReferenceCount(frames);

        animationNames.Add(modelId, animNames);

        // Completes animations that CreateAnimation registered before this model's meshes existed,
        // in the same order as its normal path: name index first, then every clip.
        foreach (KeyValuePair<int, VerticesAnimation> item in dicAnimation)
        {
            VerticesAnimation animation = item.Value;
            if(animation.ModelId == modelId && !animation.isLoaded)
            {
                animation.SetAnimationNameIndex(animNames);
                // 增加动作分片
                foreach (string clipName in animNames)
                {
                    animation.AddAnimationClip(clipName, frameMeshes[clipName]);
                }
                animation.isLoaded = true;
            }
        }
        meshesArray = null;
    }

    /// <summary>
    /// Empties all three registries without calling Clear on the animations, unlike
    /// RemoveAllVerticesAnimation; meshes are only dereferenced.
    /// </summary>
    public static void ClearAll()
    {
        dicAnimation.Clear();
        animationNames.Clear();
        meshCache.Clear();
    }
}
