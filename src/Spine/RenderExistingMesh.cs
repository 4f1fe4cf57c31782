using System;
using LuaInterface;
using UnityEngine;

namespace Spine {
	[CustomLuaClass]
	[ExecuteAlways]
	[RequireComponent(typeof(MeshRenderer))]
	[RequireComponent(typeof(MeshFilter))]
    public class RenderExistingMesh : MonoBehaviour {

		public MeshRenderer referenceRenderer;

		[Serializable]
		public struct MaterialReplacement {
			public Material originalMaterial;
			public Material replacementMaterial;
		}

		public MaterialReplacement[] replacementMaterials = new MaterialReplacement[0];

		// value to indicate whether the clone needs to update in LateUpdate
		// depending on an existing Spine update callback, or it needs to update manually
		bool updateViaSkeletonCallback = false;

		MeshFilter referenceMeshFilter;
		MeshRenderer ownRenderer;
		MeshFilter ownMeshFilter;

		/// <summary>
		/// Unregister so the animation stops calling into this destroyed component.
		/// </summary>
		public void OnDestroy() {
            updateViaSkeletonCallback = false;
            if (referenceRenderer != null)
            {
                Unity.SkeletonAnimation referenceAnimation = referenceRenderer.GetComponent<Unity.SkeletonAnimation>();
                if (referenceAnimation != null)
                    referenceAnimation.OnMeshAndMaterialsUpdated -= UpdateOnCallback;
            }
            ownRenderer = null;
            referenceRenderer = null;
        }
        
        public void ResetClone()
        {
            updateViaSkeletonCallback = false;
            // Unregister while referenceRenderer is still set, because the SkeletonAnimation is
            // found through it.
            if (referenceRenderer != null)
            {
            	Unity.SkeletonAnimation referenceAnimation = referenceRenderer.GetComponent<Unity.SkeletonAnimation>();
            	if (referenceAnimation != null)
            		referenceAnimation.OnMeshAndMaterialsUpdated -= UpdateOnCallback;
            }
            ownMeshFilter = null;
            ownRenderer = null;
            referenceRenderer = null;
            referenceMeshFilter = null;
        }

        public void CloneSpine(MeshRenderer cloneSpine, Material mat)
        {
	        // Unfortunately, Clone() or UnityEngine.Object.Instantiate(MeshRenderer) does not work.
	        // It appears that the clone process does not copy SkeletonAnimation's mesh properly
	        // and therefore its callback registration doesn't work either.
	        // So the following code makes sure to unregister any potential cloned callback registration.
	        Unity.SkeletonAnimation skeletonAnimation = cloneSpine.GetComponent<Unity.SkeletonAnimation>();
	        if (skeletonAnimation) {
		        // Removing before adding keeps exactly one registration even if CloneSpine runs
		        // twice on the same source; removing an absent handler does nothing.
		        skeletonAnimation.OnMeshAndMaterialsUpdated -= UpdateOnCallback;
		        skeletonAnimation.OnMeshAndMaterialsUpdated += UpdateOnCallback;
		        updateViaSkeletonCallback = true;
	        }
	        referenceMeshFilter = cloneSpine.GetComponent<MeshFilter>();

            ownRenderer = GetComponent<MeshRenderer>();
	        ownMeshFilter = GetComponent<MeshFilter>();
	        ownRenderer.sharedMaterial = mat;
	        referenceRenderer = cloneSpine;
        }

        private void LateUpdate () {
	        // With a callback registered, copying here too would run twice per frame.
	        if (updateViaSkeletonCallback)
		        return;
	        UpdateMaterials();
        }

        private void UpdateOnCallback(Unity.SkeletonRenderer r) {
	        UpdateMaterials();
        }

        private void UpdateMaterials () {
			// Before CloneSpine or after ResetClone, the references are null and nothing is
			// copied.
			if (ownMeshFilter != null && ownRenderer != null &&
				referenceMeshFilter != null && referenceRenderer != null)
			{
				// Both filters now share one mesh instance.
				ownMeshFilter.sharedMesh = referenceMeshFilter.sharedMesh;
				// The source's materials are copied every update, so mat from CloneSpine shows only until
				// the first update; a listed replacement takes its original's place.
				Material[] sourceMaterials = referenceRenderer.sharedMaterials;
				Material[] materials = new Material[sourceMaterials.Length];
				for (int i = 0; i < sourceMaterials.Length; ++i) {
					Material source = sourceMaterials[i];
					Material result = source;
					foreach (MaterialReplacement replacement in replacementMaterials) {
						if (replacement.originalMaterial == source) {
							result = replacement.replacementMaterial;
							break;
						}
					}
					materials[i] = result;
				}
				ownRenderer.sharedMaterials = materials;
			}
        }
	}
}
