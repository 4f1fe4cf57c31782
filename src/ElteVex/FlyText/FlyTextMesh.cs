/*
 * Draws up to 380 short fly texts, each at most 12 glyphs, through one mesh and one material,
 * passing per-text data as two Vector4 arrays rather than as vertex data. Init samples each
 * setting's move, scale and alpha curves into one texture row, builds a fixed index buffer of 4560
 * quads, and fills a stack of free slots. AddVerticesByString packs one text into a free slot and
 * marks the mesh dirty, while ReleaseEntry clears the slot and returns it. UpdateMesh uploads the
 * arrays only when a change flag is set, and Release destroys the Unity objects made here.
 */
using System;
using System.Collections.Generic;
using Unity.Collections;
using UnityEngine;

namespace ElteVex.FlyText
{
    public class FlyTextMesh
    {
        public bool UseGPUInstance; //是否使用实例化
        public Mesh instanceMesh;

        /// <summary>
        /// Slot and size limits: 380 texts × 12 glyphs = 4560 quads, and × 4 = 18240 vertices. The
        /// static index array holds 4560 × 6 = 27360 entries.
        /// </summary>
        private const int MAX_TEXT_COUNT = 380;
        private const int MAX_CHARACTER_COUNT = 4560;
        private const int MAX_VERTEX_COUNT = 18240;


        public Mesh mesh;
        private NativeArray<Color> dataSet;
        private Texture2D dataPerCharacter;
        public Material material;
        public GameObject meshGo;

        /// <summary>
        /// Per-slot glyph data: x, y and z each carry four packed byte glyph indices as raw float
        /// bits. w carries the sign and magnitude of the move direction's x plus the duration.
        /// </summary>
        public Vector4[] charSet = new Vector4[MAX_TEXT_COUNT];
        /// <summary>
        /// Per-slot instance data: x and y are the world position, z is the signed setting-row
        /// coordinate and w is the start time. A released slot is all zeros.
        /// </summary>
        public Vector4[] worldPosNSettingIdNStartTime = new Vector4[MAX_TEXT_COUNT];

        public bool isDirty;
        public bool isUpdate;
        private float scale = 1f;

        /// <summary>
        /// Static, so all instances share it; Init rewrites it with the same values whenever it
        /// creates a mesh.
        /// </summary>
        private static ushort[] indices = new ushort[27360];

        /// <summary>
        /// LIFO pool of free slot numbers: the last index pushed is handed out first, and GetIndex
        /// returns -1 rather than throwing when the pool is empty.
        /// </summary>
        public class IndexPool
        {
            private Stack<int> pools;

            /// <summary>
            /// Capacity only presizes the stack; pushes beyond it still succeed.
            /// </summary>
            public IndexPool(int capacity = 20)
            {
                pools = new Stack<int>(capacity);
            }

            public void Push(int i)
            {
                pools.Push(i);
            }

            public int GetIndex()
            {
                if (pools.Count == 0)
                {
                    return -1;
                }

                return pools.Pop();
            }

            public bool IsEmpty()
            {
                return pools.Count == 0;
            }

            public int GetCount()
            {
                return pools.Count;
            }
        }

        private IndexPool entryPool;
        private int ttlSettingCount = 0;
        private Texture2D texture2DTemp;

        public bool EntryPoolIsEmpty()
        {
            return entryPool.IsEmpty();
        }

        /// <summary>
        /// Zeroes both arrays at idx so the next upload carries nothing for that slot, then frees
        /// the slot. Releasing one index twice puts it in the pool twice, and no change flag is set
        /// here.
        /// </summary>
        public void ReleaseEntry(int idx)
        {
            charSet[idx] = Vector4.zero;
            worldPosNSettingIdNStartTime[idx] = Vector4.zero;
            entryPool.Push(idx);
        }

        public FlyTextMesh(List<FlyTextSetting> settings, Transform parent, Font font)
        {
            Init(settings, parent, font);
        }


