/*
 * Runs the fly texts of one renderer. InitNew, called on the first AddFlyText, copies the font's
 * glyph UV rects and sizes into shader arrays and creates the FlyTextRender. AddFlyText projects a
 * world point into the mesh's UI space and starts a pooled entry at the head of the active list.
 * LateUpdate advances every active entry, unlinks finished ones, recycles them into the inactive
 * list, then passes the list to the renderer. Entries share charInfoCache and the UV table through
 * their hudMgr reference.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElteVex.FlyText
{
    public class FlyTextManagerImpl
    {
        public Transform transform;
        [SerializeField]
        public List<FlyTextSetting> hudSettings; //动画设置
        public bool isInitNew = false;
        public Camera uiCamera; //UI照相机
        public Camera mainCamera; //主相机
        public Material material;
        public Font font;

        private List<FlyTextMesh> meshes = new List<FlyTextMesh>();
        public Dictionary<char, FlyTextCharInfo> charInfoCache = new Dictionary<char, FlyTextCharInfo>();
        private List<Vector4> uvInfos = new List<Vector4>();
        private List<Vector4> sizeInfos = new List<Vector4>();
        private Dictionary<int, int> uvIndices = new Dictionary<int, int>();
        Dictionary<char, CharacterInfo> charInfos = new Dictionary<char, CharacterInfo>();

        private FlyTextEntry activeFlyTextList; //活动列表
        private FlyTextEntry inactiveFlyTextList; //缓冲列表
        private FlyTextRender hudRender; //hud渲染器

        Vector3 offset = Vector3.zero;
        private bool isInit;

        public bool AddFlyText(string value, Vector3 targetPos, Vector3 offset, Vector3 moveDir, float duration, float scale = 1.0f, int animIndex = 0)
        {
            InitNew();

            Vector3 screenPos;
            var mesh = hudRender.GetFlyTextMesh(hudSettings, transform, font);
            // False tells FlyTextManager to try, or create, another impl.
            if (mesh.EntryPoolIsEmpty()) return false;
            // A point behind the camera still returns true: the text counts as handled and is
            // skipped, so no new impl is made for it.
            if (!this.CheckInScreen(targetPos, offset, out screenPos)) return true;

            var uiPos = GetUIPos(screenPos, mesh.meshGo);

            var hudEntry = GetFlyTextEntry();
            hudEntry.Init(value, this, mesh, uiPos, duration, moveDir, animIndex, scale);
            return true;
        }

        public void InitNew()
        {
            if (isInitNew) return;
            material = font.material;
            var charInfos = font.characterInfo;
            // Slot 0 holds zeros, so glyph slots start at 1. The font's first characterInfo entry
            // maps from its glyph index to 1, the second to 2.
            uvInfos.Add(new Vector4(0, 0, 0, 0));
            sizeInfos.Add(new Vector2(0, 0));
            for (int i = 0; i < charInfos.Length; i++)
            {
                var charInfo = charInfos[i];
                int index = charInfo.index;
                var uvInfo = new Vector4(charInfo.uvBottomLeft.x, charInfo.uvBottomLeft.y,
                    charInfo.uvTopRight.x, charInfo.uvTopRight.y);
                var sizeInfo = new Vector2(charInfo.glyphWidth, charInfo.glyphHeight);
                uvInfos.Add(uvInfo);
                sizeInfos.Add(sizeInfo);
                // Glyph indices must be unique; Dictionary.Add throws on a repeated one.
                uvIndices.Add(index, i + 1);
            }

            material.SetVectorArray("textAtlasUvs", uvInfos);
            material.SetVectorArray("textAtlasSize", sizeInfos);

            hudRender = new FlyTextRender();
            isInitNew = true;
        }

        public int GetUvIndex(int id)
        {
            // The index must be one InitNew registered, or the dictionary lookup throws.
            return uvIndices[id];
        }

        public void LateUpdate()
        {
            var current = activeFlyTextList;
            var last = activeFlyTextList;
            while (current != null)
            {
                current.UpdateFlyTextEntry(this);

                if (current.isFinish) //当前HUD结束
                {
                    var tmp = current;
                    if (current == activeFlyTextList)
                    {
                        activeFlyTextList = activeFlyTextList.next;
                        // When the head finishes, the new head becomes last, so if it also
                        // finishes it is again handled as the head.
                        last = activeFlyTextList;
                    }
                    else
                    {
                        //link
                        last.next = current.next;
                    }
                    // next is read before DelFlyText, because recycling the node overwrites its
                    // next with the inactive list.
                    current = current.next;

                    DelFlyText(tmp);
                }
                else
                {
                    last = current;
                    current = current.next;
                }
            }

            if (hudRender != null)
            {
                hudRender.UpdateRender(activeFlyTextList);
            }
        }

        /// <summary>
        /// 检查目标pos位置上是否需要显示hud动画
        /// </summary>
        /// <returns></returns>
        public bool CheckInScreen(Vector3 pos, Vector3 offset, out Vector3 screenPos)
        {
            if (mainCamera == null) mainCamera = Camera.main;
            screenPos = mainCamera.WorldToScreenPoint(pos + offset);
            // Only depth is tested: z below 0 means behind the camera, and points off the screen
            // edges still pass.
            return screenPos.z >= 0;
        }


        public Vector3 GetUIPos(Vector3 screenPos, GameObject meshGo)
        {
            Vector2 localPoint;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(meshGo.GetComponent<RectTransform>(), screenPos, GetUICamera(), out localPoint);
            // The Vector2 result widens to a Vector3 with z = 0.
            return localPoint;
        }

        public FlyTextSetting GetFlyTextSetting(int index)
        {
            if (index >= hudSettings.Count || index < 0) return null;
            return hudSettings[index];
        }

        private Camera GetUICamera()
        {
            if (uiCamera == null)
            {
                // Looked up once by its root path and cached; the object must exist.
                uiCamera = GameObject.Find("/UICamera").GetComponent<Camera>();
            }
            return uiCamera;
        }

        public void ClearFlyTextEntry()
        {
            while (activeFlyTextList != null)
            {
                var next = activeFlyTextList;
                activeFlyTextList = activeFlyTextList.next;
                DelFlyText(next);
            }
        }

        public void ClearAll()
        {
            // Entries are freed before the renderer is released, since DelFlyText returns slots
            // through hudRender.hudMesh.
            this.ClearFlyTextEntry();
            if (this.hudRender != null)
            {
                this.hudRender.Release();
                this.hudRender = null;
            }
        }

        void DelFlyText(FlyTextEntry hudEntry)
        {
            hudEntry.ReleaseVertex();
            // Only an entry that got a slot from the mesh (index 0 or more) returns one.
            if (hudEntry.index >= 0) this.hudRender.hudMesh.ReleaseEntry(hudEntry.index);
            ReleaseFlyTextEntry(hudEntry);
        }

        FlyTextEntry GetFlyTextEntry()
        {
            var entry = inactiveFlyTextList;
            if (entry != null)
            {
                inactiveFlyTextList = entry.next;
            }
            if (entry == null)
            {
                entry = new FlyTextEntry();
            }
            // New entries go to the head, so the active list runs newest first.
            entry.next = activeFlyTextList;
            activeFlyTextList = entry;
            return entry;
        }

        void ReleaseFlyTextEntry(FlyTextEntry node)
        {
            if (node == null) return;
            node.next = inactiveFlyTextList;
            inactiveFlyTextList = node;
        }

        public void OnDestroy()
        {
            ClearAll();
        }
    }
}
