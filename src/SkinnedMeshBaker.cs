/*
 * Declares a MonoBehaviour that holds Inspector-set references to a bone root, several source
 * skinned mesh renderers, one target renderer and two materials, plus private Transform-keyed
 * lookups, a transform list and bone-weight buffers.
 */
using System.Collections.Generic;

using UnityEngine;

public class SkinnedMeshBaker : MonoBehaviour {
    public Transform m_BoneRoot;
    public SkinnedMeshRenderer[] m_SkinnedMeshRenderer;
    public SkinnedMeshRenderer m_NewSkinnedMeshRenderer;
    public Material m_BakedAlphaMaterial;
    public Material m_BakedColoredMaterial;

    //hide in editor
    [HideInInspector]
    public VerticesAnimationAsset[] vVerticesAnimationAssetArray;

    readonly Dictionary<Transform, bool> mBoneHashSet = new Dictionary<Transform, bool>();
    readonly Dictionary<Transform, int> mBoneIndexMapping = new Dictionary<Transform, int>();
    readonly List<Transform> mActiveBonesList = new List<Transform>();
    Transform mNewClothesRoot;

    /// <summary>
    /// Entries are bytes, so each count held here is in 0..255.
    /// </summary>
    byte[] mBoneWeightsCountArray;
    BoneWeight[] mBoneWeightsArray;
}
