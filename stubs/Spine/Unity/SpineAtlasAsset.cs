// Stand-in for spine-unity's SpineAtlasAsset: an .atlas text asset with its materials. GetAtlas
// reads the text once (or takes it from the cache CacheAtlas/CacheSingleAtlas filled) and gives each
// page the material whose texture is named like the page (else the material in the page's place).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Spine.Unity
{
    public class SpineAtlasAsset : AtlasAssetBase
    {
        /// <summary>Atlases read ahead of time, by the instance id of their text asset.</summary>
        public static Dictionary<int, Atlas> cacheAtlasData = new Dictionary<int, Atlas>();

        public TextAsset atlasFile;
        public Material[] materials;
        public TextureLoader customTextureLoader;
        protected Atlas atlas;

        public override bool IsLoaded { get { return atlas != null; } }
        public override IEnumerable<Material> Materials { get { return materials; } }
        public override int MaterialCount { get { return materials == null ? 0 : materials.Length; } }
        public override Material PrimaryMaterial { get { return materials == null || materials.Length == 0 ? null : materials[0]; } }

        public static SpineAtlasAsset CreateRuntimeInstance(TextAsset atlasText, Material[] materials, bool initialize, Func<SpineAtlasAsset, TextureLoader> newCustomTextureLoader = null)
        {
            SpineAtlasAsset asset = ScriptableObject.CreateInstance<SpineAtlasAsset>();
            asset.atlasFile = atlasText;
            asset.materials = materials;
            if (newCustomTextureLoader != null) asset.customTextureLoader = newCustomTextureLoader(asset);
            if (initialize) asset.GetAtlas();
            return asset;
        }

        public static SpineAtlasAsset CreateRuntimeInstance(TextAsset atlasText, Texture2D[] textures, Material materialPropertySource, bool initialize, Func<SpineAtlasAsset, TextureLoader> newCustomTextureLoader = null)
        {
            Material[] mats = new Material[textures == null ? 0 : textures.Length];
            for (int i = 0; i < mats.Length; i++)
            {
                mats[i] = materialPropertySource == null ? new Material((Shader)null) : new Material(materialPropertySource);
                mats[i].mainTexture = textures[i];
                if (textures[i] != null) mats[i].name = textures[i].name;
            }
            return CreateRuntimeInstance(atlasText, mats, initialize, newCustomTextureLoader);
        }

        public static SpineAtlasAsset CreateRuntimeInstance(TextAsset atlasText, Texture2D[] textures, Shader shader, bool initialize, Func<SpineAtlasAsset, TextureLoader> newCustomTextureLoader = null)
        {
            Material source = new Material(shader);
            return CreateRuntimeInstance(atlasText, textures, source, initialize, newCustomTextureLoader);
        }

        /// <summary>Reads each atlas text ahead of time, giving the i-th one the i-th material.</summary>
        public static void CacheAtlas(TextAsset[] atlasTexts, Material[] mats)
        {
            for (int i = 0; i < atlasTexts.Length; i++)
                CacheSingleAtlas(atlasTexts[i], mats != null && i < mats.Length ? mats[i] : null);
        }

        public static void CacheSingleAtlas(TextAsset atlasText, Material mat)
        {
            if (atlasText == null) return;
            cacheAtlasData[atlasText.GetInstanceID()] = Read(atlasText, new Material[] { mat }, null);
        }

        public override void Clear()
        {
            atlas = null;
        }

        public override Atlas GetAtlas(bool onlyMetaData = false)
        {
            if (atlas != null) return atlas;
            if (atlasFile == null)
            {
                Debug.LogError("Atlas file not set for atlas asset: " + name);
                return null;
            }
            Atlas cached;
            if (cacheAtlasData.TryGetValue(atlasFile.GetInstanceID(), out cached))
            {
                atlas = cached;
                return atlas;
            }
            atlas = Read(atlasFile, materials, customTextureLoader);
            return atlas;
        }

        static Atlas Read(TextAsset atlasText, Material[] mats, TextureLoader loader)
        {
            Atlas result = new Atlas(new StringReader(atlasText.text ?? ""), "", loader);
            for (int i = 0; i < result.Pages.Count; i++)
            {
                AtlasPage page = result.Pages[i];
                if (page.rendererObject != null) continue;
                page.rendererObject = MaterialForPage(page.name, mats, i);
            }
            return result;
        }

        static Material MaterialForPage(string pageName, Material[] mats, int index)
        {
            if (mats == null || mats.Length == 0) return null;
            string bare = Path.GetFileNameWithoutExtension(pageName);
            foreach (Material m in mats)
            {
                if (m == null) continue;
                Texture t = m.mainTexture;
                if (t != null && t.name == bare) return m;
            }
            // In this stub, a page whose name matches no material's texture still gets a material:
            // the one at its own index, or the last one when the index runs past the array.
            // spine-unity's loader instead logs an error and leaves that page without a material.
            return mats[Math.Min(index, mats.Length - 1)];
        }

        /// <summary>Builds a quad mesh of the named region, scale units a pixel, and hands out the region's material.</summary>
        public Mesh GenerateMesh(string name, Mesh mesh, out Material material, float scale = 0.01f)
        {
            material = null;
            Atlas a = GetAtlas();
            AtlasRegion region = a == null ? null : a.FindRegion(name);
            if (region == null) return mesh;
            if (mesh == null) mesh = new Mesh();
            float hw = region.width * scale * 0.5f, hh = region.height * scale * 0.5f;
            mesh.vertices = new Vector3[] { new Vector3(-hw, -hh, 0f), new Vector3(-hw, hh, 0f), new Vector3(hw, hh, 0f), new Vector3(hw, -hh, 0f) };
            mesh.uv = new Vector2[] { new Vector2(region.u, region.v2), new Vector2(region.u, region.v), new Vector2(region.u2, region.v), new Vector2(region.u2, region.v2) };
            mesh.triangles = new int[] { 0, 1, 2, 2, 3, 0 };
            mesh.RecalculateBounds();
            material = region.page.rendererObject as Material;
            return mesh;
        }
    }
}
