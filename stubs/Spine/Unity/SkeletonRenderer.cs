// Stand-in for spine-unity's SkeletonRenderer: the component that makes a Skeleton from its
// SkeletonDataAsset (again whenever the asset is swapped) and, each LateUpdate, builds the mesh of
// the shown attachments into its MeshFilter and their materials into its MeshRenderer, then calls
// OnMeshAndMaterialsUpdated.
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour, ISkeletonComponent
    {
        public delegate void SkeletonRendererDelegate(SkeletonRenderer skeletonRenderer);
        public delegate void InstructionDelegate(SkeletonRendererInstruction instruction);

        public event SkeletonRendererDelegate OnRebuild;
        public event SkeletonRendererDelegate OnMeshAndMaterialsUpdated;
        public event InstructionDelegate GenerateMeshOverride;
        public event MeshGeneratorDelegate OnPostProcessVertices;

        public SkeletonDataAsset skeletonDataAsset;

        /// <summary>On a placeholder (missing art) the skeleton is an empty one.</summary>
        internal override void FillPlaceholder() { skeletonDataAsset = SkeletonDataAsset.CreateEmpty(); }

        public string initialSkinName;
        public bool initialFlipX, initialFlipY;
        public float zSpacing;
        public bool useClipping = true;
        public bool immutableTriangles;
        public bool pmaVertexColors = true;
        public bool tintBlack;
        public bool addNormals;
        public bool calculateTangents;
        /// <summary>
        /// updateWhenInvisible is read nowhere in this stub, so LateUpdate builds the mesh whether
        /// or not the renderer is visible. spine-unity's SkeletonRenderer switches to this update
        /// mode while its renderer is invisible.
        /// </summary>
        public UpdateMode updateWhenInvisible = UpdateMode.FullUpdate;
        public bool valid;
        public Skeleton skeleton;

        protected readonly MeshGenerator meshGenerator = new MeshGenerator();
        protected readonly SkeletonRendererInstruction currentInstructions = new SkeletonRendererInstruction();
        protected readonly Dictionary<Slot, Material> customSlotMaterials = new Dictionary<Slot, Material>();
        /// <summary>
        /// Nothing in this stub fills this list, so unless a subclass adds slots the mesh is never
        /// split at separator slots. spine-unity's SkeletonRenderer fills it from the separator
        /// slot names set on the component.
        /// </summary>
        protected readonly List<Slot> separatorSlots = new List<Slot>();
        SkeletonDataAsset initializedFrom;
        Mesh mesh;
        MeshFilter filter;
        MeshRenderer meshRenderer;

        public SkeletonDataAsset SkeletonDataAsset { get { return skeletonDataAsset; } }
        public Skeleton Skeleton { get { Initialize(false); return skeleton; } }
        public MeshGenerator MeshGenerator { get { return meshGenerator; } }
        public Dictionary<Slot, Material> CustomSlotMaterials { get { return customSlotMaterials; } }

        public void SetMeshSettings(MeshGenerator.Settings settings)
        {
            calculateTangents = settings.calculateTangents;
            immutableTriangles = settings.immutableTriangles;
            pmaVertexColors = settings.pmaVertexColors;
            tintBlack = settings.tintBlack;
            useClipping = settings.useClipping;
            zSpacing = settings.zSpacing;
            addNormals = settings.addNormals;
            meshGenerator.settings = settings;
        }

        public virtual void Awake()
        {
            Initialize(false);
        }

        public virtual void ClearState()
        {
            if (skeleton != null) skeleton.SetToSetupPose();
        }

        /// <summary>Builds the skeleton from the data asset; with overwrite false, only when the asset has changed.</summary>
        public virtual void Initialize(bool overwrite, bool quiet = false)
        {
            if (valid && !overwrite && initializedFrom == skeletonDataAsset) return;
            valid = false;
            skeleton = null;
            initializedFrom = skeletonDataAsset;
            if (skeletonDataAsset == null) return;
            SkeletonData data = skeletonDataAsset.GetSkeletonData(quiet);
            if (data == null) return;
            valid = true;
            skeleton = new Skeleton(data);
            SetUp(skeleton, initialFlipX, initialFlipY, initialSkinName);
            if (OnRebuild != null) OnRebuild(this);
        }

        /// <summary>Flips and skins a new skeleton as its component sets, in the setup pose (shared with SkeletonGraphic).</summary>
        internal static void SetUp(Skeleton skeleton, bool flipX, bool flipY, string skinName)
        {
            if (flipX) skeleton.ScaleX = -1f;
            if (flipY) skeleton.ScaleY = -1f;
            if (!string.IsNullOrEmpty(skinName) && skinName != "default") skeleton.SetSkin(skinName);
            skeleton.SetToSetupPose();
            skeleton.UpdateWorldTransform();
        }

        public virtual void LateUpdate()
        {
            if (!valid) return;
            meshGenerator.settings = new MeshGenerator.Settings
            {
                useClipping = useClipping, zSpacing = zSpacing, pmaVertexColors = pmaVertexColors, tintBlack = tintBlack,
                calculateTangents = calculateTangents, addNormals = addNormals, immutableTriangles = immutableTriangles
            };
            MeshGenerator.GenerateSkeletonRendererInstruction(currentInstructions, skeleton, customSlotMaterials, separatorSlots, GenerateMeshOverride != null, immutableTriangles);
            if (GenerateMeshOverride != null)
            {
                GenerateMeshOverride(currentInstructions);
                return;
            }
            meshGenerator.Begin();
            meshGenerator.BuildMesh(currentInstructions, true);
            if (OnPostProcessVertices != null) OnPostProcessVertices(meshGenerator.Buffers);

            if (filter == null) filter = GetComponent<MeshFilter>();
            if (filter != null)
            {
                if (mesh == null) mesh = new Mesh();
                meshGenerator.FillMesh(mesh);
                filter.sharedMesh = mesh;
            }
            if (meshRenderer == null) meshRenderer = GetComponent<MeshRenderer>();
            if (meshRenderer != null)
            {
                int n = currentInstructions.submeshInstructions.Count;
                Material[] mats = new Material[n];
                bool any = false;
                for (int i = 0; i < n; i++)
                {
                    mats[i] = currentInstructions.submeshInstructions.Items[i].material;
                    any |= mats[i] != null;
                }
                if (any) meshRenderer.sharedMaterials = mats;
            }
            if (OnMeshAndMaterialsUpdated != null) OnMeshAndMaterialsUpdated(this);
        }
    }
}
