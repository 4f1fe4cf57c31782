// Stand-in for spine-unity's AttachmentTools region helpers: turning an atlas region into a region
// attachment sized in skeleton units.
namespace Spine.Unity.AttachmentTools
{
    public static class AttachmentRegionExtensions
    {
        public static RegionAttachment ToRegionAttachment(this AtlasRegion region, string attachmentName, float scale = 0.01f, float rotation = 0f)
        {
            RegionAttachment attachment = new RegionAttachment(attachmentName);
            attachment.Region = region;
            attachment.Path = region.name;
            attachment.ScaleX = 1f;
            attachment.ScaleY = 1f;
            attachment.Rotation = rotation;
            attachment.Width = region.originalWidth * scale;
            attachment.Height = region.originalHeight * scale;
            attachment.UpdateRegion();
            return attachment;
        }
    }
}
