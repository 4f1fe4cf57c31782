// Stand-in for spine-unity's SkeletonGraphic: the UI (canvas) form of a skeleton component. It
// makes a Skeleton and animation state from its SkeletonDataAsset (again whenever the asset is
// swapped); each Update advances the state by the frame time times timeScale (unscaled time when
// asked), poses the skeleton and builds its mesh; MatchRectTransformWithBounds sizes the rect to the
// skeleton's bounds.
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonGraphic : MaskableGraphic, ISkeletonAnimation, IAnimationStateComponent
    {
        public delegate void SkeletonRendererDelegate(SkeletonGraphic skeletonGraphic);
        public delegate void InstructionDelegate(SkeletonRendererInstruction instruction);
        public delegate void MeshAssignmentDelegateSingle(Mesh mesh, Material graphicMaterial, Texture texture);
        public delegate void MeshAssignmentDelegateMultiple(int meshCount, Mesh[] meshes, Material[] graphicMaterials, Texture[] textures);

        public event SkeletonRendererDelegate OnRebuild;
        public event SkeletonRendererDelegate OnMeshAndMaterialsUpdated;
        public event InstructionDelegate OnInstructionsPrepared;
        public event MeshGeneratorDelegate OnPostProcessVertices;
        public event MeshAssignmentDelegateSingle AssignMeshOverrideSingleRenderer;
        public event MeshAssignmentDelegateMultiple AssignMeshOverrideMultipleRenderers;
        public event UpdateBonesDelegate UpdateLocal;
        public event UpdateBonesDelegate UpdateWorld;
        public event UpdateBonesDelegate UpdateComplete;

        public SkeletonDataAsset skeletonDataAsset;

        /// <summary>On a placeholder (missing art) the skeleton is an empty one.</summary>
        internal override void FillPlaceholder() { skeletonDataAsset = SkeletonDataAsset.CreateEmpty(); }

        public string initialSkinName;
        public bool initialFlipX, initialFlipY;
        public string startingAnimation;
        public bool startingLoop;
        public float timeScale = 1f;
        public bool freeze;
        public bool unscaledTime;
        public bool allowMultipleCanvasRenderers;
        public Material additiveMaterial;
        public Material multiplyMaterial;
        public Material screenMaterial;
        protected UpdateMode updateMode = UpdateMode.FullUpdate;

        protected Skeleton skeleton;
        protected SpineAnimationState state;
        readonly MeshGenerator meshGenerator = new MeshGenerator();
        readonly SkeletonRendererInstruction currentInstructions = new SkeletonRendererInstruction();
        SkeletonDataAsset initializedFrom;
        Mesh mesh;

        public SkeletonDataAsset SkeletonDataAsset { get { return skeletonDataAsset; } }
        public Skeleton Skeleton { get { Initialize(false); return skeleton; } set { skeleton = value; } }
        public SkeletonData SkeletonData { get { Initialize(false); return skeleton == null ? null : skeleton.Data; } }
        public bool IsValid { get { return skeleton != null; } }
        public SpineAnimationState AnimationState { get { Initialize(false); return state; } }
        public MeshGenerator MeshGenerator { get { return meshGenerator; } }
        public Mesh GetLastMesh() { return mesh; }
        public UpdateMode UpdateMode { get { return updateMode; } set { updateMode = value; } }
        public bool UnscaledTime { get { return unscaledTime; } set { unscaledTime = value; } }

        public override Texture mainTexture
        {
            get
            {
                Material m = material;
                return m == null ? null : m.mainTexture;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            Initialize(false);
        }

        public void Clear()
        {
            skeleton = null;
            state = null;
            initializedFrom = null;
        }

        /// <summary>Builds the skeleton and state from the data asset; with overwrite false, only when the asset has changed.</summary>
        public void Initialize(bool overwrite)
        {
            if (skeleton != null && !overwrite && initializedFrom == skeletonDataAsset) return;
            Clear();
            initializedFrom = skeletonDataAsset;
            if (skeletonDataAsset == null) return;
            SkeletonData data = skeletonDataAsset.GetSkeletonData(false);
            if (data == null) return;
            skeleton = new Skeleton(data);
            SkeletonRenderer.SetUp(skeleton, initialFlipX, initialFlipY, initialSkinName);
            state = new SpineAnimationState(skeletonDataAsset.GetAnimationStateData());
            if (SkeletonAnimation.PlayStarting(state, startingAnimation, startingLoop)) Update(0f);
            if (OnRebuild != null) OnRebuild(this);
        }

        public virtual void Update()
        {
            if (freeze) return;
            Update(unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
        }

        public virtual void Update(float deltaTime)
        {
            if (skeleton == null || updateMode == UpdateMode.Nothing) return;
            SkeletonAnimation.Step(this, skeleton, state, updateMode, deltaTime * timeScale, UpdateLocal, UpdateWorld, UpdateComplete);
        }

        public virtual void LateUpdate()
        {
            if (skeleton == null || freeze || updateMode != UpdateMode.FullUpdate) return;
            UpdateMesh();
        }

        /// <summary>Canvas units per skeleton unit: 1 divided by the data's scale (100 when it has none).</summary>
        float CanvasScale { get { return skeletonDataAsset == null || skeletonDataAsset.scale == 0f ? 100f : 1f / skeletonDataAsset.scale; } }

        /// <summary>Builds the mesh of the attachments shown, in canvas units (CanvasScale a skeleton unit).</summary>
        public void UpdateMesh()
        {
            if (skeleton == null) return;
            // Whatever allowMultipleCanvasRenderers says, the skeleton always goes into one
            // submesh with the component's material. So additiveMaterial, multiplyMaterial and
            // screenMaterial play no part here, and AssignMeshOverrideMultipleRenderers is not
            // raised by this class. spine-unity's SkeletonGraphic can split the skeleton over
            // several canvas renderers by blend mode when that flag is set.
            MeshGenerator.GenerateSingleSubmeshInstruction(currentInstructions, skeleton, material);
            if (OnInstructionsPrepared != null) OnInstructionsPrepared(currentInstructions);
            meshGenerator.Begin();
            meshGenerator.BuildMesh(currentInstructions, true);
            meshGenerator.ScaleVertexData(CanvasScale);
            if (OnPostProcessVertices != null) OnPostProcessVertices(meshGenerator.Buffers);
            if (mesh == null) mesh = new Mesh();
            // The filled mesh stays in this component unless an AssignMeshOverrideSingleRenderer
            // handler takes it. Nothing here hands it to the CanvasRenderer, which spine-unity's
            // SkeletonGraphic does when no override is set.
            meshGenerator.FillMesh(mesh);
            if (AssignMeshOverrideSingleRenderer != null) AssignMeshOverrideSingleRenderer(mesh, material, mainTexture);
            if (OnMeshAndMaterialsUpdated != null) OnMeshAndMaterialsUpdated(this);
        }

        /// <summary>Sizes and pivots the rect transform to the skeleton's bounds; false when it shows nothing.</summary>
        public bool MatchRectTransformWithBounds()
        {
            Initialize(false);
            if (skeleton == null) return false;
            skeleton.UpdateWorldTransform();
            float x, y, w, h;
            float[] buffer = null;
            skeleton.GetBounds(out x, out y, out w, out h, ref buffer);
            if (w <= 0f || h <= 0f) return false;
            float scale = CanvasScale;
            RectTransform rt = rectTransform;
            rt.sizeDelta = new Vector2(w * scale, h * scale);
            rt.pivot = new Vector2(-x / w, -y / h);
            return true;
        }
    }
}
