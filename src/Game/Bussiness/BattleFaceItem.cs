/*
 * Shows one face (emote) prefab under a given parent. Show records the id, position, scale and
 * anchoring, then picks a prefab path; Load deletes any previous object and loader and starts a
 * batch load; LoadEnd takes the loaded GameObject, names it, enables its Animator, places it and
 * frees the loader. If DelayDeleteMe was called before the load finishes, LoadEnd deletes the item
 * instead of showing it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game.Bussiness
{
    /// <summary>
    /// Holds a face's size, size multipliers and anchor corners; both rectmin and rectmax default
    /// to (0, 1).
    /// </summary>
    public class FaceItemSetting
    {
        public float width;
        public float height;
        public Vector2 rectmin = new Vector2(0, 1f);
        public Vector2 rectmax = new Vector2(0, 1f);
        public float widthMul = 1;
        public float heightMul = 1;
    }

    public class BattleFaceItem : BaseClass
    {
        private Transform parent;
        private GameObject gameObject;
        private RectTransform transform;
        private RectTransform rect;
        private int faceId;
        private string path;
        private float width;
        private float height;
        private Animator animator;
        private int resultVal;
        private FaceItemSetting setting;
        /// <summary>
        /// When set, the next LoadEnd calls DeleteMe and returns without placing the face.
        /// </summary>
        private bool delayDeleteMe = false;
        private AssetBatchLoader assetLoader;
        private Vector2 pos;
        private bool isBottom;
        private float scale = 1f;

        public BattleFaceItem(Transform parent)
        {
            this.parent = parent;
            setting = new FaceItemSetting();
            setting.rectmin = new Vector2(0, 1f);
            setting.rectmax = new Vector2(0, 1f);
            path = "";
            width = 90;
            height = 90;
            resultVal = 1;
            faceId = 0;
            delayDeleteMe = false;
        }

        protected override void __delete()
        {
            animator = null;
            if (assetLoader != null)
            {
                assetLoader.DeleteMe();
                assetLoader = null;
            }

            if (gameObject != null)
            {
                UnityEngine.GameObject.Destroy(gameObject);
                gameObject = null;
            }

            base.__delete();
        }

        public void Destroy()
        {
            if (gameObject != null)
            {
                UnityEngine.GameObject.Destroy(gameObject);
                gameObject = null;
            }
        }

        public void DelayDeleteMe()
        {
            delayDeleteMe = true;
        }

        public void Load()
        {
            // A repeat Show drops the earlier face and loader first, so only one face object
            // exists per item.
            Destroy();
            if (assetLoader != null)
            {
                assetLoader.DeleteMe();
                assetLoader = null;
            }
            assetLoader = new AssetBatchLoader();
            assetLoader.AddListener(LoadEnd);
            assetLoader.LoadAll(new List<AssetBatchElement>{
                new AssetBatchElement(){path = path, type = AssetType.Prefab},
            });
        }

        public void LoadEnd()
        {
            if (delayDeleteMe)
            {
                DeleteMe();
                return;
            }

            // A null loader means no load is pending, so there is nothing to take.
            if (assetLoader == null)
                return;
            gameObject = assetLoader.Pop(path) as GameObject;
            gameObject.name = string.Format("face_{0}", faceId);
            transform = gameObject.transform as RectTransform;
            animator = gameObject.GetComponent<Animator>();
            animator.enabled = true;
            transform.SetParent(parent, false);
            transform.SetLocalScaleSingle(scale);
            transform.localPosition = Vector3.zero;

            // Bottom mode anchors and pivots at the parent's bottom centre, so pos is measured
            // from there rather than from the prefab's own anchors.
            if (isBottom)
            {
                transform.anchorMin = new Vector2(0.5f, 0);
                transform.anchorMax = new Vector2(0.5f, 0);
                transform.pivot = new Vector2(0.5f, 0);
            }
            transform.SetAnchoredPosition(pos.x, pos.y);

            assetLoader.DeleteMe();
            assetLoader = null;
            gameObject.SetSmartActive(true);
        }

        public void Show(int faceId, Vector2? pos, float? scale, bool isBottom)
        {
            this.faceId = faceId;
            this.pos = pos ?? Vector2.zero;
            if (scale != null)
            {
                this.scale = scale.Value;
            }
            this.isBottom = isBottom;
            // For example, id 1500 loads "FaceOld/face_1500", while id 200 is clamped to 113 and
            // loads "face_113"; the object is still named "face_200" because this.faceId was
            // stored before the clamp.
            if (faceId > 1000 && faceId < 3000) {
                path = string.Format("Prefabs/Face/FaceOld/face_{0}.prefab", faceId);
            } else {
                faceId = Math.Min(faceId, 113); //超过113的表情名字不是face_id
                path = string.Format("Prefabs/Face/face_{0}.prefab", faceId);
            }
            Load();
        }

        public int GetFrame(int val)
        {
            // Values 1 to 11 are looked up in MsgEnum.Roll; any other value returns frame 1.
            int frame = 1;
            if (val > 0 && val <= 11)
            {
                frame = MsgEnum.Roll[val];
            }
            return frame;
        }
    }
}