        /// <summary>
        /// SetParent keeps the world position, so the local transform is reset afterwards to put
        /// the object exactly on the parent's origin, on the parent's layer.
        /// </summary>
        public GameObject GetMeshGo(Transform parent)
        {
            GameObject go = new GameObject("meshGo");
            go.transform.SetParent(parent);
            go.layer = parent.gameObject.layer;
            RectTransform rectTransform = go.AddComponent<RectTransform>();
            rectTransform.localRotation = Quaternion.identity;
            rectTransform.localPosition = Vector3.zero;
            rectTransform.localScale = Vector3.one;
            return go;
        }

        /// <summary>
        /// Must run before AddVerticesByString because it creates the pool; the pool is filled with
        /// slots 0..379 only in the branch that creates the mesh.
        /// </summary>
        public void Init(List<FlyTextSetting> settings, Transform parent, Font font)
        {
            ttlSettingCount = settings.Count;
            if (material == null)
            {
                material = font.material;
            }

            var props = new MaterialPropertyBlock();
            if (font != null)
            {
                var fontMat = font.material;
                material.mainTexture = fontMat.mainTexture;
                material.mainTextureOffset = fontMat.mainTextureOffset;
                material.mainTextureScale = fontMat.mainTextureScale;
                // The row count is rounded up to a power of two capped at 128, so 5 settings give
                // 8 rows. Only the first min(count, 128) rows are written, and alpha stays 0.
                ttlSettingCount = NextPowerOfTwo(settings.Count);
                texture2DTemp = new Texture2D(128, ttlSettingCount, TextureFormat.RGBA32, false)
                {
                    filterMode = FilterMode.Point,
                    wrapMode = TextureWrapMode.Clamp
                };
                Color c = new Color(0, 0, 0, 0);
                for (var i = 0; i < settings.Count && i < 128; i++)
                {
                    var setting = settings[i];
                    for (var j = 0; j < 128; j++)
                    {
                        if (setting != null)
                        {
                            // Column j samples the curve at t = j/127, so columns 0 and 127 hit
                            // the curve's ends. A null setting or curve falls back to move 0,
                            // scale 1, alpha 1.
                            c.r = setting.moveCurve == null ? 0 : setting.moveCurve.Evaluate(j / 127f);
                            c.g = setting.scaleCurve == null ? 1 : setting.scaleCurve.Evaluate(j / 127f);
                            c.b = setting.alphaCurve == null ? 1 : setting.alphaCurve.Evaluate(j / 127f);
                        }
                        else
                        {
                            c.r = 0;
                            c.g = 1;
                            c.b = 1;
                        }

                        texture2DTemp.SetPixel(j, i, c);
                    }
                }

                texture2DTemp.Apply();
                // The curve texture is set on a property block, so it is bound for this renderer
                // without changing the shared material.
                props.SetTexture("_TexCurve", texture2DTemp);
            }

            entryPool = new IndexPool(MAX_TEXT_COUNT);


            if (mesh == null)
            {
                mesh = new Mesh();
                mesh.hideFlags = HideFlags.DontSave;
                mesh.name = "hudMesh";
                meshGo = GetMeshGo(parent);
                meshGo.AddComponent<MeshFilter>().mesh = mesh;
                var meshRenderer = meshGo.AddComponent<MeshRenderer>();
                Renderer r = meshRenderer;
                r.material = material;
                r.SetPropertyBlock(props);

                // Positions stay zero; the mesh supplies only index topology, and per-text data
                // reaches the material through FillVertex.
                var ver = new NativeArray<Vector3>(MAX_VERTEX_COUNT, Allocator.Temp);

                int op = 0;
                for (int i = 0; i < MAX_CHARACTER_COUNT; i++)
                {
                    // Quad i uses vertices 4i..4i+3 as triangles (0,1,2) and (2,3,0); the largest
                    // index, 18239, fits in a ushort.
                    indices[op++] = (ushort) (i * 4);
                    indices[op++] = (ushort) (i * 4 + 1);
                    indices[op++] = (ushort) (i * 4 + 2);
                    indices[op++] = (ushort) (i * 4 + 2);
                    indices[op++] = (ushort) (i * 4 + 3);
                    indices[op++] = (ushort) (i * 4);
                }

                // Pushed in ascending order, so the first slot handed out is 379.
                for (int i = 0; i < MAX_TEXT_COUNT; i++)
                {
                    entryPool.Push(i);
                }

                mesh.SetVertices(ver);
                // calculateBounds is true, but with every position at zero the bounds collapse to
                // a point at the origin.
                mesh.SetTriangles(indices, 0, true);
            }
        }

