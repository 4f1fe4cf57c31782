/*
 * Builds and drives the on-screen model of one unit in one of three render modes chosen from its
 * EntityInfo: a Spine skeleton, a vertex-animated Spine mesh, or a GPU-animated mesh. Create only
 * stores the setting and callbacks. Load then reuses pooled models and textures where it can and
 * batches every missing asset into an AssetBatchLoader. When that finishes, or at once if nothing
 * was missing, OnLoaded runs the matching Build method and reports the result. Later calls change
 * animation, hit flash, ice tint, alpha fades, mount and equipment on the built renderer and
 * material, and __delete hands pooled objects back. Animation requests made before the renderer
 * exists are cached and replayed by the build step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Asset;
using Game.Logic;
using UnityEngine.Rendering;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using Vector4 = UnityEngine.Vector4;

namespace Game.Bussiness
{
	/// <summary>
	/// Fields such as tpose, renderer, rendererTrans, npcMat, vecAnim and assetLoader are not
	/// declared here and are inherited from BaseTpose; the build methods fill them and the other
	/// methods read them.
	/// </summary>
	public class UnitTpose : BaseTpose
	{
		/// <summary>
		/// Receives the TposeResult together with the args passed to Create; TposeComplete invokes
		/// it after a finished build and skips the call when it is null.
		/// </summary>
		private Action<TposeResult, TposeCreateElement> callBack;

        /// <summary>
        /// Taken from the built tpose; __delete removes the skin, exInfo1 and vertices-mesh paths
        /// from it when those assets go back to their pools.
        /// </summary>
        private AssetAutoReleaser autoReleaser;
		/// <summary>
		/// TposeComplete passes it on in the result, and __delete clears its controller when it is
		/// set.
		/// </summary>
		private Animator animator;
		/// <summary>
		/// Checked by CancelBuildTpose when loading finishes; when true the build is dropped and
		/// the instance deletes itself.
		/// </summary>
		private bool isCancel;
		private TposeSetting setting;
		private TposeCreateElement args;

		/// <summary>
		/// Set at the end of OnLoaded; IsLoaded reports it, and SetLockCell applies the lock
		/// material at once only while it is true.
		/// </summary>
		private bool loaded;
		/// <summary>
		/// Copy of setting.modelPath taken after Load may have rewritten it for vertex or GPU
		/// models; it is the pool key for tpose in Load and __delete and the GPU prefab path.
		/// </summary>
		private string modelPath;
		/// <summary>
		/// Starts as setting.skinPath and is rebuilt in Load when the EntityInfo has a mainTex; it
		/// is both the texture pool key and the loader path.
		/// </summary>
		private string skinPath;
		/// <summary>
		/// Taken from exInfo1 when that is non-empty, otherwise null; ChangeSkin(true) shows the
		/// texture loaded from it.
		/// </summary>
		private string exInfo1Path;
		private Texture skin;
		private Texture exInfo1Skin;
		private float defaultBrightness = 1;

		/// <summary>
		/// Copied from the setting in Create; UpdateLockCellMat passes it to the open-cell effect.
		/// </summary>
		public int groupIndex;
        /// <summary>
        /// Reset to 0 on every Load and set only when the group has a mount; __delete uses it to
        /// rebuild the mount's pool key.
        /// </summary>
        public int roleMountId;
        /// <summary>
        /// Looping idle that vertex models below id 400000 and GPU models play when nothing was
        /// requested before the build.
        /// </summary>
        private const string defaultActionName = "move_down";
		/// <summary>
		/// Used for a few listed model ids, for the mount's default loop, and as a name that models
		/// 206000 and 216000 ignore.
		/// </summary>
		private const string specActionName = "stand";
		/// <summary>
		/// Played instead of the default idle while BattleDefine.isHeroSkillPreview is set.
		/// </summary>
		private const string defaultActionNameMainui = "stand_down";

        /// <summary>
        /// 静态物件 不要解锁的
        /// </summary>
        private bool lockCell = true;

        /// <summary>
        /// Shader property names written straight on npcMat for ice tint and hit flash; GPU models
        /// get the hit and ice values through mpb instead.
        /// </summary>
        private const string MAT_COMMON_ADDCOLOR = "_AddColor";
        private const string MAT_COMMON_ADDINS = "_AddIns";
        private const string MAT_COMMON_ALLBRIGHTNESS = "_AllBrightness";
        private const string MAT_COMMON_HITPERCENT = "_HitPercent";

        /// <summary>
        /// Property names read by the GPU animation shader: playback speed, a horizontal flag, and
        /// a vector packing start time, loop flag, start frame and end frame.
        /// </summary>
        private const string GPU_ANIM_SPEED = "_AnimSpeed";
        private const string GPU_ANIM_HOR = "_Hor";
        private const string GPU_ANIM_SETTING = "_AnimationSetting";
        private const string MAT_GPU_ISICE = "_IsIce";

        /// <summary>
        /// Created lazily by every GPU path. Values set through it apply to this renderer only,
        /// while BuildSpineGPUTpose assigns mainTexture on the material itself.
        /// </summary>
        private MaterialPropertyBlock mpb;
        /// <summary>
        /// Holds at most one pending timer; each scheduling method removes the old one before
        /// adding a new one.
        /// </summary>
        private TimerAction sceneStrategyTimer;

        /// <summary>
        /// Guards SetMatIce and CancalMatIce so each applies only once per state change; Load
        /// resets it to false.
        /// </summary>
        public bool isIce = false;

        /// <summary>
        /// Last vertex or GPU animation requested before vecAnim or the renderer existed; the build
        /// methods replay it and then clear it.
        /// </summary>
        private SpineVerticesAnimCache spineVerticesAnimCache;
        private Spine.Unity.SkeletonAnimation skeletonAnimation;
        private Spine.Unity.SkeletonDataAsset skeletonData;
        private CSLeanBase cellAnim;
        /// <summary>
        /// Sequence tween built by PlayDelayShow; it is destroyed in __delete and before a
        /// delayed-show vertex build hides the material.
        /// </summary>
        private CSLeanBase animAlphaDelayShow;
        /// <summary>
        /// Stored by SetLockCell together with showCellAnim and read by UpdateLockCellMat when the
        /// cell is unlocked.
        /// </summary>
        private int cellGrid;
        private bool showCellAnim;
        /// <summary>
        /// Remaining hit-flash time; UpdateHitTime lowers it by 0.05 per call until it reaches 0.
        /// </summary>
        public float hitAttackTime;
        /// <summary>
        /// Starting value of hitAttackTime, used as the divisor that turns the remaining time into
        /// a 0..1 fraction.
        /// </summary>
        private float hitMaxAttackTime;
        private const string SN_Alpha = "_Alpha";

        private const string AddSpecAlphaStr = "_AddSpecAlpha";
        /// <summary>
        /// Last flag passed to SetSpecAlpha. If npcMat did not exist then, the vertex build for
        /// model 101500 sets the alpha to 0.8 directly.
        /// </summary>
        private bool specAlpha;
        /// <summary>
        /// Load sets it true, and UnMount clears it when no mount object exists yet, so a later
        /// BuildSpineTpose skips attaching the mount.
        /// </summary>
        private bool isMount = true;
        private CSLeanBase specAlphaAnim;
        private MeshFilter meshFilter;
        /// <summary>
        /// Reused by UpdateMainUISceneMat, which only overwrites r, g and b, so alpha stays 1 from
        /// Color.white.
        /// </summary>
        private Color tmpColor = Color.white;
        /// <summary>
        /// Keys of FastTposeMaterialPool. BuildSpineVerticesTpose and __delete choose among them in
        /// the same order (hero summon, main-UI ice world, alpha, plain), so a material returns to
        /// the pool it came from; changing one chain without the other mixes shaders across pools.
        /// </summary>
        private const string VertMatPoolName = "VertMatPool";
        private const string VertTransparentMatPoolName = "VertTransparentMatPool";
        private const string VertDissMatPoolName = "VertDissMatPool";
        private const string VertFogMatPoolName = "VertFogMatPool";

        /// <summary>
        /// Set by BuildSpineVerticesTpose when the spine data is marked alpha and CheckAlphaId
        /// passes; it selects the transparent material pool and shader.
        /// </summary>
        private bool isAlphaMat = false;

        private const string AnimName_Hit = "hit";

        /// <summary>
        /// Peak hit percent of a flash: 0.5 for a normal hit, 0.8 for a boss hit.
        /// </summary>
        private float hitAttackColorRate;

        /// <summary>
        /// When verticesModel is set, __delete pushes it back to FastTposeMeshPool under this path.
        /// </summary>
        private string verticesModelPath;
        private Mesh verticesModel;
        /// <summary>
        /// Set by SetLoadedCallback; OnLoaded calls it once, right after TposeComplete, so it must
        /// be set before loading finishes.
        /// </summary>
        private Action loadedCallback;
        /// <summary>
        /// Created by SetOutline for Spine units and destroyed, not pooled, in __delete.
        /// </summary>
        private Material outLineMat;
        public GameObject outlineObj;
        /// <summary>
        /// Set by Load when AnimationManager has no mesh cache for the model;
        /// BuildSpineVerticesTpose then loads the frames and clears it.
        /// </summary>
        private bool needLoadMesh;
        /// <summary>
        /// 0 means no equipment; ChangeEquip uses it to clear the previous equipment's bone
        /// bindings before binding the new set.
        /// </summary>
        private int nowEquipId;
        private const string DefBindingName = "weapon";
        /// <summary>
        /// Taken from the model pool in Load or from the loader in BuildSpineTpose. __delete pushes
        /// it back to the pool, while UnMount destroys it.
        /// </summary>
        private GameObject mountObj;
        public Transform mountTrans;
        /// <summary>
        /// Resolved from the mount object during BuildSpineTpose; until then SetMountAnimation
        /// stores requests in spineMountAnimCache.
        /// </summary>
        private Spine.Unity.SkeletonAnimation skeletonAnimationMount;
        private Spine.SpineAnimationState skeletonAnimationStateMount;
        private SpineVerticesAnimCache spineMountAnimCache;
        /// <summary>
        /// Reused vector that SetSpineGPUAnim packs before sending it to the shader.
        /// </summary>
        private Vector4 tempVec4;

        /// <summary>
        /// Pending animation request. It stores no frame, so a replayed SetSpineVerticesAnim starts
        /// at frame 0.
        /// </summary>
        private class SpineVerticesAnimCache
		{
			public string animName;
			public bool loop;
		}
		/// <summary>
		/// Null gives false. True for units tagged vecSpineTag, and also for gpuTag units shown as
		/// main-UI animation, so such GPU units render through the vertex path there.
		/// </summary>
		public override bool IsSpineVecAnim(EntityInfo eneityInfo)
		{
			return eneityInfo != null && (eneityInfo.exInfo3 == BattleDefine.vecSpineTag || (eneityInfo.exInfo3 == BattleDefine.gpuTag && IsMainUIAnim())); 
		}

        /// <summary>
        /// For a gpuTag unit exactly one of IsGPUAnim and IsSpineVecAnim is true, depending on
        /// IsMainUIAnim.
        /// </summary>
        public override bool IsGPUAnim(EntityInfo eneityInfo)
        {
	        return eneityInfo != null && eneityInfo.exInfo3 == BattleDefine.gpuTag && !IsMainUIAnim();
        }

		/// <summary>
		/// Releases everything this instance took so pooled objects can be reused. The renderer is
		/// first moved back under tpose because BuildSpineTpose may have parented it under the
		/// mount's role node, and the mount and the tpose go to separate pools.
		/// </summary>
		protected override void __delete()
		{
			spineVerticesAnimCache = null;
			if (rendererTrans != null && tpose != null)
			{
				rendererTrans.SetParent(tpose.transform);
			}
			EntityInfo unitData;

            if (mountObj != null)
            {
                // The mount goes back to the pool only if roleMountId still maps to a mount
                // config; the references are dropped in either case.
                if (roleMountId!=0 && Game.BussinessData.DT.SkinData.data_get_mount.TryGetValue(roleMountId, out var info))
                {
                    FastTposeModelPool.Instance.Push(string.Format("Mount/{0}/{1}.prefab", info.ui_skin_id,info.ui_skin_id), mountObj);

                }
                mountObj = null;
                mountTrans = null;
            }
            if (tpose)
			{
				FastTposeModelPool.Instance.Push(modelPath, tpose);
				tpose = null;
			}
			if (animAlphaDelayShow != null)
			{
				animAlphaDelayShow.Destroy();
				animAlphaDelayShow = null;
			}

			// The dictionary indexer throws when modelId has no entry, as do the other lookups
			// written this way in the file.
			unitData = EntityInfoManager.Instance.dict[setting.modelId];

            if (skin != null)
            {
                // Only non-Spine units without a shared spineTexture own their skin. Spine
                // textures stay cached on EntityInfo for other instances and are only dropped from
                // this reference.
                if (!IsSpine(unitData) && unitData.spineTexture == null)
                {
                    FastTposeTexPool.Instance.Push(skinPath, skin);
                    if (autoReleaser != null)
                    {
                        ((IAutoReleaser)autoReleaser).RemovePath(skinPath);
                    }
                }

                skin = null;
            }

            // Hit-flash state is reset and written as 0 onto the material so a pooled material
            // does not keep a flash.
            hitAttackTime = 0;
			hitMaxAttackTime = 0;
			hitAttackColorRate = 0.5f;
			if (npcMat != null)
			{
				UpdateMatHitPercent(0);
			}
			if (exInfo1Skin != null)
			{
				FastTposeTexPool.Instance.Push(exInfo1Path, exInfo1Skin);
				exInfo1Skin = null;
                if (autoReleaser)
                {
                    ((IAutoReleaser)autoReleaser).RemovePath(exInfo1Path);
                }
			}
			if (animator != null)
			{
				animator.runtimeAnimatorController = null;
			}
			if (verticesModel != null)
			{
				FastTposeMeshPool.Instance.Push(verticesModelPath, verticesModel);
				verticesModel = null;
                if (autoReleaser)
                {
                    ((IAutoReleaser)autoReleaser).RemovePath(verticesModelPath);
                }
            }
			if (npcMat != null)
			{
				// For these two models the vertex build replaced the shader with the mask shader,
				// so the plain vertex shader is restored before the material is pooled.
				if (setting.modelId == 401002 || setting.modelId == 401004)
				{
					if (IsSpineVecAnim(unitData))
					{
						npcMat.shader = CSModelShaderManager.Instance.spineVertShader;
					}
				}
			}
			if (skeletonData != null)
			{
				renderer.enabled = false;
			}
			// The material goes back to the pool picked by the same order BuildSpineVerticesTpose
			// used to take it.
			if (IsSpineVecAnim(unitData))
			{
				if (vecAnim != null)
				{
					vecAnim.Stop();
					vecAnim = null;
				}
				if (npcMat != null)
				{
					if (setting.isHeroSummon)
					{
						FastTposeMaterialPool.Instance.Push(VertDissMatPoolName, npcMat);
					}
					else if(IsMainUIAnim() && Define.IS_ICEWORLD)
					{
						FastTposeMaterialPool.Instance.Push(VertFogMatPoolName, npcMat);
					}
					else if (isAlphaMat)
					{
						FastTposeMaterialPool.Instance.Push(VertTransparentMatPoolName, npcMat);
					}
					else
					{
						FastTposeMaterialPool.Instance.Push(VertMatPoolName, npcMat);
					}
					npcMat = null;
				}
			}
			// Listeners are removed so the reused skeleton stops calling into this deleted
			// instance.
			if (skeletonAnimationState != null)
			{
				if (skeletonAnimationState.CompleteEvent != null)
				{
					skeletonAnimationState.CompleteEvent.RemoveAllListeners();
				}
			}
			if (outLineMat != null)
			{
				UnityEngine.Object.Destroy(outLineMat);
				outLineMat = null;
			}
			if (outlineObj != null)
			{
                UnityEngine.Object.Destroy(outlineObj);
				outlineObj = null;
			}
            if (mpb != null)
            {
                mpb.Clear();
            }
			// Pending timers and tweens are stopped before the base deletion so none of their
			// callbacks touch released objects.
			RemoveSceneStrategyTimer();
			RemoveSpecAlphaAnim();
            RemoveCellAnim();
			DeleteLoader();
			base.__delete();
		}
		/// <summary>
		/// Destroys the tween and clears the field, so it is safe to call when nothing is running.
		/// </summary>
		private void RemoveCellAnim()
		{
			if (cellAnim != null)
			{
				cellAnim.Destroy();
				cellAnim = null;
			}
		}
		
		/// <summary>
		/// Vertex and GPU units get their model path rebuilt from modelId before pooling is tried.
		/// Each asset not found in a pool or on the shared EntityInfo is added to one batch. The
		/// skin id is resolved in two steps: modelId 1001 with skinId 0 and configSkinId 1005 first
		/// gives 1005, then, since 0 differs from 1001, it resets to 1001, giving
		/// Unit/1001/1001.png.
		/// </summary>
		public override void Load()
		{
			EntityInfo eneityInfo = EntityInfoManager.Instance.dict[setting.modelId];
			if (IsSpineVecAnim(eneityInfo))
			{
				setting.modelPath = string.Format("Unit/{0}/vertices.prefab", setting.modelId);
			}
			else if (IsGPUAnim(eneityInfo))
			{
				setting.modelPath = string.Format("Unit/{0}/GpuAnim/{0}_GPUAnim.prefab", setting.modelId);
			}
			isMount = true;
			modelPath = setting.modelPath;
			skinPath = setting.skinPath;
            isIce = false;
            var assetElems = new List<AssetBatchElement>();
            // A model taken from the pool sets isInPool, which makes the build methods use the
            // pooled-model variants that keep its existing components.
            tpose = FastTposeModelPool.Instance.Pop(modelPath);
			if (tpose != null)
			{
				isInPool = true;
			}


			if (eneityInfo != null)
			{
				if (eneityInfo.mainTex!=null)
				{
					int skinId = setting.skinId == 0 ? setting.configSkinId : setting.skinId;
					
					if (setting.skinId!=setting.modelId)
					{
						skinId = setting.modelId;
					}
					skinPath = string.Format("Unit/{0}/{1}.png", setting.modelId, skinId);

				}
				if (!string.IsNullOrEmpty(eneityInfo.exInfo1))
				{
					exInfo1Path = eneityInfo.exInfo1;
				}
				else
				{
					exInfo1Path = null;
				}
			}
			else
			{
				exInfo1Path = null;
			}
			if (!string.IsNullOrEmpty(exInfo1Path))
			{
				exInfo1Skin = FastTposeTexPool.Instance.Pop(exInfo1Path);
			}

			skin = FastTposeTexPool.Instance.Pop(skinPath);

            if (skin == null)
            {
                // Both branches queue the skin only when the EntityInfo has no shared spineTexture
                // yet, because the build methods otherwise reuse that texture.
                if (IsSpine(eneityInfo) || IsSpineVecAnim(eneityInfo) ||IsGPUAnim(eneityInfo))
                {
                    if (eneityInfo.spineTexture == null)
                    {
                        assetElems.Add(new AssetBatchElement { path = skinPath, type = AssetType.Object });
                    }
                }
                else 
                {
                    if (eneityInfo.spineTexture == null)
                    {
                        assetElems.Add(new AssetBatchElement { path = skinPath, type = AssetType.Object });
                    }
                }
            }

			if (exInfo1Skin == null)
			{
				if(!string.IsNullOrEmpty(exInfo1Path))
				{
                    assetElems.Add(new AssetBatchElement { path = exInfo1Path, type = AssetType.Object });
				}
			}

			int modelId = setting.modelId;

            // The skeleton bytes are queued only for the first Spine instance; after that
            // BuildSpineTpose caches them on the EntityInfo.
            if (IsSpine(eneityInfo) && eneityInfo.skeletonData == null)
            {
                assetElems.Add(new AssetBatchElement { path = string.Format("Unit/{0}/{0}.skel.bytes", modelId), type = AssetType.Object });
            }

            if (IsSpineVecAnim(eneityInfo))
            {
				if (!AnimationManager.CheckMeshCache(modelId))
				{
					// Frame 0 is queued when the mesh cache is empty, and needLoadMesh tells
					// BuildSpineVerticesTpose to load the frame data.
					assetElems.Add(new AssetBatchElement { path = string.Format("Unit/{0}/frames/0.asset", modelId), type = AssetType.Object });
					needLoadMesh = true;
				}
			}

			if (IsGPUAnim(eneityInfo))
			{
				if (eneityInfo.gpuBaseObject == null)
				{
					assetElems.Add(new AssetBatchElement { path = modelPath, type = AssetType.Prefab });
				}
			}

			if (IsSpine(eneityInfo) || IsSpineVecAnim(eneityInfo) || IsGPUAnim(eneityInfo))
			{
                if (eneityInfo.spineTexture==null)
				{
					// exInfo2 holds the number of extra skins n; their ids are modelId*10+i for i
					// from 1 to n, so modelId 1001 with "2" queues 10011 and 10012. Text that does
					// not parse, or n ≤ 0, queues none.
					if (int.TryParse(eneityInfo.exInfo2, out int n) && n > 0)
					{
						for (int i = 1; i < n + 1; i++)
						{
							int skinId = modelId * 10 + i;
							assetElems.Add(new AssetBatchElement { path = string.Format("Unit/{0}/{1}.png", modelId, skinId), type = AssetType.Object });
						}
					}
				}
			}

            roleMountId = 0;
            // Mounts are looked up only for model ids below 60000 that belong to a nonzero group.
            if (modelId < 60000&&setting.groupIndex != 0)
            {

                int tempMountId = battlePvpProxy.GetRoleMountId(setting.groupIndex);
                if (tempMountId !=0)
                {
                    roleMountId = tempMountId;

                    if (Game.BussinessData.DT.SkinData.data_get_mount.TryGetValue(roleMountId, out var info))
                    {
                        mountObj = FastTposeModelPool.Instance.Pop(string.Format("Mount/{0}/{1}.prefab",info.ui_skin_id,info.ui_skin_id));


                        if (mountObj ==null)
                        {
                            assetElems.Add(new AssetBatchElement { path = string.Format("Mount/{0}/{1}.prefab", info.ui_skin_id,info.ui_skin_id), type = AssetType.Prefab });
                        }
                    }
                }
            }

            // With nothing to load, OnLoaded runs synchronously, so the callbacks can fire before
            // Load returns.
            if (assetElems.Count > 0)
            {
                assetLoader = new AssetBatchLoader();
                assetLoader.AddListener(OnLoaded);
                assetLoader.LoadAll(assetElems);
            }
            else
            {
                OnLoaded();
            }
		}

		/// <summary>
		/// Runs once the batch is done. It stops early if the build was cancelled, builds the model
		/// for its render mode, reads the renderer's x scale for SetFlip, and only then deletes the
		/// loader, because the build methods pop assets from it.
		/// </summary>
		private void OnLoaded()
		{
            if (CancelBuildTpose())
			{
				return;
			}

			EntityInfo unitData = EntityInfoManager.Instance.dict[setting.modelId];
			if (IsSpineVecAnim(unitData))
			{
				BuildSpineVerticesTpose();
				CancalMatIce(unitData);

            }
			else if (IsSpine(unitData))
			{
				BuildSpineTpose();

            }
			else if (IsGPUAnim(unitData))
			{
				BuildSpineGPUTpose();
			}

			modelScaleX = rendererTrans.localScale.x;
			DeleteLoader();

			loaded = true;
			TposeComplete();
			if (loadedCallback != null)
			{
				loadedCallback();
			}
		}

		/// <summary>
		/// Returns false; the build methods store the result as isFlip and pass it into the
		/// material settings.
		/// </summary>
		private bool IsFilpGroup()
		{
            return false;
		}

		/// <summary>
		/// Returns true after releasing the loader and deleting this instance when isCancel is set,
		/// and false otherwise.
		/// </summary>
		private bool CancelBuildTpose()
		{
			if (!isCancel)
			{
				return false;
			}
			DeleteLoader();
			DeleteMe();
			return true;
		}

		/// <summary>
		/// Uses the pooled tpose or clones the common Spine template. The first instance of a model
		/// takes skin and skeleton from the loader, raises their reference counts and caches them
		/// on EntityInfo for later instances. It then builds with a shader chosen by model and
		/// summon state, applies scale and offset, and may attach a mount and an outline.
		/// </summary>
		private void BuildSpineTpose()
		{
            if (tpose == null)
            {
                tpose = AssetMgrProxy.Instance.CloneGameObject(BattleDefine.CommonSpine, false);
				tpose.name = setting.modelId.ToString();
			}
			transform = tpose.transform;
			autoReleaser = tpose.GetAssetAutoReleaserComponent();
			defaultQueue = 2100;
			hitAttackTime = 0;
			hitMaxAttackTime = 0;
			hitAttackColorRate = 0.5f;
			int modelId = setting.modelId;
			EntityInfo unitData = EntityInfoManager.Instance.dict[modelId];
			bool isFlip = IsFilpGroup();
			Game.BussinessData.SpineData.SpineInfo spineData = EntityInfoManager.Instance.GetSpineData(modelId);

			int queueOffset = 2100;
			// Alpha models get render queue 3000 instead of 2100 only when CheckAlphaId also
			// passes.
			if (spineData.is_alpha == 1)
			{
				if (EntityInfoManager.Instance.CheckAlphaId(modelId))
				{
                    queueOffset = 3000;
				}
			}
			if (skin == null)
			{
				if (unitData.spineTexture == null)
				{
                    skin = (Texture)assetLoader.Pop(skinPath);
                    AssetMgrProxy.Instance.IncreaseReferenceCount(skinPath);
                    unitData.spineTexture = skin;
					if (int.TryParse(unitData.exInfo2, out int n) && n > 0)
					{
						for (int i = 1; i < n + 1; i++)
						{
							int skinId = modelId * 10 + i;
							string path = string.Format("Unit/{0}/{1}.png", modelId, skinId);
							AssetMgrProxy.Instance.IncreaseReferenceCount(path);
							Texture tex = (Texture)assetLoader.Pop(path);
							// A skin id already in the dictionary keeps its texture, so a repeated
							// load does not throw on a duplicate key.
							if (!unitData.skins.TryGetValue(skinId, out var skinText))
							{
								unitData.skins.Add(skinId, tex);
							}
						}
					}
				}
				else
                {
                    skin = unitData.spineTexture;
                }
			}
			
			// Packs flip, queue, a spine-data flag, scale and offset_y in thousandths; an offset_y
			// of 0.25 becomes 250.
			int[] normalMatProp = new int[]{ (isFlip ? 1 : 0),queueOffset,(spineData is null?0 : 1),spineData.scale,(int)Mathf.Floor(spineData.offset_y * 1000)
			};
			MeshRenderer _renderer;
			Transform _rendererTrans;
			Spine.Unity.SkeletonAnimation _skeletonAnimation;
			Spine.SpineAnimationState _skeletonAnimationState;
			Material _npcMat;
			// A pooled model already has skeleton and material and only needs the skin; a reused
			// summon material gets its dissolve values reset.
			if (isInPool)
			{
				LogicUtils.BuildSpineModelInPool(tpose, normalMatProp, skin, out _renderer, out _rendererTrans, out _skeletonAnimation, out _skeletonAnimationState, out _npcMat);
				if (setting.isHeroSummon)
				{
					_npcMat.SetFloat("_Diss", 0);
					_npcMat.SetFloat("_Soft", 0.55f);

                }
			}
			else
			{
				TextAsset asset = unitData.skeletonData;
				TextAsset atlas = unitData.atlasData;
				if (asset == null)
				{
					string path = string.Format("Unit/{0}/{0}.skel.bytes", modelId);
					asset = (TextAsset)assetLoader.Pop(path);
					AssetMgrProxy.Instance.IncreaseReferenceCount(path);
					unitData.skeletonData = asset;
				}
                if (modelId == 401002 || modelId == 401004)
                {
                    LogicUtils.BuildSpineModel(tpose, normalMatProp, asset, atlas, skin, CSModelShaderManager.Instance.spineMaskShader, out _renderer, out _rendererTrans, out _skeletonAnimation, out _skeletonAnimationState, out _npcMat);
                }
                else
                {

                    if (setting.isHeroSummon)
                    {
                        LogicUtils.BuildSpineModel(tpose, normalMatProp, asset, atlas, skin, CSModelShaderManager.Instance.spineVertDissShader, out _renderer, out _rendererTrans, out _skeletonAnimation, out _skeletonAnimationState, out _npcMat);
                        _npcMat.SetFloat("_Diss", 0);
                        _npcMat.SetFloat("_Soft", 0.55f);
                    }
                    else
                    {
                        LogicUtils.BuildSpineModel(tpose, normalMatProp, asset, atlas, skin, CSModelShaderManager.Instance.spineShader, out _renderer, out _rendererTrans, out _skeletonAnimation, out _skeletonAnimationState, out _npcMat);
                    }
                }
            }
            renderer = _renderer;
            renderer.enabled = true;
            rendererTrans = _rendererTrans;
            meshFilter = rendererTrans.GetComponentInChildren<MeshFilter>();
            skeletonAnimation = _skeletonAnimation;
            skeletonAnimationState = _skeletonAnimationState;
            npcMat = _npcMat;
            if (isFlip)
			{
				Vector3 pos = rendererTrans.localPosition;
				rendererTrans.SetLocalPosition(pos.x, -pos.y, pos.z);
				rendererTrans.SetLocalEulerAngles(0, 0, -180);
			}
			if (spineData != null)
			{

                // Scale is stored in thousandths, so a config scale of 140 gives a local scale of
                // 0.14.
                rendererTrans.SetLocalScale(spineData.scale * 0.001f, spineData.scale * 0.001f, 1);
                Vector3 goPos = rendererTrans.localPosition;

				if (modelId == 401002)
				{
					rendererTrans.SetLocalPosition(0.03f, spineData.offset_y, goPos.z);
					npcMat.SetTexture("_MaskTex", unitData.maskTexture);

					UpdateMatHitPercent(0);
				}
				else if (modelId == 401004)
				{
					npcMat.SetTexture("_MaskTex", unitData.maskTexture);
					UpdateMatHitPercent(0);
					npcMat.renderQueue = 3000;
				}
				else if (modelId == 302400)
				{
                    Spine.Unity.MeshGenerator.Settings settings = new Spine.Unity.MeshGenerator.Settings();
					settings.useClipping = true;
					skeletonAnimation.SetMeshSettings(settings);
					UpdateMatHitPercent(0);
					npcMat.renderQueue = 3000;
				}
				else
				{
					rendererTrans.SetLocalPosition(goPos.x, spineData.offset_y, goPos.z);
				}
			}

			// When the current scene config has strategy units and an action name, a model
			// matching any strategy unit's model_id plays that action once, without looping.
			if (Game.BussinessData.DT.SceneData.data_battle_scene_config.TryGetValue(BaseTpose.battleProxy.config.scene_resource_id, out var battleSceneConfig))
			{
                if (battleSceneConfig.strategy_id.Length > 0)
				{
					if (battleSceneConfig.action_name!="")
					{
                        foreach (var item in battleSceneConfig.strategy_id)
                        {
                            if (Game.BussinessData.DT.StrategyUnitData.data_strategy_unit[item].model_id == modelId)
                            {
								SetSpineAnimation(battleSceneConfig.action_name, false);
                                break;
                            }
                        }
                    }
				}
			}



            if (!setting.isUnMount && isMount)
			{
				int tempMountId = battlePvpProxy.GetRoleMountId(setting.groupIndex);
                if (tempMountId != 0)
                {
                    if (Game.BussinessData.DT.SkinData.data_get_mount.TryGetValue(tempMountId, out var info))
                    {


                        if (mountObj==null)
                        {
                            mountObj = (GameObject)assetLoader.Pop(string.Format("Mount/{0}/{1}.prefab", info.ui_skin_id,info.ui_skin_id));
                        }


                        // The mount is parented under tpose at y = mount_offset_y - role_offset_y
                        // * 0.133. The renderer is then placed under the role node found at
                        // "{ui_skin_id}/{rimTex}", with its world scale divided by 0.133 so its
                        // size carries over; a lossy scale of 0.14 gives about 1.053.
                        mountTrans = mountObj.transform;

                        if (!EntityInfoManager.Instance.dict.TryGetValue(info.ui_skin_id, out EntityInfo modelinfo))
                        {
                            // This return leaves the whole build, so the special stand animation
                            // and the outline step below are skipped for this unit.
                            return;
                        }

                        Transform role =mountTrans.Find(info.ui_skin_id+"/"+modelinfo.rimTex);

                        Vector3 mountscale = new Vector3(0.133f, 0.133f, 1);
                        mountTrans.SetParentNormalizedPosition(tpose.transform, 0, info.mount_offset_y-info.role_offset_y * mountscale.y);
                        Vector3 lossyScale = rendererTrans.lossyScale;
                        float scaleX = lossyScale.x / (mountscale.x != 0f ? mountscale.x : 1f);
                        float scaleY = lossyScale.y / (mountscale.y != 0f ? mountscale.y : 1f);
                        rendererTrans.SetParentNormalizedPositionAndScale(role, 0f, info.role_offset_y, 1f, scaleX, scaleY, 1f);
                        skeletonAnimationMount = mountTrans.Find(info.ui_skin_id+"").GetComponent<Spine.Unity.SkeletonAnimation>();
                        skeletonAnimationStateMount = skeletonAnimationMount.AnimationState;

                        // Replays a mount animation requested before the mount skeleton existed;
                        // otherwise the mount loops stand.
                        if (spineMountAnimCache!=null)
                        {
                            SpineVerticesAnimCache animCache = spineMountAnimCache;
                            SetMountAnimation(animCache.animName, animCache.loop);
                            spineMountAnimCache = null;
                        }
                        else
                        {
                            SetMountAnimation(specActionName, true);
                        }
                    }

                }
            }

			if (modelId == 403013 || modelId == 403012)
			{
				SetSpineAnimation(specActionName, true);
			}

			//如果是静态物件需要描边
			if (setting.config !=null)
			{
                if (setting.config is Game.BussinessData.UnitInfo)
                {
					// Units with unit_category_type 3 get an outline.
					if ((setting.config as Game.BussinessData.UnitInfo).unit_category_type==3)
                    {
                        SetOutline();
                    }
                }
            }
		}

		/// <summary>
		/// Applies only when a mount object is present; the z scale stays 1.
		/// </summary>
		public void SetMountScale(float scale)
		{
			if (mountObj != null)
			{
				mountTrans.SetLocalScale(scale, scale, 1);
			}
		}

		/// <summary>
		/// With a mount attached, it moves the renderer back under tpose with the spine scale and
		/// offset and destroys the mount. Without one, it clears isMount so a build still loading
		/// will not attach it. The group's high-land state is cleared in both cases.
		/// </summary>
		public void UnMount()
		{
			if (mountObj != null)
			{
				int modelId = setting.modelId;
				Game.BussinessData.SpineData.SpineInfo spineData = EntityInfoManager.Instance.GetSpineData(modelId);

				rendererTrans.SetParentNormalizedScale(tpose.transform, spineData.scale * 0.001f, spineData.scale * 0.001f, 1);
				rendererTrans.SetLocalPosition(0, spineData.offset_y, 0);

				if (mountObj != null)
				{
					GameObject.Destroy(mountObj);
					mountObj = null;
					mountTrans = null;
				}

            }
            else
            {
                isMount = false;

            }
            battleSceneProxy.SetHighLandState(setting.groupIndex, false);

        }

        /// <summary>
        /// Only the latest request is kept while the mount skeleton is missing; BuildSpineTpose
        /// replays it.
        /// </summary>
        public void SetMountAnimation(string animName, bool loop)
        {
            if (skeletonAnimationStateMount != null)
            {
                skeletonAnimationStateMount.SetAnimationByName(0, animName, loop);
            }
            else
            {
                spineMountAnimCache = new SpineVerticesAnimCache();
                spineMountAnimCache.animName = animName;
                spineMountAnimCache.loop = loop;
            }
        }

        /// <summary>
        /// Needs a built Spine skeleton; an id of 0 or one without EntityInfo is ignored. Bindings
        /// of the previous equipment and its effects are cleared first. The renderer's materials
        /// are then rebuilt in this order: npcMat, the equipment's battleMat, then each sub-effect
        /// found.
        /// </summary>
        public void ChangeEquip(int equipIdInput)
        {
            if (skeletonAnimation == null)
            {
                return;
            }


            int equipId = equipIdInput;
            if (equipId == 0)
            {
                return;
            }

            EntityInfo equipInfo;
            if (!EntityInfoManager.Instance.dict.TryGetValue(equipId, out equipInfo))
            {
                return;
            }

            if (nowEquipId != 0)
            {
                EntityInfo curEquipInfo = EntityInfoManager.Instance.dict[nowEquipId];
                SpineBindingManager.ClearBindingObject(skeletonAnimation, curEquipInfo.bone);
                if (curEquipInfo.effectsId != null && curEquipInfo.effectsId.Count > 0)
                {
                    foreach (int effectId in curEquipInfo.effectsId)
                    {
                        EntityInfo subEquipInfo;
                        if (EntityInfoManager.Instance.dict.TryGetValue(effectId, out subEquipInfo))
                        {
                            SpineBindingManager.ClearBindingObject(skeletonAnimation, subEquipInfo.bone);
                        }
                    }
                }
            }
            List<Material> materialsList = new List<Material>();
            materialsList.Add(npcMat);
            materialsList.Add(equipInfo.battleMat);
            // 主装备替换
            CustomUnityUtils.SetBattleSpineEquip(skeletonAnimation, equipInfo.atlasData, equipInfo.battleMat, equipInfo.spineTexture, DefBindingName, equipInfo.bone);
            if (equipInfo.effectsId != null && equipInfo.effectsId.Count > 0)
            {
                //有子特效
                foreach (int effectId in equipInfo.effectsId)
                {
                    EntityInfo subEquipInfo;
                    if (EntityInfoManager.Instance.dict.TryGetValue(effectId, out subEquipInfo))
                    {
                        materialsList.Add(subEquipInfo.battleMat);
                        CustomUnityUtils.SetBattleSpineEquip(skeletonAnimation, subEquipInfo.atlasData, subEquipInfo.battleMat, subEquipInfo.spineTexture, DefBindingName, subEquipInfo.bone);
                    }
                }
            }
            renderer.sharedMaterials = materialsList.ToArray();
            nowEquipId = equipId;
        }
        public void BreakBuild()
        {
        }
        public void ChangeBuffCell(int type)
        {
        }

        /// <summary>
        /// Swaps npcMat's main texture to a registered extra skin; skin ids missing from skins are
        /// ignored.
        /// </summary>
        public override void ChangeSkins(int skinId)
        {
            EntityInfo unitData;
            EntityInfoManager.Instance.dict.TryGetValue(setting.modelId, out unitData);
			if (IsSpineVecAnim(unitData) || IsSpine(unitData)|| IsGPUAnim(unitData))
            {
				if (unitData.skins.ContainsKey(skinId))
				{
					if (npcMat!=null)
					{
                        npcMat.mainTexture = unitData.skins[skinId];
                    }

				}
            }
        }
		/// <summary>
		/// The names are cached on EntityInfo after the first Spine lookup; other units with
		/// nothing cached get null.
		/// </summary>
		public override string[] GetAnimationNames()
		{
			var unitData = EntityInfoManager.Instance.dict[setting.modelId];
			if (unitData.vecAnimNames != null)
				return unitData.vecAnimNames;
			if (IsSpine(unitData))
			{
				unitData.vecAnimNames = CustomUnityUtils.GetSpineAnimationNames(skeletonAnimation);
				return unitData.vecAnimNames;
			}
			return null;
        }
        /// <summary>
        /// Builds the vertex-animated model, taking its material from the pool matching its flags
        /// or creating one with the matching shader. The first instance of a model caches texture
        /// and extra skins on EntityInfo. Afterwards it applies per-model placement and textures
        /// and starts a cached or default animation.
        /// </summary>
        private void BuildSpineVerticesTpose()
		{
			if (tpose == null)
			{

                tpose = AssetMgrProxy.Instance.CloneGameObject(BattleDefine.CommonVert, false);
                tpose.name = setting.modelId.ToString();
            }
            transform = tpose.transform;
            autoReleaser = tpose.GetAssetAutoReleaserComponent();
            
			hitAttackTime = 0;

            int modelId = setting.modelId;
            EntityInfo unitData = EntityInfoManager.Instance.dict[setting.modelId];
			Mesh mesh = unitData.vecSpineMesh;
			Texture tex = unitData.spineTexture;
			string[] vecAnimNames = unitData.vecAnimNames;
			if (needLoadMesh)
			{
				AnimationManager.LoadAssetFramesCallBack(modelId, unitData.vecAnimNames, unitData.vecAnimFrames);
				needLoadMesh = false;
			}
			if (unitData.spineTexture == null)
			{
				// Texture
				string path = string.Format("Unit/{0}/{0}.png", modelId);
				AssetMgrProxy.Instance.IncreaseReferenceCount(path);
				tex = (Texture)assetLoader.Pop(path);
                unitData.spineTexture = tex;
				// SubSkins
				if (int.TryParse(unitData.exInfo2, out int n) && n > 0)
				{
					for (int i = 1; i < n + 1; i++)
					{
						int skinId = setting.modelId * 10 + i;
						string texPath = string.Format("Unit/{0}/{1}.png", setting.modelId, skinId);
						AssetMgrProxy.Instance.IncreaseReferenceCount(texPath);
						Texture texture = (Texture)assetLoader.Pop(texPath); 
						if (!unitData.skins.TryGetValue(skinId, out Texture skinText))
						{
							unitData.skins.Add(skinId, texture);
						}
					}
				}
			}
			// A setting skin different from the model id replaces the base texture when that skin
			// was registered.
			if (setting.skinId != modelId)
			{
				if (unitData.skins.TryGetValue(setting.skinId, out var skinText))
				{
					tex = skinText;
				}
			}
			bool isFlip = IsFilpGroup();
			Game.BussinessData.SpineData.SpineInfo spineData = EntityInfoManager.Instance.GetSpineData(modelId);
			// Defaults are used when no spine data exists. Later checks override earlier ones:
			// alpha gives 3000, a hero summon 2450, a main-UI monster 3000.
			int scale = 140;
			int queueOffset = 2100;
			if (spineData != null)
			{
				scale = spineData.scale;
				if (spineData.is_alpha == 1)
				{
					if (EntityInfoManager.Instance.CheckAlphaId(modelId))
					{
						isAlphaMat = true;
						queueOffset = 3000;
					}
				}
				if (setting.isHeroSummon)
				{
					queueOffset = 2450;
				}
				if (setting.isMainuiMonster)
				{
					queueOffset = 3000;
				}
			}
			// A nonzero scaleRatio scales and floors: 140 with 1.5 gives 210.
			if (setting.scaleRatio != 0)
			{
				scale = Mathf.FloorToInt(scale * setting.scaleRatio);
			}
			defaultQueue = queueOffset;
			int[] normalMatProp = new int[]
			{
				modelId,
				(isFlip ? 1 : 0),
				queueOffset,
				scale
			};
			Material mat = null;
			if (setting.isHeroSummon)
			{
				mat = FastTposeMaterialPool.Instance.Pop(VertDissMatPoolName);
			}
			else if (IsMainUIAnim() && Define.IS_ICEWORLD)
			{
				mat = FastTposeMaterialPool.Instance.Pop(VertFogMatPoolName);
			}
			else if(isAlphaMat)
			{
				mat = FastTposeMaterialPool.Instance.Pop(VertTransparentMatPoolName);
			}
			else
			{
				mat = FastTposeMaterialPool.Instance.Pop(VertMatPoolName);
			}
			if (mat == null)
			{
				if (setting.isHeroSummon)
				{
					mat = new Material(CSModelShaderManager.Instance.spineVertDissShader);
				}
				else if(IsMainUIAnim() && Define.IS_ICEWORLD)
				{
					mat = new Material(CSModelShaderManager.Instance.spineVertFogShader);
				}
				else if(isAlphaMat)
				{
					mat = new Material(CSModelShaderManager.Instance.spineVertTransparentShader);
				}
				else
				{
					mat = new Material(CSModelShaderManager.Instance.spineVertShader);
				}
			}
			MeshRenderer mr;
			Transform tr;
			MeshFilter mf;
			VerticesAnimation _vecAnim;
			Mesh m;
			if (isInPool)
			{
				LogicUtils.BuildSpineVerticesModelInPoolEx((tpose), normalMatProp, tex, mat, out mr, out tr, out mf, out _vecAnim, out m);
			}
			else
			{
				LogicUtils.BuildSpineVerticesModelEx((tpose), normalMatProp, mesh, tex, vecAnimNames, mat, out mr, out tr, out mf, out _vecAnim, out m);
			}
			renderer = mr;
			rendererTrans = tr;
			vecAnim = _vecAnim;
			npcMat = mat;
			
			npcMat.SetFloat(AddSpecAlphaStr, 0);
			
			if (IsMainUIAnim() && Define.IS_ICEWORLD)
			{
				UpdateMainUISceneMat();
			}
			renderer.enabled = true;
			if (setting.isHeroSummon)
			{
				mat.SetFloat("_Diss", 0);
				mat.SetFloat("_Soft", 0.55f);
			}
			if (modelId == 401002)
			{
				Vector3 goPos = tr.localPosition;
				tr.SetLocalPosition(0.03f, spineData.offset_y, goPos.z);
				mat.shader = CSModelShaderManager.Instance.spineMaskShader;
				// The mask material draws 10 below the queue offset, for example 2090 for 2100.
				mat.renderQueue = queueOffset - 10;
                // Model 401002 picks the extra skin modelId*10+k: in pvp k is 2 for group 2 and 1
                // otherwise; in cooperate, own group gives 1 (5 in scene 9914) and the other group
                // 2 (6); single guild challenge 4; scene 9912 3. The indexer throws if that skin
                // was not registered through exInfo2.
                if (BaseTpose.battleProxy.battleType == BattleDefine.BattleType.pvp)
				{
					if (setting.groupIndex != 0)
					{
						if (setting.groupIndex==2)
						{
                            mat.mainTexture = EntityInfoManager.Instance.dict[setting.modelId].skins[setting.modelId * 10 + 2];

                        }
						else
						{
                            mat.mainTexture = EntityInfoManager.Instance.dict[setting.modelId].skins[setting.modelId * 10 + 1];

                        }
                    }
				}
                else if (BaseTpose.battleProxy.battleType == BattleDefine.BattleType.cooperate)
                {

                    if (setting.groupIndex != 0)
					{
						if (setting.groupIndex== battlePvpProxy.groupIndex)
                        {
							if (battleProxy.config.scene_resource_id==9914)
							{
								mat.mainTexture = EntityInfoManager.Instance.dict[setting.modelId].skins[setting.modelId * 10 + 5];
							}
							else
							{
								mat.mainTexture = EntityInfoManager.Instance.dict[setting.modelId].skins[setting.modelId * 10 + 1];
							}
                        }
						else
						{
							if (battleProxy.config.scene_resource_id == 9914)
							{
								mat.mainTexture = EntityInfoManager.Instance.dict[setting.modelId].skins[setting.modelId * 10 + 6];

                            } else
							{
								mat.mainTexture = EntityInfoManager.Instance.dict[setting.modelId].skins[setting.modelId * 10 + 2];

                            }
						}
                    }
                }

				else if(BaseTpose.battleProxy.IsSingleGuildChallenge())
				{
					mat.mainTexture = EntityInfoManager.Instance.dict[setting.modelId].skins[setting.modelId * 10 + 4];
				}

				else if(BaseTpose.battleProxy.config.scene_resource_id==9912)
				{
					mat.mainTexture = EntityInfoManager.Instance.dict[setting.modelId].skins[setting.modelId * 10 + 3];

                }
				mat.SetTexture("_MaskTex", unitData.maskTexture);
				UpdateMatHitPercent(0);
			}
			else if (modelId == 401004)
			{
                Vector3 goPos = tr.localPosition;
                tr.SetLocalPosition(goPos.x, spineData.offset_y, goPos.z);
                mat.shader = CSModelShaderManager.Instance.spineMaskShader;
                mat.SetTexture("_MaskTex", unitData.maskTexture);
				UpdateMatHitPercent(0);
			}
			else
			{
				if (modelId == 107000)
				{
					Vector3 goPos = tr.localPosition;
					tr.SetLocalPosition(goPos.x, goPos.y, 1.6f);
				}
                else if (modelId == 101500)
                {
                    if (specAlpha)
                    {
						mat.SetFloat(AddSpecAlphaStr, 0.8f);
                    }
                }
                else
                {
                    Vector3 goPos = tr.localPosition;
                    tr.SetLocalPosition(goPos.x, spineData.offset_y, goPos.z);

                }
            }
            if (isFlip)
			{
				Vector3 pos = tr.localPosition;
				tr.SetLocalEulerAngles(0, 0, -180);
				tr.SetLocalPosition(pos.x, -pos.y, pos.z);
			}

			// A cached request wins. Otherwise models below 400000 loop an idle, 401002 plays
			// stand once only when stopped on another animation, and 501100 plays stand once.
			if (spineVerticesAnimCache!=null)
			{
				SpineVerticesAnimCache animCache = spineVerticesAnimCache;
				SetSpineVerticesAnim(animCache.animName, animCache.loop);
				spineVerticesAnimCache = null;
			}
			else if(modelId < 400000)
            {
				if (BattleDefine.isHeroSkillPreview)
                {
                    SetSpineVerticesAnim(defaultActionNameMainui, true);
                }
				else
				{
					switch (modelId)
					{
						case 108007:
						case 207400:
						case 217400:
							SetSpineVerticesAnim(specActionName, true);
							break;
						default:
							SetSpineVerticesAnim(defaultActionName, true);
							break;
					}
				}
            }
			else if (modelId == 401002)
			{
				if (_vecAnim.IsStop() && _vecAnim.GetCurrentAnimationName() != specActionName)
				{
					SetSpineVerticesAnim(specActionName, false);
				}
			}
			else if (modelId == 501100) 
			{
				SetSpineVerticesAnim(specActionName, false);
			}
			// With delayShow the material starts fully transparent; PlayDelayShow later fades it
			// in.
			if (setting.delayShow == true)
			{
				if (animAlphaDelayShow != null)
				{
					animAlphaDelayShow.Destroy();
					animAlphaDelayShow = null;
				}
				mat.SetFloat(SN_Alpha, 0);
			}

        }

        /// <summary>
        /// Applies only to vertex main-UI monsters in the ice world that are not stand units. The
        /// fog grey depends on the level id plus 10000, so level id 600001 gives 610001 and grey
        /// 0.9. The fog offset differs for wide screens. Exceptions are logged, not rethrown.
        /// </summary>
        public void UpdateMainUISceneMat()
		{
            try
            {
                if (npcMat == null)
                {
                    return;
                }
                EntityInfo eneityInfo = EntityInfoManager.Instance.dict[setting.modelId];
                if (!IsSpineVecAnim(eneityInfo))
                {
                    return;
                }
                if (!Define.IS_ICEWORLD)
                {
                    return;
                }
                if (!setting.isMainuiMonster)
                {
                    return;
                }
                if (setting.isMainUIStandUnit)
                {
                    return;
                }
                int level = BaseTpose.mainuiCtrl.GetLevelID() + 10000;
                if (level == 610001)
                {
                    tmpColor.r = 0.9f;
                    tmpColor.g = 0.9f;
                    tmpColor.b = 0.9f;
                }
                else if (level == 610002)
                {
                    tmpColor.r = 0.5f;
                    tmpColor.g = 0.39215f;
                    tmpColor.b = 0.5f;
                }
                else if (level == 610003)
                {
                    tmpColor.r = 0.65f;
                    tmpColor.g = 0.65f;
                    tmpColor.b = 0.65f;
                }
                else
                {
                    tmpColor.r = 0.6f;
                    tmpColor.g = 0.6f;
                    tmpColor.b = 0.6f;
                }
                npcMat.SetColor("_FogGrey", tmpColor);
                npcMat.SetFloat("_FogFar", 0.4f);
                if (!BaseUtils.IsWideScreen())
                {
                    npcMat.SetFloat("_FogOffset", -69.5f);
                }
                else
                {
                    npcMat.SetFloat("_FogOffset", -70.2f);
                }
            }
            catch (Exception error)
            {
                PrintUtils.LogErrorFormat("UnitTpose出现异常:[message:{0}][stack:{1}]", error.Message, error.StackTrace);
            }
        }

		private void PlayDelayValueCallback(float value)
		{
			npcMat.SetFloat(SN_Alpha, value);
		}

        /// <summary>
        /// Starts the unit 1.3 higher, 0.15 taller, transparent, with a flattened shadow. After a
        /// 0.15 s delay it runs in parallel: alpha 0 to 1 over 0.1 s, move down over 0.15 s,
        /// stretch back with easeOutBack over 0.4 s, shadow back over 0.05 s. Nothing happens
        /// without npcMat.
        /// </summary>
        public void PlayDelayShow(Transform shadowSprite)
		{
			if (npcMat != null)
			{
				Vector3 pos = rendererTrans.localPosition;
				Vector3 scale = rendererTrans.localScale;
				Vector3 shadowScale = shadowSprite.localScale;

                shadowSprite.SetLocalScale(shadowScale.x, 0, shadowScale.z);
				npcMat.SetFloat(SN_Alpha, 0);

                rendererTrans.SetLocalPosition(pos.x, pos.y + 1.3f, pos.z);
                rendererTrans.SetLocalScale(scale.x, scale.y + 0.15f, scale.z);
                
				var delayAnim = new CSDelayTween(0.15f); 
				var dealyToFloatTween = new CSToFloatValueTween(0, 1f, 0.10f, PlayDelayValueCallback);
				var moveAnim = new CSMoveLocalYTween(rendererTrans, pos.y, 0.15f);
				var moveScaleY = new CSScaleYTween(rendererTrans, scale.y, 0.4f);
				moveScaleY.SetEase(LeanTweenType.easeOutBack);
				var shadowScaleAnim = new CSScaleYTween(shadowSprite, shadowScale.y, 0.05f);
				var parrallelAnim = new CSParallelTween(new CSLeanBase[] {dealyToFloatTween, moveAnim, moveScaleY,shadowScaleAnim });
				animAlphaDelayShow = new CSSequenceTween(delayAnim, parrallelAnim);
				animAlphaDelayShow.Play();

            }
		}

		/// <summary>
		/// Spine units and vertex units with a built vecAnim get a 0.8 s flash peaking at 0.5; GPU
		/// units are not included.
		/// </summary>
		public override void SetHitTime()
		{
			EntityInfo unitData = EntityInfoManager.Instance.dict[setting.modelId];
			if (IsSpine(unitData) || (IsSpineVecAnim(unitData) && vecAnim != null))
			{
				hitAttackTime = 0.8f;
				hitMaxAttackTime = 0.8f;
				hitAttackColorRate = 0.5f;
			}
		}

        /// <summary>
        /// Same condition as SetHitTime, because &amp;&amp; binds before ||; a boss hit lasts 1.6 s
        /// with a peak of 0.8.
        /// </summary>
        public override void SetBossHitTime()
        {
            EntityInfo unitData = EntityInfoManager.Instance.dict[setting.modelId];
            if (IsSpine(unitData) || IsSpineVecAnim(unitData) && vecAnim != null)
            {
                hitAttackTime = 1.6f;
                hitMaxAttackTime = 1.6f;
                hitAttackColorRate = 0.8f;
            }
        }

        /// <summary>
        /// The percent is written before the 0.05 decrement, independent of frame time: 0.8 at rate
        /// 0.5 writes 0.5, then 0.46875 and so on, reaching 0 after about 16 calls. After that
        /// every call writes 0 again.
        /// </summary>
        public override void UpdateHitTime()
		{
			EntityInfo unitData = EntityInfoManager.Instance.dict[setting.modelId];
			if (IsSpine(unitData) || IsSpineVecAnim(unitData) && vecAnim != null)
			{
				if(npcMat != null)
				{
					if (hitAttackTime > 0)
					{
						UpdateMatHitPercent(hitAttackTime / hitMaxAttackTime * hitAttackColorRate);
						hitAttackTime -= 0.05f;
						if (hitAttackTime < 0)
						{
							hitAttackTime = 0;
						}
					}
					else
					{
						UpdateMatHitPercent(0);
					}
				}
			}
		}

		/// <summary>
		/// Outside a finished build the values are only stored.
		/// </summary>
		public void SetLockCell(bool lockCell1, int cellGrid1, bool showAnim)
		{
			lockCell = lockCell1;
			cellGrid = cellGrid1;
			showCellAnim = showAnim;
			if (loaded)
			{
				UpdateLockCellMat();
			}
		}

		/// <summary>
		/// Only vertex units react. Models 206000 and 216000 ignore move_down, stand_down, move and
		/// stand and keep their current clip. Before vecAnim exists only the name and loop flag are
		/// cached.
		/// </summary>
		public override void SetSpineVerticesAnim(string animName, bool loop, int frame = 0)
		{
			EntityInfo unitData = EntityInfoManager.Instance.dict[setting.modelId];
			if (IsSpineVecAnim(unitData))
			{
				if (vecAnim != null)
				{
                    if (setting.modelId == 206000 || setting.modelId == 216000)
                    {
                        if (animName == defaultActionName || animName == defaultActionNameMainui || animName == "move" || animName == specActionName)
                        {

                        }
                        else
                        {
							vecAnim.Play(animName, frame, loop);
						}
                    }
                    else
                    {
                        vecAnim.Play(animName, frame, loop);
                    }
				}
				else
				{
					spineVerticesAnimCache = new SpineVerticesAnimCache();
					spineVerticesAnimCache.animName = animName;
					spineVerticesAnimCache.loop = loop;
				}
			}
		}

		/// <summary>
		/// Vertex units change their animator speed, Spine units the state time scale, and GPU
		/// units the shader speed through mpb.
		/// </summary>
		public override void SetSpeed(float speed)
		{
			EntityInfo unitData = EntityInfoManager.Instance.dict[setting.modelId];

			if (IsSpineVecAnim(unitData) && vecAnim != null)
			{
				vecAnim.SetSpeed(speed);
			}
			else if (IsSpine(unitData))
			{
				if (skeletonAnimationState != null)
				{
					skeletonAnimationState.TimeScale = speed;
				}
			}
			else if (IsGPUAnim(unitData) && renderer != null)
			{
                if (mpb == null)
                {
                    mpb = new MaterialPropertyBlock();
                }
                mpb.SetFloat(GPU_ANIM_SPEED, speed);
                renderer.SetPropertyBlock(mpb);
            }

		}

		public void UpdateCellTexture()
		{
		}

		public void ChangeCellSkin(bool isChange)
		{
		}

		public void CleanCellAnim()
		{
			RemoveCellAnim();
		}

		/// <summary>
		/// Restores full skeleton updates for Spine units that UpdateLockCellMat froze, and shows
		/// the renderer.
		/// </summary>
		public void ShowCellRender()
		{
			EntityInfo unitData = EntityInfoManager.Instance.dict[setting.modelId];
			if (IsSpine(unitData))
			{
				skeletonAnimation.UpdateMode = Spine.Unity.UpdateMode.FullUpdate;
			}
			renderer.enabled = true;
		}

		/// <summary>
		/// The default mix is 0.2 s, 1 s for model 301900 running, and 0 when notmix is set. For
		/// ids 50001 to 50199 a Spine model plays the name only if its skeleton has it; other
		/// models in that range play nothing.
		/// </summary>
		public override void SetSpineAnimation(string animName, bool loop, bool notmix = false)
		{
			if (skeletonAnimationState != null)
			{
				float mix = 0;
                if (!notmix)
                {
                    if (setting.modelId == 301900 && animName == "run")
                    {
                        mix = 1f;
                    }
                    else
                    {
                        mix = 0.2f;
                    }
                }
                if (skeletonAnimationState.Data != null)
				{
					skeletonAnimationState.Data.DefaultMix = mix;
				}

				if (setting.modelId > 50000 && setting.modelId < 50200)
				{
					var unitData = EntityInfoManager.Instance.dict[setting.modelId];
					if (IsSpine(unitData))
					{
						var animationNames = CustomUnityUtils.GetSpineAnimationNames(skeletonAnimation);
						for (var i = 0; i < animationNames.Length; i++)
						{
							var name = animationNames[i];
							if (animName != name)
							{
								continue;
							}
							skeletonAnimationState.SetAnimationByName(0, animName, loop);
							return;
						}
						return;
					}
				}
				else
				{
					skeletonAnimationState.SetAnimationByName(0, animName, loop);
				}
			}
		}

		/// <summary>
		/// Locking freezes Spine skeleton updates. Unlocking with showCellAnim shows the renderer,
		/// plays the open-cell effect and, on the player's own grid, a sound; in that branch the
		/// update mode stays frozen until ShowCellRender.
		/// </summary>
		public void UpdateLockCellMat()
		{
			EntityInfo unitData = EntityInfoManager.Instance.dict[setting.modelId];
			if (lockCell)
			{
				if (IsSpine(unitData))
				{
					skeletonAnimation.UpdateMode = Spine.Unity.UpdateMode.Nothing;
				}
			}
			else
			{
				RemoveCellAnim();
				if (showCellAnim)
				{
					renderer.enabled = true;
					MapEffect.Instance.ShowOpenCellEffect(groupIndex, cellGrid);
					if (BattleUtils.IsMyGrid(cellGrid))
					{
						CSSoundManager.Instance.PlaySkill(20002);
					}
				}
				else
				{
					if (IsSpine(unitData))
					{
						skeletonAnimation.UpdateMode = Spine.Unity.UpdateMode.FullUpdate;
					}
					renderer.enabled = true;
				}
			}
		}

		/// <summary>
		/// true shows the exInfo1 texture and false the base skin; without a material nothing
		/// changes.
		/// </summary>
		public void ChangeSkin(bool isChange)
		{
			if (npcMat == null)
				return;
			if (isChange)
			{
				npcMat.mainTexture = exInfo1Skin;
			}
			else
			{
				npcMat.mainTexture = skin;
			}
		}

		/// <summary>
		/// Only model 401002 counts as a cell item.
		/// </summary>
		public bool IsCellItem()
		{
			return setting.modelId == 401002;
		}

		/// <summary>
		/// Common cells take the alpha through the SpriteRenderer colour. Spine units play hit once
		/// and set the shader alpha. Other units are left unchanged.
		/// </summary>
		public void ChangeRendererAlpha(float value)
		{
			if (npcMat == null)
			{
				return;
			}
			if (EntityInfoManager.Instance.IsCommonCell(setting.modelId))
			{
				((SpriteRenderer)renderer).color = new Color(1, 1, 1, value);
			}
			else
			{
				EntityInfo unitData = EntityInfoManager.Instance.dict[setting.modelId];
				if (npcMat != null && IsSpine(unitData))
				{
					SetSpineAnimation(AnimName_Hit, false);
					npcMat.SetFloat(SN_Alpha, value);
				}
			}
		}

		public void TposeComplete()
		{
			if (callBack == null)
				return;
			TposeResult result = new TposeResult();
			result.tpose = tpose;
			result.animator = animator;
			result.mat = npcMat;
            callBack(result, args);
		}

		public override bool IsLoaded()
		{
			return loaded;
		}

		public void OnReset()
		{
		}

		/// <summary>
		/// Only stores the setting and callback; nothing loads until Load is called.
		/// </summary>
		public static UnitTpose Create(TposeSetting setting, System.Action<TposeResult, TposeCreateElement> callBack, TposeCreateElement args = null)
		{
			UnitTpose tpose = new UnitTpose();
			tpose.groupIndex = setting.groupIndex;
			tpose.callBack = callBack;
			tpose.setting = setting;
			tpose.args = args;
			return tpose;
		}

		public override void ShowShake()
		{
			EntityInfo unitData = EntityInfoManager.Instance.dict[setting.modelId];
			if (IsSpine(unitData))
			{
				SetSpineAnimation(AnimName_Hit, false);
			}
			
		}

		/// <summary>
		/// Replaces any pending timer; when it fires, PlayNextAnim removes it, so each call plays
		/// the animation once, looping.
		/// </summary>
		public override void SetNextLoopAnimation(string animName, float nextTime)
		{
			RemoveSceneStrategyTimer();
			Action<object> callback = (obj) => {
				PlayNextAnim(animName);
			};
            sceneStrategyTimer = TimerManager.Instance.AddTimer(1, nextTime, callback);
		}

		private void PlayNextAnim(string animName)
		{
			RemoveSceneStrategyTimer();
			EntityInfo unitData = EntityInfoManager.Instance.dict[setting.modelId];
			if (IsSpine(unitData))
			{
				SetSpineAnimation(animName, true);
			}
			else if (IsSpineVecAnim(unitData))
			{
				SetSpineVerticesAnim(animName, true);
			}
		}

		private void RemoveSceneStrategyTimer()
		{
			if (sceneStrategyTimer != null)
			{
                TimerManager.Instance.RemoveTimer(sceneStrategyTimer);
				sceneStrategyTimer = null;
			}
		}

		/// <summary>
		/// Plays action2 once and schedules PlaySpineLoopAnimation after 9 s; that one loops
		/// action1 and schedules this method again after 50 s, so the two alternate.
		/// </summary>
		private void PlayNextSpineLoopAnimation(object obj)
		{
			RemoveSceneStrategyTimer();
            sceneStrategyTimer = TimerManager.Instance.AddTimer(1, 9f, PlaySpineLoopAnimation);
			SetSpineAnimation("action2", false);
		}

		private void PlaySpineLoopAnimation(object obj = null)
		{
			RemoveSceneStrategyTimer();
            sceneStrategyTimer = TimerManager.Instance.AddTimer(1, 50f, PlayNextSpineLoopAnimation);
			SetSpineAnimation("action1", true);
		}

		public void CanNotUpStarColor()
		{
		}

		public void CancelUpStarColor()
		{
		}

		/// <summary>
		/// Skipped in hero skill preview. Spine units with a texture get a red, semi-transparent
		/// outline material 4 wide. The child shares the renderer's mesh and is parented with
		/// worldPositionStays false, so its local zero rotation, unit scale and z 0.1 are kept
		/// relative to the renderer.
		/// </summary>
		public void SetOutline()
		{
            if (BattleDefine.isHeroSkillPreview)
            {
                return;
            }
            EntityInfo unitData = EntityInfoManager.Instance.dict[setting.modelId];
			if (IsSpine(unitData))
			{
				if (unitData.spineTexture != null)
				{
					outLineMat = new Material(CSModelShaderManager.Instance.spineOutLineShader);
					outLineMat.mainTexture = unitData.spineTexture;
					outLineMat.SetFloat("_OutlineWidth",4f);
					outLineMat.SetInt("_OutlineReferenceTexWidth", 256);
					outLineMat.SetColor("_OutlineColor", new Color(0.9529412f, 0.24705882f, 0.21960784f, 0.6313726f));
				}
			}
			if (outlineObj == null)
			{
				GameObject _outlineObj = new GameObject("OutLine");
				MeshRenderer _meshRenderer = _outlineObj.AddComponent<MeshRenderer>();
                var _meshFilter = _outlineObj.AddComponent<MeshFilter>();
                _meshFilter.sharedMesh = rendererTrans.GetComponent<MeshFilter>().sharedMesh;
                _meshRenderer.sharedMaterial = outLineMat;
				var _meshTransform = _outlineObj.transform;
				_meshTransform.localScale = Vector3.one;

				_meshTransform.localEulerAngles = Vector3.zero;
				_meshTransform.localPosition = new Vector3(0f, 0f, 0.1f);
                
				_meshTransform.SetParent(rendererTrans, false);
                outlineObj = _outlineObj;
            }
		}

        /// <summary>
        /// Only vertex animation reports a name; other modes return an empty string.
        /// </summary>
        public override string GetCurrentAnimationName()
        {
            string curAnimName = "";
            if (vecAnim != null)
            {
                curAnimName = vecAnim.GetCurrentAnimationName();
            }
            return curAnimName;
        }

        public override int GetCurrentAnimationFrame()
        {
            int curFrame = 0;
            if (vecAnim != null)
            {
                curFrame = vecAnim.GetCurrentAnimationFrame();
            }
            return curFrame;
        }


        public override void SetLoadedCallback(System.Action callBack)
        {
            loadedCallback = callBack;
        }

        public override void UpdateVenomStatMat(bool flag)
        {
        }
        /// <summary>
        /// Negates modelScaleX. GPU units send _Hor as 1 when the new value is positive (0.14 to
        /// -0.14 sends 0), while other units mirror the renderer's x scale.
        /// </summary>
        public void SetFlip()
        {
            EntityInfo unitData;
            if (!EntityInfoManager.Instance.dict.TryGetValue(setting.modelId, out unitData))
            {
                return;
            }
            modelScaleX = -modelScaleX;
            if (IsGPUAnim(unitData))
            {
                if (renderer != null)
                {
                    if (mpb == null)
                    {
                        mpb = new MaterialPropertyBlock();
                    }
                    mpb.SetFloat(GPU_ANIM_HOR, modelScaleX > 0 ? 1 : 0);
                    renderer.SetPropertyBlock(mpb);
                }
            }
            else
            {
                Vector3 scale = rendererTrans.localScale;
                rendererTrans.SetLocalScale(-scale.x, scale.y, scale.z);
            }
        }

        /// <summary>
        /// Packs the current Time.time as start time, the loop flag and the clip's frame range, and
        /// resets speed to 1. Unknown clip names are ignored. Before the renderer exists the
        /// request is cached.
        /// </summary>
        public override void SetSpineGPUAnim(string animName, bool loop)
        {
            EntityInfo unitData = EntityInfoManager.Instance.dict[setting.modelId];
            if (IsGPUAnim(unitData))
            {
                if (renderer != null)
                {
                    FrameStartEnd frame;
                    if (unitData.gpuFrames.TryGetValue(animName, out frame))
                    {
                        if (mpb == null)
                        {
                            mpb = new MaterialPropertyBlock();
                        }
                        tempVec4.x = Time.time;
                        tempVec4.y = (loop ? 1 : 0);
                        tempVec4.z = frame.start;
                        tempVec4.w = frame.end;
                        mpb.SetVector(GPU_ANIM_SETTING, tempVec4);
                        mpb.SetFloat(GPU_ANIM_SPEED, 1);
                        renderer.SetPropertyBlock(mpb);
                    }
                }
                else
                {
                    spineVerticesAnimCache = new SpineVerticesAnimCache();
                    spineVerticesAnimCache.animName = animName;
                    spineVerticesAnimCache.loop = loop;
                }
            }
        }

        public override bool IsMainUIAnim()
        {
	        return setting.isMainuiMonster && !setting.isMainUIStandUnit;
        }
		/// <summary>
		/// The first instance takes the GPU prefab from the loader under templateRootNode and
		/// caches its mesh and material on EntityInfo, so all instances share that material.
		/// Per-instance ice, hit, speed and animation values go through mpb. The queue stays 2100,
		/// and a cached or default animation starts at the end.
		/// </summary>
		private void BuildSpineGPUTpose()
		{
			EntityInfo unitData = EntityInfoManager.Instance.dict[setting.modelId];
			if (unitData.gpuBaseObject == null)
			{
                if (assetLoader == null)
				{
					return;
				}
                unitData.gpuBaseObject = (GameObject)assetLoader.Pop(modelPath, BattleDefine.templateRootNode);
                if (unitData.gpuBaseObject != null)
				{
					unitData.gpuMesh = unitData.gpuBaseObject.GetComponent<MeshFilter>().sharedMesh;
					unitData.gpuMat = unitData.gpuBaseObject.GetComponent<MeshRenderer>().sharedMaterial;
				}
			}
			if (tpose == null)
			{
                tpose = AssetMgrProxy.Instance.CloneGameObject(BattleDefine.CommonVert, false);
				tpose.name = setting.modelId.ToString();
			}
			transform = tpose.transform;
            autoReleaser = tpose.GetAssetAutoReleaserComponent();

            hitAttackTime = 0;

			int modelId = setting.modelId;

			Texture tex = unitData.spineTexture;
			if (unitData.spineTexture == null)
			{
				if (assetLoader == null)
				{
					return;
				}
				string path = string.Format("Unit/{0}/{0}.png", modelId);
				AssetMgrProxy.Instance.IncreaseReferenceCount(path);
                tex = (Texture)assetLoader.Pop(path);
                unitData.spineTexture = tex;
				if (int.TryParse(unitData.exInfo2, out int n) && n > 0)
				{
					for (int i = 1; i < n + 1; i++)
					{
						int skinId = setting.modelId * 10 + i;
						string texPath = string.Format("Unit/{0}/{1}.png", setting.modelId, skinId);
						AssetMgrProxy.Instance.IncreaseReferenceCount(texPath);
						Texture texture = (Texture)assetLoader.Pop(texPath);
						if (!unitData.skins.TryGetValue(skinId, out Texture skinText))
						{
							unitData.skins.Add(skinId, texture);
						}
					}
				}
			}
			if (setting.skinId != modelId)
			{
				if (unitData.skins.TryGetValue(setting.skinId, out var skinText))
				{
					tex = skinText;
				}
			}
			bool isFlip = IsFilpGroup();
			
		
			
			Game.BussinessData.SpineData.SpineInfo spineData = EntityInfoManager.Instance.GetSpineData(modelId);
			int scale = 140;
			int queueOffset = 2100;
			if (spineData != null)
			{
				scale = spineData.scale;
			}
			if (setting.scaleRatio != 0)
			{
				scale = Mathf.FloorToInt(scale * setting.scaleRatio);
			}
			defaultQueue = queueOffset;
			Material mat = unitData.gpuMat;

			tpose.GetComponentInChildren<MeshFilter>().sharedMesh = unitData.gpuMesh;
            MeshRenderer _renderer = tpose.GetComponentInChildren<MeshRenderer>();
            _renderer.sharedMaterial = mat;

            if (mpb == null)
            {
                mpb = new MaterialPropertyBlock();
            }

            mat.mainTexture = tex;
			Transform _rendererTrans = _renderer.transform;
			_rendererTrans.localScale = new Vector3(scale * 0.001f, scale * 0.001f, 1);
			_rendererTrans.localEulerAngles = new Vector3(0, (isFlip ? 180 : 0), 0);
			if (!tpose.activeSelf)
			{
				tpose.SetActive(true);
			}
            renderer = _renderer;
			rendererTrans = _rendererTrans;
			npcMat = mat;
            mpb.SetFloat(MAT_GPU_ISICE, 0);
            mpb.SetFloat(MAT_COMMON_HITPERCENT, 0);
            _renderer.SetPropertyBlock(mpb);
            _renderer.enabled = true;

			if (modelId == 107000)
			{
				Vector3 goPos = _rendererTrans.localPosition;
				_rendererTrans.SetLocalPosition(goPos.x, goPos.y, 1.6f);
			}
			else
			{
				Vector3 goPos = _rendererTrans.localPosition;
				_rendererTrans.SetLocalPosition(goPos.x, spineData.offset_y, goPos.z);
			}
			if (isFlip)
			{
				Vector3 pos = _rendererTrans.localPosition;
				_rendererTrans.SetLocalEulerAngles(0, 0, -180);
				_rendererTrans.SetLocalPosition(pos.x, -pos.y, pos.z);
			}
			if (spineVerticesAnimCache != null)
			{
				SpineVerticesAnimCache animCache = spineVerticesAnimCache;
				SetSpineGPUAnim(animCache.animName, animCache.loop);
				spineVerticesAnimCache = null;
			}
			else
			{
				if (modelId == 108007)
				{
					SetSpineGPUAnim(specActionName, true);
				}
				else
				{
					SetSpineGPUAnim(defaultActionName, true);
				}
			}
        }

		/// <summary>
		/// GPU units write the value through mpb, other units on npcMat; an unknown model id
		/// changes nothing.
		/// </summary>
		public void UpdateMatHitPercent(float hitPercent)
		{
			if (EntityInfoManager.Instance.dict.TryGetValue(setting.modelId, out EntityInfo unitData))
			{
                if (IsGPUAnim(unitData))
                {
                    if (renderer != null)
                    {
                        if (mpb == null)
                        {
                            mpb = new MaterialPropertyBlock();
                        }
                        mpb.SetFloat(MAT_COMMON_HITPERCENT, hitPercent);
                        renderer.SetPropertyBlock(mpb);
                    }
                }
                else if (npcMat != null)
                {
                    npcMat.SetFloat(MAT_COMMON_HITPERCENT, hitPercent);
                }
            }
		}
        /// <summary>
        /// GPU units set the ice flag; others brighten toward the colour (85, 185, 255)/255 at
        /// intensity 0.4 and brightness 0.9.
        /// </summary>
        public void SetMatIce(EntityInfo eneityInfo)
        {
            if (!isIce)
            {
                Color iceColor = new Color(85f / 255f, 185f / 255f, 1f, 1f);
                if (IsGPUAnim(eneityInfo))
                {
                    if (renderer != null)
                    {
                        if (mpb == null)
                        {
                            mpb = new MaterialPropertyBlock();
                        }
                        mpb.SetFloat(MAT_GPU_ISICE, 1);
                        renderer.SetPropertyBlock(mpb);
                    }
				}
                else if (npcMat != null)
                {
                    npcMat.SetFloat(MAT_COMMON_ADDINS, 0.4f);
                    npcMat.SetFloat(MAT_COMMON_ALLBRIGHTNESS, 0.9f);
                    npcMat.SetColor(MAT_COMMON_ADDCOLOR, iceColor);
                }
                isIce = true;
            }
        }
        /// <summary>
        /// Reverses SetMatIce: add intensity 0, brightness 1, black add colour.
        /// </summary>
        public void CancalMatIce(EntityInfo eneityInfo)
        {
            if (isIce)
            {
                Color iceColor = new Color(0, 0, 0,1f);
                if (IsGPUAnim(eneityInfo))
                {
                    if (renderer != null)
                    {
                        if (mpb == null)
                        {
                            mpb = new MaterialPropertyBlock();
                        }
                        mpb.SetFloat(MAT_GPU_ISICE, 0);
                        renderer.SetPropertyBlock(mpb);
                    }
                }
                else if (npcMat != null)
                {
                    npcMat.SetFloat(MAT_COMMON_ADDINS, 0);
                    npcMat.SetFloat(MAT_COMMON_ALLBRIGHTNESS, 1);
                    npcMat.SetColor(MAT_COMMON_ADDCOLOR, iceColor);
                }
                isIce = false;
            }
        }

        private void PlaySpecAlphaValueCallback(float value)
        {
			if (npcMat == null)
			{
				return;
			}
            npcMat.SetFloat(AddSpecAlphaStr, value);
        }
        /// <summary>
        /// The flag is always stored, but only model 101500 with a built material animates: 0 to
        /// 0.8 over 0.3 s, or back. Any running fade is destroyed first.
        /// </summary>
        public override void SetSpecAlpha(bool flag)
        {
	        specAlpha = flag;
	        if (setting.modelId != 101500)
	        {
		        return;
	        }
	        if (npcMat == null)
	        {
		        return;
	        }
	        RemoveSpecAlphaAnim();
	        if (specAlpha)
	        {
		        specAlphaAnim = new CSToFloatValueTween(0, 0.8f, 0.3f, PlaySpecAlphaValueCallback);
		        specAlphaAnim.Play();
	        }
	        else
	        {
                specAlphaAnim = new CSToFloatValueTween(0.8f, 0, 0.3f, PlaySpecAlphaValueCallback);
                specAlphaAnim.Play();
	        }
        }
        private void RemoveSpecAlphaAnim()
        {
	        if (specAlphaAnim != null)
	        {
		        specAlphaAnim.Destroy();
		        specAlphaAnim = null;
	        }
        }

        public override int GetModelId()
        {
	        return setting.modelId;
        }
	}
}
