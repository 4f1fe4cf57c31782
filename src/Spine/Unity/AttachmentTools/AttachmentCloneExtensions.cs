#if UNITY_2019_3_OR_NEWER
namespace Spine.Unity.AttachmentTools {
	public static class AttachmentCloneExtensions {
		public static Spine.Attachment GetRemappedClone (this Spine.Attachment o, UnityEngine.Sprite sprite, UnityEngine.Material sourceMaterial,
			bool premultiplyAlpha = true, bool cloneMeshAsLinked = true, bool useOriginalRegionSize = false, bool pivotShiftsMeshUVCoords = true,
			bool useOriginalRegionScale = false, UnityEngine.TextureFormat pmaCloneTextureFormat = UnityEngine.TextureFormat.RGBA32, bool pmaCloneMipmaps = false) {
			AtlasRegion newRegion = premultiplyAlpha ?
				sprite.ToAtlasRegionPMAClone(sourceMaterial, pmaCloneTextureFormat, pmaCloneMipmaps) :
				sprite.ToAtlasRegion(new UnityEngine.Material(sourceMaterial) { mainTexture = sprite.texture });

			// set correct attachment pivot point
			if (!pivotShiftsMeshUVCoords && o is MeshAttachment)
            {
				newRegion.offsetX = 0;
				newRegion.offsetY = 0;
            }

			// Apply additional transform scale.
			float scale = 1f / sprite.pixelsPerUnit;
			if (useOriginalRegionScale)
			{
				if (o is RegionAttachment)
				{
					var region = (RegionAttachment)o;
					scale = region.Width / region.Region.OriginalWidth;
				}
			}

			return o.GetRemappedClone(newRegion, cloneMeshAsLinked, useOriginalRegionSize, scale);
		}

		public static Spine.Attachment GetRemappedClone (this Spine.Attachment o, AtlasRegion atlasRegion, bool cloneMeshAsLinked = true, bool useOriginalRegionSize = false, float scale = 0.01f) {
			if (o is RegionAttachment) {
				var attachment = (RegionAttachment)((RegionAttachment)o).Copy();
				attachment.Region = atlasRegion;
				if (!useOriginalRegionSize) {
					attachment.Width = atlasRegion.width * scale;
					attachment.Height = atlasRegion.height * scale;
				}
				attachment.UpdateRegion();
				return attachment;
			}

			if (o is MeshAttachment) {
				var mesh = (MeshAttachment)o;
				var attachment = cloneMeshAsLinked ? mesh.NewLinkedMesh() : (MeshAttachment)mesh.Copy();
				attachment.Region = atlasRegion;
				attachment.UpdateRegion();
				return attachment;
			}

			// BoundingBoxAttachment, ClippingAttachment, PathAttachment, PointAttachment, or any future attachments.
			return o.Copy();
		}
	}
}
#endif