        /// <summary>
        /// Rebuilds the curve texture after the settings change and rebinds it through the
        /// renderer's existing property block; it does nothing when the manager has no font.
        /// </summary>
        public void ForceUpdate(List<FlyTextSetting> settings, FlyTextManagerImpl hudManager)
        {
            if (hudManager.font == null)
            {
                return;
            }

            var props = new MaterialPropertyBlock();

            foreach (var setting in settings)
            {
                ttlSettingCount = NextPowerOfTwo(settings.Count);
                if (texture2DTemp != null)
                {
                    // The previous texture is destroyed before each rebuild so that replaced
                    // textures are not left alive.
                    UnityEngine.Object.Destroy(texture2DTemp);
                }
                // Unlike Init, this uses half-float RGBA, so curve values outside 0..1 are kept
                // rather than clamped to bytes.
                texture2DTemp = new Texture2D(128, ttlSettingCount, TextureFormat.RGBAHalf, false)
                {
                    filterMode = FilterMode.Point
                };
                Color c = new Color(0, 0, 0, 0);
                for (var i = 0; i < settings.Count && i < 128; i++)
                {
                    var e = settings[i];
                    for (var j = 0; j < 128; j++)
                    {
                        if (e != null)
                        {
                            c.r = e.moveCurve == null ? 0 : e.moveCurve.Evaluate(j / 127f);
                            c.g = e.scaleCurve == null ? 1 : e.scaleCurve.Evaluate(j / 127f);
                            c.b = e.alphaCurve == null ? 1 : e.alphaCurve.Evaluate(j / 127f);
                        }
                        else
                        {
                            c.r = 0;
                            c.g = 1;
                            c.b = 1;
                        }

                        texture2DTemp.SetPixel(j, i, c);
                    }
                }

                texture2DTemp.Apply();
               
                var meshRenderer = meshGo.GetComponent<MeshRenderer>();
                Renderer r = meshRenderer;
                // Reading the current block first keeps any other properties already set on the
                // renderer.
                r.GetPropertyBlock(props);
                props.SetTexture("_TexCurve", texture2DTemp);
                r.SetPropertyBlock(props);
            }
        }

        /// <summary>
        /// Returns the smallest power of two not below n, capped at 128: 5 gives 8, 8 stays 8 and
        /// 200 gives 128. An input of 0 passes the power-of-two test and returns 0.
        /// </summary>
        public static int NextPowerOfTwo(int n)
        {
            if (n >= 128)
            {
                return 128;
            }
            else if ((n & (n - 1)) == 0)
            {
                return n;
            }
            else
            {
                int res = 1;
                while (res < n)
                {
                    res <<= 1;
                }

                return res;
            }
        }

        private void FillVertex()
        {
            // Uploads both slot arrays to the shared material, so everything drawn with it sees
            // all 380 slots.
            material.SetVectorArray("charSet", charSet);
            //GPU Instance数据
            material.SetVectorArray("dataSet", worldPosNSettingIdNStartTime);
        }

        private void AdjustIndexs(FlyTextEntry hudEntry)
        {
            // lua飘字 不需要重新计算
        }

