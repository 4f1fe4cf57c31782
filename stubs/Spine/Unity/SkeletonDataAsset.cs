// Stand-in for spine-unity's SkeletonDataAsset (and SkeletonDataModifierAsset): a skeleton file
// with its atlases and mix settings. GetSkeletonData reads the JSON skeleton once (a file that is
// not JSON, such as a binary .skel, gives an empty skeleton), applies the blend-mode materials and
// modifiers, and fills the animation state data with the default and listed mixes.
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
    public abstract class SkeletonDataModifierAsset : ScriptableObject
    {
        public abstract void Apply(SkeletonData skeletonData);
    }

    public class SkeletonDataAsset : ScriptableObject
    {
        /// <summary>Skeleton data already read, by the instance id of the skeleton file.</summary>
        public static Dictionary<int, SkeletonData> cacheSkeletonData = new Dictionary<int, SkeletonData>();

        public AtlasAssetBase[] atlasAssets = new AtlasAssetBase[0];
        public float scale = 0.01f;
        public TextAsset skeletonJSON;
        public bool isUpgradingBlendModeMaterials;
        public BlendModeMaterials blendModeMaterials = new BlendModeMaterials();
        public List<SkeletonDataModifierAsset> skeletonDataModifiers = new List<SkeletonDataModifierAsset>();
        public string[] fromAnimation = new string[0];
        public string[] toAnimation = new string[0];
        public float[] duration = new float[0];
        public float defaultMix;
        public RuntimeAnimatorController controller;

        SkeletonData skeletonData;
        AnimationStateData stateData;
        string singleAction;

        public bool IsLoaded { get { return skeletonData != null; } }

        public static SkeletonDataAsset CreateRuntimeInstance(TextAsset skeletonDataFile, AtlasAssetBase[] atlasAssets, bool initialize, float scale = 0.01f)
        {
            SkeletonDataAsset asset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
            asset.Clear();
            asset.skeletonJSON = skeletonDataFile;
            asset.atlasAssets = atlasAssets;
            asset.scale = scale;
            if (initialize) asset.GetSkeletonData(true);
            return asset;
        }

        /// <summary>An asset of an empty skeleton: what a placeholder (missing art) shows.</summary>
        internal static SkeletonDataAsset CreateEmpty() { return CreateRuntimeInstance(new TextAsset(), new AtlasAssetBase[0], false); }

        /// <summary>As CreateRuntimeInstance, but the skeleton keeps only the animation named actionName.</summary>
        public static SkeletonDataAsset CreateSingleActionRuntimeInstance(TextAsset skeletonDataFile, AtlasAssetBase[] atlasAssets, bool initialize, string actionName, float scale = 0.01f)
        {
            SkeletonDataAsset asset = CreateRuntimeInstance(skeletonDataFile, atlasAssets, false, scale);
            asset.singleAction = actionName;
            if (initialize) asset.GetSkeletonData(true);
            return asset;
        }

        public void Clear()
        {
            skeletonData = null;
            stateData = null;
        }

        public void SetAtlasAsset(AtlasAssetBase atlasAsset)
        {
            atlasAssets = new AtlasAssetBase[] { atlasAsset };
            Clear();
        }

        public AnimationStateData GetAnimationStateData()
        {
            if (stateData != null) return stateData;
            GetSkeletonData(false);
            return stateData;
        }

        public SkeletonData GetSkeletonData(bool quiet)
        {
            return Load(quiet, singleAction);
        }

        public SkeletonData GetSkeletonDataSingle(bool quiet, string actionName)
        {
            singleAction = actionName;
            return Load(quiet, actionName);
        }

        SkeletonData Load(bool quiet, string onlyAnimation)
        {
            if (skeletonData != null) return skeletonData;
            if (skeletonJSON == null)
            {
                if (!quiet) Debug.LogError("Skeleton JSON file not set for SkeletonData asset: " + name);
                return null;
            }
            SkeletonData cached;
            int key = skeletonJSON.GetInstanceID();
            if (onlyAnimation == null && cacheSkeletonData.TryGetValue(key, out cached))
            {
                skeletonData = cached;
            }
            else
            {
                List<Atlas> atlases = new List<Atlas>();
                if (atlasAssets != null)
                {
                    foreach (AtlasAssetBase a in atlasAssets)
                    {
                        Atlas atlas = a == null ? null : a.GetAtlas();
                        if (atlas != null) atlases.Add(atlas);
                    }
                }
                string text = skeletonJSON.text ?? "";
                string trimmed = text.TrimStart();
                // Only JSON is read here. Spine-unity also reads binary .skel data with
                // SkeletonBinary, while this stub gives such a file an empty skeleton.
                if (trimmed.StartsWith("{"))
                {
                    SkeletonJson json = new SkeletonJson(atlases.ToArray()) { Scale = scale };
                    skeletonData = json.ReadSkeletonData(text, skeletonJSON.name, onlyAnimation);
                }
                else
                {
                    if (!quiet && text.Length > 0) Debug.LogWarning("Skeleton file is not JSON; an empty skeleton stands in: " + skeletonJSON.name);
                    skeletonData = new SkeletonData { Name = skeletonJSON.name };
                }
            }
            if (blendModeMaterials.RequiresBlendModeMaterials && !isUpgradingBlendModeMaterials) blendModeMaterials.ApplyMaterials(skeletonData);
            if (skeletonDataModifiers != null)
            {
                foreach (SkeletonDataModifierAsset m in skeletonDataModifiers) if (m != null) m.Apply(skeletonData);
            }
            FillStateData(quiet);
            return skeletonData;
        }

        public void FillStateData(bool quiet = false)
        {
            if (skeletonData == null) return;
            stateData = new AnimationStateData(skeletonData);
            stateData.DefaultMix = defaultMix;
            int n = fromAnimation == null ? 0 : fromAnimation.Length;
            for (int i = 0; i < n; i++)
            {
                if (toAnimation == null || i >= toAnimation.Length || duration == null || i >= duration.Length) break;
                Animation from = skeletonData.FindAnimation(fromAnimation[i]);
                Animation to = skeletonData.FindAnimation(toAnimation[i]);
                // This stub skips a missing animation with a warning. Spine-unity sets each mix by
                // name, and SetMix by name throws on an unknown animation.
                if (from == null || to == null)
                {
                    if (!quiet) Debug.LogWarning("Mix skipped, animation not found: " + fromAnimation[i] + " -> " + toAnimation[i]);
                    continue;
                }
                stateData.SetMix(from, to, duration[i]);
            }
        }
    }
}
