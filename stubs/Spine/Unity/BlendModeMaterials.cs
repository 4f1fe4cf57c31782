// Stand-in for spine-unity's BlendModeMaterials: per blend mode, the materials that replace an atlas
// page's material for slots drawn additive, multiply or screen.
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
    public class BlendModeMaterials
    {
        public class ReplacementMaterial
        {
            public string pageName;
            public Material material;
        }

        public bool applyAdditiveMaterial;
        public List<ReplacementMaterial> additiveMaterials = new List<ReplacementMaterial>();
        public List<ReplacementMaterial> multiplyMaterials = new List<ReplacementMaterial>();
        public List<ReplacementMaterial> screenMaterials = new List<ReplacementMaterial>();
        bool requiresBlendModeMaterials;

        public bool RequiresBlendModeMaterials { get { return requiresBlendModeMaterials; } set { requiresBlendModeMaterials = value; } }

        public BlendMode BlendModeForMaterial(Material material)
        {
            foreach (ReplacementMaterial r in additiveMaterials) if (r != null && r.material == material) return BlendMode.Additive;
            foreach (ReplacementMaterial r in multiplyMaterials) if (r != null && r.material == material) return BlendMode.Multiply;
            foreach (ReplacementMaterial r in screenMaterials) if (r != null && r.material == material) return BlendMode.Screen;
            return BlendMode.Normal;
        }

        /// <summary>Gives each attachment of a non-normal slot a region on a page copy that uses the replacement material.</summary>
        public void ApplyMaterials(SkeletonData skeletonData)
        {
            if (skeletonData == null) return;
            foreach (Skin skin in skeletonData.Skins)
            {
                List<KeyValuePair<KeyValuePair<int, string>, Attachment>> entries = new List<KeyValuePair<KeyValuePair<int, string>, Attachment>>(skin.Entries);
                foreach (KeyValuePair<KeyValuePair<int, string>, Attachment> entry in entries)
                {
                    SlotData slot = skeletonData.Slots.Items[entry.Key.Key];
                    List<ReplacementMaterial> list = ListFor(slot.BlendMode);
                    if (list == null) continue;
                    RegionAttachment region = entry.Value as RegionAttachment;
                    MeshAttachment mesh = entry.Value as MeshAttachment;
                    AtlasRegion atlasRegion = region != null ? region.Region : mesh != null ? mesh.Region : null;
                    if (atlasRegion == null) continue;
                    Material replacement = Find(list, atlasRegion.page.name);
                    if (replacement == null) continue;
                    AtlasRegion copy = CopyWithMaterial(atlasRegion, replacement);
                    Attachment replaced = entry.Value.Copy();
                    if (region != null) ((RegionAttachment)replaced).Region = copy;
                    else ((MeshAttachment)replaced).Region = copy;
                    skin.SetAttachment(entry.Key.Key, entry.Key.Value, replaced);
                }
            }
        }

        List<ReplacementMaterial> ListFor(BlendMode mode)
        {
            switch (mode)
            {
                case BlendMode.Additive: return applyAdditiveMaterial ? additiveMaterials : null;
                case BlendMode.Multiply: return multiplyMaterials;
                case BlendMode.Screen: return screenMaterials;
                default: return null;
            }
        }

        static Material Find(List<ReplacementMaterial> list, string pageName)
        {
            foreach (ReplacementMaterial r in list) if (r != null && r.pageName == pageName) return r.material;
            return null;
        }

        static AtlasRegion CopyWithMaterial(AtlasRegion source, Material material)
        {
            AtlasPage page = new AtlasPage { name = source.page.name, width = source.page.width, height = source.page.height, rendererObject = material };
            return new AtlasRegion
            {
                page = page, name = source.name, x = source.x, y = source.y, width = source.width, height = source.height,
                u = source.u, v = source.v, u2 = source.u2, v2 = source.v2, offsetX = source.offsetX, offsetY = source.offsetY,
                originalWidth = source.originalWidth, originalHeight = source.originalHeight, index = source.index, rotate = source.rotate
            };
        }
    }
}