        public void AddVerticesByString(List<FlyTextVertex> vs, FlyTextEntry entry)
        {
            // Twelve bytes, four per float of the packed Vector3, which is why a text may hold at
            // most 12 glyphs.
            Span<byte> uvIndexList = stackalloc byte[3 * 4];

            if (vs.Count == 0)
            {
                return;
            }

            if (vs.Count > uvIndexList.Length)
            {
                Debug.LogError("飘字超出预设上限");
                return;
            }

            // With no free slot the text is dropped silently and entry.index is left unchanged.
            if (entryPool.IsEmpty())
            {
                return;
            }

            int idx = entryPool.GetIndex();
            entry.index = idx;

            // Because vs.Count is at most 12 here, this runs exactly 12 times and pads unused
            // positions with glyph index 0. The byte cast keeps only the low 8 bits of uvIndex.
            for (int i = 0; i < uvIndexList.Length || i < vs.Count; i++)
            {
                if (i >= vs.Count)
                {
                    uvIndexList[i] = 0;
                }
                else
                {
                    byte uvIndex = (byte)vs[i].uvIndex;
                    uvIndexList[i] = uvIndex;
                }
            }


            // The Vector3 converts to a Vector4 with w = 0, which is overwritten next.
            var packedIndices = PackIndices(uvIndexList);
            charSet[idx] = packedIndices;
            //---------------------------------
            //vertices数据
            Vector2 moveDir = new Vector2(entry.moveDir.x, entry.moveDir.y);


            // The integer part holds the sign and the x direction rounded away from zero, and
            // duration is added on top. moveDir.x = 0.3 gives 1 + duration, -0.3 gives -1 -
            // duration, and 0 gives duration.
            charSet[idx].w = moveDir.x >= 0 ? Mathf.CeilToInt(moveDir.x) + entry.duration :
                Mathf.FloorToInt(moveDir.x) - entry.duration;

            //---------------------------------
            //GPU Instance数据
            var worldPos2d = (Vector2) entry.worldPos;

            // This is the centre of the setting's row in the curve texture as a 0..1 coordinate:
            // setting 2 of 8 rows gives 2.5/8 = 0.3125. moveDir.y is folded in the same way as x,
            // so y = 1 gives 1.3125 and y = -1 gives -1.3125.
            float settingIndex = (entry.settingIndex + 0.5f) / ttlSettingCount;
            float settingId = moveDir.y >= 0 ? Mathf.CeilToInt(moveDir.y) + settingIndex : Mathf.FloorToInt(moveDir.y)
                - settingIndex;

            // worldPos is cut to x and y, and entry.time is stored as the start time.
            worldPosNSettingIdNStartTime[idx] =
                new Vector4(worldPos2d.x, worldPos2d.y, settingId, entry.time);
            //End
            //---------------------------------

            material.SetFloat("_Scale", entry.scale);
            // The material holds a single _Scale, so the value set above from the latest entry
            // replaces earlier ones. The dirty flag defers the array upload to UpdateMesh.
            isDirty = true;
        }


        /// <summary>
        /// Shifts each value by half its bound before packing, so a range centred on zero becomes
        /// non-negative: f2 = -1 with bounds.y = 4 becomes 1.
        /// </summary>
        public float Compress2FloatWithBounds(float f1, float f2, Vector2 bounds)
        {
            f1 += bounds.x / 2;
            f2 += bounds.y / 2;
            return Compress2Float(f1, f2);
        }


        /// <summary>
        /// Reinterprets each group of four bytes as the raw bits of a float, in the platform's byte
        /// order; the floats are bit carriers, not numbers.
        /// </summary>
        public Vector3 PackIndices(Span<byte> indexIn255)
        {
            var f0 = System.BitConverter.ToSingle(indexIn255.Slice(0, 4));
            var f1 = System.BitConverter.ToSingle(indexIn255.Slice(4, 4));
            var f2 = System.BitConverter.ToSingle(indexIn255.Slice(8, 4));

            return new Vector3(f0, f1, f2);
        }

