/*
 * Carries the render assets for one entity: main and rim texture names, sprite-sheet or Spine
 * animation data, per-skin textures, materials, effect ids, and the mesh, material and named frame
 * ranges for GPU animation. The class is marked for the Lua binding so Lua code can read and fill
 * it.
 */
using UnityEngine;
using LuaInterface;
using System.Collections.Generic;

namespace Game.Bussiness
{
    [CustomLuaClass]
    public class EntityInfo
    {
        public string mainTex = "";
        public string rimTex = "";

        public string exInfo1 = "";
        public string exInfo2;
        public int exInfo3;

        /// <summary>
        /// Holds animation data; the sprite flag tells whether the entity uses frame-sequence
        /// images.
        /// </summary>
        public Object vecAnim; //异性人物动画
        public bool sprite; //判断是否是序列帧图片（小怪）
        public Texture spineTexture;
        public TextAsset atlasData, skeletonData;
        public string[] vecAnimNames;
        public int[] vecAnimFrames;
        public Mesh vecSpineMesh;

        /// <summary>
        /// Textures keyed by an integer skin id.
        /// </summary>
        public Dictionary<int, Texture> skins;
        public Texture maskTexture;
        public Material battleMat, UIMaterial;
        public List<int> effectsId;
        public string bone;

        /// <summary>
        /// Starts as an empty dictionary, so callers can add ranges without creating it. Each
        /// animation name maps to its start and end frame.
        /// </summary>
        public Dictionary<string, FrameStartEnd> gpuFrames = new Dictionary<string, FrameStartEnd>();
        public GameObject gpuBaseObject;
        public Mesh gpuMesh;

        public Material gpuMat;
    }

    /// <summary>
    /// A start and end frame pair used as a value in EntityInfo.gpuFrames.
    /// </summary>
    public class FrameStartEnd
    {
        public int start;
        public int end;
    }
}
