/*
 * Tracks lightmap textures loaded by path and how many renderers use each, and frees idle ones
 * after a delay. ApplyLightmaps points a record's renderers at the stored textures and raises each
 * entry's counter. ReleaseLightMap lowers those counters, and an entry that reaches zero is
 * stamped with the time. The manager's LateUpdate callback deletes at most one such entry per call
 * once it has been idle for 60 seconds, which also releases the asset reference taken at load.
 */
namespace Game.Bussiness
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Rendering;
    using Game.Logic;
    using Object = UnityEngine.Object;

    /// <summary>
    /// Holds one loaded lightmap texture. counter counts the renderers using it, and cTime records
    /// when the counter last dropped to zero or below.
    /// </summary>
    public class LightmapImageEntity : BaseClass
    {
        public Object tex;
        public long cTime;
        public int counter;
        public string path;

        /// <summary>
        /// Releases the asset reference LoadSync took; an entity whose path was never set skips
        /// that call.
        /// </summary>
        protected override void __delete()
        {
            if (!string.IsNullOrEmpty(path))
                AssetMgrProxy.Instance.DecreaseReferenceCount(path);
            tex = null;
            path = null;
            cTime = 0;
            base.__delete();
        }

        /// <summary>
        /// Takes one asset reference for path; __delete gives back one reference for whatever path
        /// is stored at that time.
        /// </summary>
        public void LoadSync(string path, Object tex)
        {
            this.path = path;
            this.tex = tex;
            AssetMgrProxy.Instance.IncreaseReferenceCount(path);
        }

        public void AddCounter()
        {
            counter++;
        }

        /// <summary>
        /// Going from 1 to 0 stamps cTime and starts the idle period that Update checks; further
        /// decrements below zero stamp it again.
        /// </summary>
        public void DelCounter()
        {
            counter--;
            if (counter <= 0)
            {
                cTime = Utils.GetTimeInSecond();
            }
        }
    }

    public class LightmapManager
    {
        /// <summary>
        /// Renderers whose shader name equals this get the shared scene sprite material instead of
        /// a texture swap.
        /// </summary>
        private const string SPRITE_SHADER_NAME = "Brirotro/SpritesDefault";

        public static LightmapManager Instance = new LightmapManager();

        public Dictionary<string, LightmapImageEntity> lightmapImages =
            new Dictionary<string, LightmapImageEntity>();

        /// <summary>
        /// While false, Update frees nothing, but counters and timestamps are still kept.
        /// </summary>
        private bool isDoRelease = true;
        /// <summary>
        /// Idle time in seconds, measured with Utils.GetTimeInSecond, before an unused entry is
        /// deleted.
        /// </summary>
        private const int DEFRELTIME = 60;

        /// <summary>
        /// Registers Update with CSUpdater for LateUpdate, so creating the singleton starts the
        /// release loop.
        /// </summary>
        private LightmapManager()
        {
            CSUpdater.Instance.AddUpdate(CSUpdateType.LateUpdate, Update);
        }

        /// <summary>
        /// Every nonempty keyImage must already be in lightmapImages. Otherwise the indexer throws
        /// KeyNotFoundException, and the renderers handled before that point stay updated and
        /// counted.
        /// </summary>
        public void ApplyLightmaps(LightMapRecord lightMapRecord)
        {
            var datas = lightMapRecord.alphaData;
            if (datas == null || datas.Length == 0) return;
            for (var i = 0; i < datas.Length; i++)
            {
                var alphaRendererData = datas[i];
                string key = alphaRendererData.keyImage;
                if (alphaRendererData.shaderName.Equals(SPRITE_SHADER_NAME))
                {
                    if (!string.IsNullOrEmpty(key))
                    {
                        alphaRendererData.renderer.sharedMaterial = CSModelShaderManager.Instance.sceneSpriteCommonMat;
                        lightmapImages[key].AddCounter();
                    }
                }
                else
                {
                    // Non-sprite renderers lose shadow casting, shadow receiving and probe
                    // lighting whether or not they have a key.
                    alphaRendererData.renderer.receiveShadows = false;
                    alphaRendererData.renderer.reflectionProbeUsage = ReflectionProbeUsage.Off;
                    alphaRendererData.renderer.shadowCastingMode = ShadowCastingMode.Off;
                    alphaRendererData.renderer.lightProbeUsage = LightProbeUsage.Off;

                    if (!string.IsNullOrEmpty(key))
                    {
                        // Only a texture whose exact type is Texture2D is assigned; any other type
                        // leaves the material unchanged, but the counter is raised either way. The
                        // assignment goes to sharedMaterial, so every renderer sharing that
                        // material sees the new texture.
                        if (lightmapImages[key].tex.GetType() == typeof(Texture2D))
                            alphaRendererData.renderer.sharedMaterial.mainTexture =
                                (Texture2D)lightmapImages[key].tex;
                        lightmapImages[key].AddCounter();
                    }
                }
            }
        }

        /// <summary>
        /// Lowers the counter once per entry, sprite entries included, which balances
        /// ApplyLightmaps; empty or unknown keys are skipped.
        /// </summary>
        public void ReleaseLightMap(LightMapRecord lightMapRecord)
        {
            var datas = lightMapRecord.alphaData;
            if (datas == null || datas.Length == 0) return;
            for (var i = 0; i < datas.Length; i++)
            {
                DelCounter(datas[i].keyImage);
            }
        }

        public void DelCounter(string key)
        {
            if (string.IsNullOrEmpty(key)) return;
            if (!lightmapImages.TryGetValue(key, out var lightmapImage)) return;
            lightmapImage.DelCounter();
        }

        public void OpenRelease(bool isOpen)
        {
            isDoRelease = isOpen;
        }

        /// <summary>
        /// Any exception is caught and logged with its message and stack, so one failing call does
        /// not stop later ones.
        /// </summary>
        public void Update(float time)
        {
            try
            {
                if (!isDoRelease) return;
                foreach (var kv in lightmapImages)
                {
                    var key = kv.Key;
                    var value = kv.Value;
                    if (value == null) continue;
                    if (value.counter > 0) continue;
                    // An entry is freed only when no renderer uses it and at least DEFRELTIME
                    // seconds have passed since its counter last reached zero.
                    if (Utils.GetTimeInSecond() - value.cTime < DEFRELTIME) continue;
                    {
                        value.DeleteMe();
                        if (DebugUtils.IS_DEBUG)
                        {
                            PrintUtils.Log(key + " has deleted!!!");
                        }

                        // Removing from lightmapImages inside the foreach would break the
                        // enumeration, so the loop returns right after one deletion and other idle
                        // entries wait for later calls.
                        lightmapImages.Remove(key);
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                PrintUtils.LogError("LightmapManager Update报错[" + e.Message + "]");
                Debug.LogException(e);
            }
        }
    }
}