        /// <summary>
        /// Reads glyph charIndex from component charIndex/4 (x, y or z) at shift (3 -
        /// charIndex%4)*8. Position 0 takes the most significant byte of x's bit pattern, and
        /// position 5 takes bits 16..23 of y. An index above 11 gives 0, and every read is logged.
        /// </summary>
        public void ReadIndices(Vector3 indices, int charIndex, out int index)
        {
            if (charIndex <= 3)
            {
                int op = (3 - charIndex) * 8;
                uint uintValue = BitConverter.ToUInt32(BitConverter.GetBytes(indices.x), 0);

                index = ((int)uintValue >> op) & 0xFF;
                Debug.Log($"charIndex={charIndex}, op={op}, uintValue=0x{uintValue:X8}, index={index}");
            }
            else if (charIndex <= 7)
            {
                charIndex = charIndex - 4;
                int op = (3 - charIndex) * 8;
                uint uintValue = BitConverter.ToUInt32(BitConverter.GetBytes(indices.y), 0);

                index = ((int)uintValue >> op) & 0xFF;
                Debug.Log($"charIndex={charIndex}, op={op}, uintValue=0x{uintValue:X8}, index={index}");
            }
            else if (charIndex <= 11)
            {
                charIndex = charIndex - 8;
                int op = (3 - charIndex) * 8;
                uint uintValue = BitConverter.ToUInt32(BitConverter.GetBytes(indices.z), 0);

                index = ((int)uintValue >> op) & 0xFF;
                Debug.Log($"charIndex={charIndex}, op={op}, uintValue=0x{uintValue:X8}, index={index}");
            }
            else
            {
                index = 0;
            }
        }

        /// <summary>
        /// Packs round(f1*100) into the high 16 bits and round(f2*100) into the low 16 bits, then
        /// returns those bits as a float: 1.5 and 2.25 give 150 and 225, i.e. 0x009600E1. If f2*100
        /// falls outside 0..65535 it spills into the high half, and f1*100 keeps only its low 16
        /// bits.
        /// </summary>
        public float Compress2Float(float f1, float f2)
        {
            // 缩放并转为整数
            int fixedF1 = Mathf.RoundToInt(f1 * 100); // 正负3276.7 -> 整数
            uint fixedF2 = (uint)Mathf.RoundToInt(f2 * 100); // 0-6553.5 -> 整数

            // 合并为32位整数
            // 高16位存f1的补码，低16位存f2
            uint combined = ((uint)fixedF1 << 16) | fixedF2;

            // 转换为float存储
            return BitConverter.ToSingle(BitConverter.GetBytes(combined), 0);
        }

        /// <summary>
        /// The list is not used; only the dirty flag is raised, so the next UpdateMesh uploads the
        /// arrays.
        /// </summary>
        public void DelVertexs(List<FlyTextVertex> vs)
        {
            isDirty = true;
        }

        /// <summary>
        /// Like DelVertexs, but raises isUpdate instead; either flag causes one upload.
        /// </summary>
        public void UpdateVertexs(List<FlyTextVertex> vs)
        {
            isUpdate = true;
        }

        /// <summary>
        /// Destroys the mesh, its game object and the curve texture, and leaves the material alone.
        /// </summary>
        public void Release()
        {
            if (dataSet.IsCreated)
            {
                dataSet.Dispose();
            }
            if (mesh != null)
            {
                UnityEngine.Object.Destroy(mesh);
                mesh = null;
            }

            if (meshGo != null)
            {
                UnityEngine.Object.Destroy(meshGo);
                meshGo = null;
            }

            if (texture2DTemp != null)
            {
                UnityEngine.Object.Destroy(texture2DTemp);
            }
        }


        /// <summary>
        /// node is unused. A dirty or update flag triggers one FillVertex and both flags end
        /// cleared, so repeated calls with no changes upload nothing.
        /// </summary>
        public void UpdateMesh(FlyTextEntry node)
        {
            if (isDirty)
            {
                FillVertex();
                isDirty = false;
                isUpdate = false;
            }
            else if (isUpdate)
            {
                FillVertex();
                isUpdate = false;
            }
        }
    }
}
