/*
 * Static Spine helpers that put a region from an atlas asset into a named skeleton slot, or clear
 * that slot, for both SkeletonAnimation and the UI SkeletonGraphic. A binding narrows step by
 * step: the slot name becomes a Slot, bindingName becomes a RegionAttachment built from the atlas
 * region, and then the attachment is assigned. Each step returns quietly when its lookup yields
 * null. The UI path also turns on multiple canvas renderers once an attachment is set.
 */
using LuaInterface;
using Spine;
using Spine.Unity;
using Spine.Unity.AttachmentTools;
using UnityEngine;
using UnityEngine.UI;

[CustomLuaClass]
public class SpineBindingManager {

    public static Slot GetSlot(SkeletonAnimation spAnim, string slotName) {
        // Unity's bool conversion is false for null or destroyed components, so both overloads
        // return null in that case, as well as when FindSlot finds no slot.
        if (spAnim) {
            return spAnim.Skeleton.FindSlot(slotName);
        }
        return null;
    }

    public static Slot GetSlot(SkeletonGraphic spAnim, string slotName) {
        if (spAnim) {
            return spAnim.Skeleton.FindSlot(slotName);
        }
        return null;
    }

    #region Animation

    public static RegionAttachment GetAttachment(SpineAtlasAsset spAtlasAsset, string bindingName, float scale = 1) {
        var atlas = spAtlasAsset.GetAtlas();
        if (atlas != null) {
            var region = atlas.FindRegion(bindingName);
            if (region != null) {
                // The scale is multiplied by 0.01 before the attachment is built, so the default 1
                // gives 0.01 and a scale of 2 gives 0.02.
                return region.ToRegionAttachment(region.name, scale * 0.01f);
            }
        }
        return null;
    }

    public static void SetBindingObject(SkeletonAnimation spAnim, SpineAtlasAsset spAtlasAsset, string bindingName, string slotName, float scale = 1) {
        var slot = spAnim.Skeleton.FindSlot(slotName);
        if (slot != null) {
            SetBindingObject(spAtlasAsset, bindingName, slot, scale);
        }
    }

    public static void SetBindingObject(SpineAtlasAsset spAtlasAsset, string bindingName, Slot slot, float scale = 1) {
        var attachment = GetAttachment(spAtlasAsset, bindingName, scale);
        if (attachment != null) {
            SetBindingObject(attachment, slot);
        }
    }

    public static void SetBindingObject(RegionAttachment attachment, Slot slot) {
        if (attachment != null && slot != null) {
            slot.Attachment = attachment;
        }
    }
    
    #endregion    

    #region UGUI Animation

    public static void SetBindingObjectUI(SkeletonGraphic spAnim, SpineAtlasAsset spAtlasAsset, string bindingName, string slotName) {

        var slot = spAnim.Skeleton.FindSlot(slotName);
        if (slot != null) {
            SetBindingObjectUI(spAnim, spAtlasAsset, bindingName, slot);
        }
    }

    public static void SetBindingObjectUI(SkeletonGraphic spAnim, SpineAtlasAsset spAtlasAsset, string bindingName, Slot slot) {
        // No scale is passed here, so this path uses the default 1, which becomes 0.01 inside
        // GetAttachment.
        var attachment = GetAttachment(spAtlasAsset, bindingName);
        if (attachment != null) {
            SetBindingObjectUI(spAnim, attachment, slot);
        }
    }

    public static void SetBindingObjectUI(SkeletonGraphic spAnim, RegionAttachment attachment, Slot slot) {
        if (attachment != null && slot != null) {
            slot.Attachment = attachment;
            // This is set only after an attachment was actually assigned. The attachment comes
            // from a separately supplied atlas asset whose texture may differ from the skeleton's
            // own.
            spAnim.allowMultipleCanvasRenderers = true;
        }
    }
    #endregion

    #region Clear  
    public static void ClearBindingObject(SkeletonAnimation spAnim, string slotName) {
        if (spAnim) {
            var slot = spAnim.Skeleton.FindSlot(slotName);
            if (slot != null) {
                // A null attachment leaves the slot empty until a binding is set again.
                slot.Attachment = null;
            }
        }
    }

    public static void ClearBindingObjectUI(SkeletonGraphic spAnim, string slotName) {
        if (spAnim) {
            var slot = spAnim.Skeleton.FindSlot(slotName);
            if (slot != null) {
                slot.Attachment = null;
            }
        }
    }
    #endregion
}
