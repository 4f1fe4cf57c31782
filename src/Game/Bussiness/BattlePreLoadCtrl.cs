/*
 * Preloads the shared battle assets and builds the battle object tree in two phases, and tears
 * both down again. LoadCache appends asset paths to BattleDefine.assetList and hands them to a
 * batch loader kept in BattleProxy.rootLoader. Each finished file calls UpdateDownloadProgress.
 * When the batch completes, OnDownloadCompleted queues setup steps in aryLoadFunc; these pop the
 * loaded assets, wire nodes into the static BattleDefine and CSBattleDefine fields, and start
 * async effect loads. A timer calls Update, which runs one step per firing until the queue is
 * empty and isComplete is set. __delete destroys the tree, releases the loader and drops the
 * texture reference counts that the steps took.
 */
using System;
using System.Collections.Generic;
using Game;
using Game.Asset;
using Game.BussinessData;
using Game.Logic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using Object = UnityEngine.Object;
using TweenSettingsExtensions = DG.Tweening.TweenSettingsExtensions;

namespace Game.Bussiness
{


    public partial class BattlePreLoadCtrl : Controller
    {

        /// <summary>
        /// Guards LoadCache. It is set before the try block, so while it stays true, later calls
        /// return at once, even if the first call threw partway through.
        /// </summary>
        public bool isPreLoad = false;

        /// <summary>
        /// Timer that drives Update. Update removes it and sets it to null once the step queue is
        /// empty, so a non-null value means setup steps are still pending.
        /// </summary>
        private TimerAction timer;

        /// <summary>
        /// Set by Update only after every queued setup step has run. LoadCache resets it to false
        /// when it starts.
        /// </summary>
        public bool isComplete = false;

        public bool isLoaded = false;

        public Action loadComplete;

        /// <summary>
        /// Number of elements handed to the batch loader, read from BattleDefine.assetList.Count
        /// after every path is appended. It is the cap in UpdateDownloadProgress and the divisor in
        /// GetDownloadProgress, and it is 0 until LoadCache runs.
        /// </summary>
        private int total;

        /// <summary>
        /// Instance popped from Effect/Unit/500000.prefab in f5. It is moved to y 1000 and marked
        /// DontDestroyOnLoad.
        /// </summary>
        private GameObject effectInit;

        /// <summary>
        /// Count of per-element load callbacks received so far, clamped to total.
        /// </summary>
        public int downloadProgress = 0;

        /// <summary>
        /// Number of setup steps Update has already run. OnDownloadCompleted resets it to 0 before
        /// building the queue.
        /// </summary>
        public int loadingProgress = 0;

        /// <summary>
        /// Fixed when the queue is built. It is 19 when Define.USE_RUNTIME_LEVELGATE is false and 8
        /// otherwise.
        /// </summary>
        public int maxLoadingProgress;

        AssetBatchLoader rootLoader;

        /// <summary>
        /// Field initializers run when the controller is constructed, so GameContext must already
        /// hold its main camera then. Later changes to GameContext are not seen here. This camera
        /// becomes the entity camera, the battle canvas camera and the fly text camera.
        /// </summary>
        Camera mainCamera = GameContext.GetInstance().MainCamera;
        /// <summary>
        /// Also read at construction. Its Canvas supplies the shader channels copied onto the
        /// battle canvas, and its transform parents the UI-space effects built in f6.
        /// </summary>
        GameObject canvasContainer = GameContext.GetInstance().CanvasContainer;

        /// <summary>
        /// Each id names a child under baseRes spine/&lt;id&gt; whose RawImage texture f5 stores as
        /// that unit's maskTexture. Each id must therefore also be a key of
        /// EntityInfoManager.Instance.dict.
        /// </summary>
        int[] spineMaskIds = new int[]{ 401002, 401004, 401005, 401006, 401007 };

        /// <summary>
        /// Paired by index with blueBoxEffectIds. The f6 loop reads indexes 0 to 4 of both arrays,
        /// so each needs at least five entries.
        /// </summary>
        int[] goldBoxEffectIds = new int[]{ 410123, 410125, 410127, 410128, 410131 };

        int[] blueBoxEffectIds = new int[]{ 410124, 410126, 410129, 410130, 410132 };

        /// <summary>
        /// Queue of setup steps. Update runs the head entry and then removes it, so the order in
        /// which OnDownloadCompleted adds steps is the order in which they run.
        /// </summary>
        public List<System.Action> aryLoadFunc = new List<System.Action>();

        public BattlePreLoadCtrl(Facade facade) : base(facade) { }

        public override void OnLuaReload()
        {
        }

        /// <summary>
        /// Delegates to the reload hook, so anything placed in OnLuaReload also runs on first
        /// initialization. The hook body is empty.
        /// </summary>
        public override void OnInitialize()
        {
            OnLuaReload();
        }

        /// <summary>
        /// Undoes what LoadCache and the setup steps built. It clears the CSBattleDefine mirrors
        /// first, then the panels, each found node, the root and the cached references, then the
        /// loader, and last the texture reference counts. Unity's Destroy takes effect only after
        /// the current frame's update, so each field is nulled right away; otherwise later null
        /// checks would still see the objects.
        /// </summary>
        protected override void __delete()
        {
            PrintUtils.LogColor("BattlePreLoadCtrl.__delete");

            // These five copies point into the same tree as the BattleDefine fields destroyed
            // below. They are dropped so that nothing reads them through CSBattleDefine after
            // teardown.
            CSBattleDefine.unitBound = null;
            CSBattleDefine.emptyBound = null;
            CSBattleDefine.emptyNode1 = null;
            CSBattleDefine.entityNode1 = null;
            CSBattleDefine.entityNode2 = null;

            // The panels were created in LoadCache. Each is torn down through its own Destroy and
            // nulled, so the next LoadCache creates fresh panels and rebuilds their caches.
            if(BattleDefine.mainPanel != null)
            {
                BattleDefine.mainPanel.Destroy();
                BattleDefine.mainPanel = null;
            }
            if(BattleDefine.mainMiniPanel != null)
            {
                BattleDefine.mainMiniPanel.Destroy();
                BattleDefine.mainMiniPanel = null;
            }

            // Every node that f2 found under the root is destroyed and nulled on its own. The root
            // itself is destroyed after all of them.
            if(BattleDefine.emptyNode1 != null)
            {
                GameObject.Destroy(BattleDefine.emptyNode1.gameObject);
                BattleDefine.emptyNode1 = null;
            }
            if(BattleDefine.emptyNode2 != null)
            {
                GameObject.Destroy(BattleDefine.emptyNode2.gameObject);
                BattleDefine.emptyNode2 = null;
            }

            if(BattleDefine.emptyNode3 != null)
            {
                GameObject.Destroy(BattleDefine.emptyNode3.gameObject);
                BattleDefine.emptyNode3 = null;
            }

            if(BattleDefine.emptyNode4 != null)
            {
                GameObject.Destroy(BattleDefine.emptyNode4.gameObject);
                BattleDefine.emptyNode4 = null;
            }
            if(BattleDefine.emptyNode5 != null)
            {
                GameObject.Destroy(BattleDefine.emptyNode5.gameObject);
                BattleDefine.emptyNode5 = null;
            }

            if(BattleDefine.emptyEffectNode1 != null)
            {
                GameObject.Destroy(BattleDefine.emptyEffectNode1.gameObject);
                BattleDefine.emptyEffectNode1 = null;
            }

            if(BattleDefine.emptyEffectNode2 != null)
            {
                GameObject.Destroy(BattleDefine.emptyEffectNode2.gameObject);
                BattleDefine.emptyEffectNode2 = null;
            }
            if(BattleDefine.emptyEffectNode3 != null)
            {
                GameObject.Destroy(BattleDefine.emptyEffectNode3.gameObject);
                BattleDefine.emptyEffectNode3 = null;
            }

            if(BattleDefine.emptyEffectNode4 != null)
            {
                GameObject.Destroy(BattleDefine.emptyEffectNode4.gameObject);
                BattleDefine.emptyEffectNode4 = null;
            }
            if(BattleDefine.emptyEffectNode5 != null)
            {
                GameObject.Destroy(BattleDefine.emptyEffectNode5.gameObject);
                BattleDefine.emptyEffectNode5 = null;
            }

            if(BattleDefine.mapRootNode != null)
            {
                GameObject.Destroy(BattleDefine.mapRootNode.gameObject);
                BattleDefine.mapRootNode = null;
            }

            if(BattleDefine.entityNode1 != null)
            {
                GameObject.Destroy(BattleDefine.entityNode1.gameObject);
                BattleDefine.entityNode1 = null;
            }
            if(BattleDefine.entityNode2 != null)
            {
                GameObject.Destroy(BattleDefine.entityNode2.gameObject);
                BattleDefine.entityNode2 = null;
            }

            if(BattleDefine.templateRootNode != null)
            {
                GameObject.Destroy(BattleDefine.templateRootNode.gameObject);
                BattleDefine.templateRootNode = null;
            }

            if(BattleDefine.mapEffectNode1 != null)
            {
                GameObject.Destroy(BattleDefine.mapEffectNode1.gameObject);
                BattleDefine.mapEffectNode1 = null;
            }
            if(BattleDefine.mapEffectNode2 != null)
            {
                GameObject.Destroy(BattleDefine.mapEffectNode2.gameObject);
                BattleDefine.mapEffectNode2 = null;
            }

            if(BattleDefine.effectNode1 != null)
            {
                GameObject.Destroy(BattleDefine.effectNode1.gameObject);
                BattleDefine.effectNode1 = null;
            }
            if(BattleDefine.effectNode2 != null)
            {
                GameObject.Destroy(BattleDefine.effectNode2.gameObject);
                BattleDefine.effectNode2 = null;
            }

            // The root is the popped battle_node_mini prefab. Destroying it also removes
            // everything beneath it, including template, battle_canvas and camera_node.
            if(BattleDefine.rootNode != null)
            {
                GameObject.Destroy(BattleDefine.rootNode.gameObject);
                BattleDefine.rootNode = null;
            }

            // These fields point at objects inside the root tree or at shared materials. They are
            // only dropped here, because destroying the root removes the objects.
            BattleDefine.originMark = null;
            BattleDefine.rangeNode = null;

            BattleDefine.flyTextParent = null;
            BattleDefine.flyTextTopParent = null;

            BattleDefine.relSkillDragRangePreview = null;
            BattleDefine.relSkillDmgRangePreview = null;
            BattleDefine.entityTopParent1 = null;
            BattleDefine.entityTopParent2 = null;

            BattleDefine.cameraRootTrans = null;
            BattleDefine.originMark = null;
            BattleDefine.canPlaceMark = null;
            BattleDefine.noCanPlaceMark = null;

            BattleDefine.unitBound = null;
            BattleDefine.shadowBase = null;
            BattleDefine.emptyBound = null;
            BattleDefine.colliderNode = null;
            BattleDefine.entityCamera = null;
            BattleDefine.colliderNode = null;
            BattleDefine.placeRangePreview = null;
            BattleDefine.atkRangePreview = null;
            BattleDefine.roadCellMat = null;
            BattleDefine.roadCellMat1 = null;

            // The batch loader built in LoadCache is released through DeleteMe and nulled.
            // LoadCache creates a new one.
            if(BattleProxy.rootLoader != null)
            {
                BattleProxy.rootLoader.DeleteMe();
                BattleProxy.rootLoader = null;
            }

            // Mirrors the texture loading rules for each unit kind. The extra textures are named
            // id*10+i for i from 1 to exInfo2. For example, id 4010 with exInfo2 "2" releases
            // 40101 and 40102 under folder 4010. An exInfo2 that is not an integer text counts as
            // no extra textures.
            foreach(var kv in EntityInfoManager.Instance.dict)
            {
                int id = kv.Key;
                EntityInfo info = kv.Value;
                int exInfo3 = info.exInfo3;

                // Spine units are released only when spine data exists and CheckSpineUseId passes.
                // The skeleton path is released only while skeletonData is still set, and that
                // field is then nulled, so a second teardown cannot release it again.
                if(exInfo3 == BattleDefine.spineTag)
                {
                    if(EntityInfoManager.Instance.GetSpineData(id) != null)
                    {
                        if(EntityInfoManager.Instance.CheckSpineUseId(id))
                        {
                            if(info.skeletonData != null)
                            {
                                string path = string.Format("Unit/{0}/{1}.skel.bytes", id, id);
                                AssetMgrProxy.Instance.DecreaseReferenceCount(path);
                                info.skeletonData = null;
                            }

                            string path1 = string.Format("Unit/{0}/{1}.png", id, id);
                            AssetMgrProxy.Instance.DecreaseReferenceCount(path1);

                            // On a non-integer string, TryParse leaves the count at 0. The > 0
                            // test also skips negative counts, so no extra path is released in
                            // either case.
                            int.TryParse(info.exInfo2, out int additionalTextureCount);
                            if (additionalTextureCount > 0)
                            {
                                for(int i = 1; i<=additionalTextureCount; i++)
                                {
                                    int idi = id*10+i;
                                    string pathi = string.Format("Unit/{0}/{1}.png", id, idi);
                                    AssetMgrProxy.Instance.DecreaseReferenceCount(pathi);
                                }
                            }
                        }
                    }
                }
                else if(exInfo3 == BattleDefine.spineEqmTag)
                {
                    string path1 = string.Format("Unit/{0}/{1}.png", id, id);
                    AssetMgrProxy.Instance.DecreaseReferenceCount(path1);
                }
                else if(exInfo3 == BattleDefine.vecSpineTag || exInfo3 == BattleDefine.gpuTag)
                {
                    if(EntityInfoManager.Instance.CheckVecMonsterUseId(id))
                    {
                        string path1 = string.Format("Unit/{0}/{1}.png", id, id);
                        AssetMgrProxy.Instance.DecreaseReferenceCount(path1);

                        int.TryParse(info.exInfo2, out int additionalTextureCount);
                        if (additionalTextureCount > 0)
                        {
                            for(int i = 1; i<=additionalTextureCount; i++)
                            {
                                int idi = id*10+i;
                                string pathi = string.Format("Unit/{0}/{1}.png", id, idi);
                                AssetMgrProxy.Instance.DecreaseReferenceCount(pathi);
                            }
                        }
                    }
                }
            }
            // Uses the same 610000 split as LoadCache and f7, so it releases the backgrounds that
            // f7 referenced. With IS_ICEWORLD true, scene_res_id 610003 is released and 600001 is
            // skipped; with it false, the reverse happens.
            foreach(var item in DT.SceneData.data_mainui_scene_config)
            {
                if(Define.IS_ICEWORLD)
                {
                    if(item.Value.scene_res_id >= 610000)
                    {
                        string bgPath = string.Format("Single/Atlas/MainScene/{0}.png", item.Value.scene_res_id);
                        AssetMgrProxy.Instance.DecreaseReferenceCount(bgPath);
                    }
                }
                else
                {
                    if(item.Value.scene_res_id < 610000)
                    {
                        string bgPath = string.Format("Single/Atlas/MainScene/{0}.png", item.Value.scene_res_id);
                        AssetMgrProxy.Instance.DecreaseReferenceCount(bgPath);
                    }
                }
            }
            
            // Releases the reference that f6 takes on the quality color atlas before reading its
            // sprites.
            string path2 = "Single/Atlas/Texture/QuaityColor.png";
            AssetMgrProxy.Instance.DecreaseReferenceCount(path2);
        }

        /// <summary>
        /// Phase one of the preload. It sets battle tuning values, creates the two battle panels if
        /// they are missing, appends every path the setup steps will pop, and starts the batch
        /// loader. Each element's callback feeds UpdateDownloadProgress, and completion triggers
        /// OnDownloadCompleted, which starts phase two. An exception is logged and not rethrown,
        /// and isPreLoad stays true, so calling again does not retry.
        /// </summary>
        public void LoadCache()
        {
            // Later calls stop here, so paths are appended and a loader is started only once per
            // isPreLoad cycle.
            if(isPreLoad == true)
                return;
            isPreLoad = true;
            isComplete = false;
            try
            {
            // Fixed battle tuning values go into BattleDefine before any asset is requested.
            BattleDefine.offsetRangeY = 0.01f;
            BattleDefine.isOpenSort = true;
            BattleDefine.maxHitNumber = 6f;

            BattleDefine.topShowOffsetY = 20f;
            BattleDefine.commonOffsetY = -10f;

            // A panel that still exists is reused. __delete nulls both panels, so after a teardown
            // new ones are created and their caches built.
            if(BattleDefine.mainPanel == null)
            {
                BattleDefine.mainPanel = new BattleMainPanel();
                BattleDefine.mainPanel.CreateCache();
            }
            if(BattleDefine.mainMiniPanel == null)
            {
                BattleDefine.mainMiniPanel = new BattleMainMiniPanel();
                BattleDefine.mainMiniPanel.CreateCache();
            }
            
            // The setup steps call rootLoader.Pop with these same path strings. A path changed
            // here must be changed at its Pop site as well.
            BattleDefine.assetList.Add(new AssetBatchElement(){path = "Prefabs/Common/battle/battle_node_mini.prefab", type = AssetType.Prefab});
            BattleDefine.assetList.Add(new AssetBatchElement(){path = "Prefabs/Common/battle/shadow.prefab", type = AssetType.Prefab});

            //战斗音效
            if(Define.USE_WEB_AUDIO == false)
            {
                // All fifteen sound files are skipped when Define.USE_WEB_AUDIO is true, which
                // makes total fifteen smaller.
                BattleDefine.assetList.Add(new AssetBatchElement(){path = "Sound/UI/214.ogg", type = AssetType.Object});
                BattleDefine.assetList.Add(new AssetBatchElement(){path = "Sound/UI1/224.ogg", type = AssetType.Object});
                BattleDefine.assetList.Add(new AssetBatchElement(){path = "Sound/UI2/321.ogg", type = AssetType.Object});
                BattleDefine.assetList.Add(new AssetBatchElement(){path = "Sound/UI3/1010.ogg", type = AssetType.Object});
                BattleDefine.assetList.Add(new AssetBatchElement(){path = "Sound/UI4/1332.ogg", type = AssetType.Object});
                BattleDefine.assetList.Add(new AssetBatchElement(){path = "Sound/UI5/1373.ogg", type = AssetType.Object});
                BattleDefine.assetList.Add(new AssetBatchElement(){path = "Sound/UI6/1401.ogg", type = AssetType.Object});
                BattleDefine.assetList.Add(new AssetBatchElement(){path = "Sound/UI7/1441.ogg", type = AssetType.Object});
                BattleDefine.assetList.Add(new AssetBatchElement(){path = "Sound/UISub/8000.ogg", type = AssetType.Object});
                BattleDefine.assetList.Add(new AssetBatchElement(){path = "Sound/Skill/10000.ogg", type = AssetType.Object});
                BattleDefine.assetList.Add(new AssetBatchElement(){path = "Sound/Skill1/30000.ogg", type = AssetType.Object});
                BattleDefine.assetList.Add(new AssetBatchElement(){path = "Sound/Skill2/6000104.ogg", type = AssetType.Object});
                BattleDefine.assetList.Add(new AssetBatchElement(){path = "Sound/Skill3/8002800.ogg", type = AssetType.Object});
                BattleDefine.assetList.Add(new AssetBatchElement(){path = "Sound/Skill4/8003300.ogg", type = AssetType.Object});
                BattleDefine.assetList.Add(new AssetBatchElement(){path = "Sound/Skill5/30000000.ogg", type = AssetType.Object});
            }

            // Icons and the quality atlas are loaded only by path here. f6 later reads the atlas's
            // sub-sprites.
            BattleDefine.assetList.Add(new AssetBatchElement(){path = "Textures/Icon/Single/ItemIcon/14000.png", type = AssetType.Object});
            BattleDefine.assetList.Add(new AssetBatchElement(){path = "Textures/Icon/Single/ItemIcon1/30201.png", type = AssetType.Object});
            BattleDefine.assetList.Add(new AssetBatchElement(){path = "Textures/Icon/Single/ItemIcon2/40078.png", type = AssetType.Object});
            BattleDefine.assetList.Add(new AssetBatchElement(){path = "Textures/Icon/Single/ItemIcon3/47001.png", type = AssetType.Object});
            BattleDefine.assetList.Add(new AssetBatchElement(){path = "Textures/Icon/Single/ItemIcon4/60091.png", type = AssetType.Object});
            BattleDefine.assetList.Add(new AssetBatchElement(){path = "Textures/Icon/Single/ItemIcon5/70109.png", type = AssetType.Object});
            BattleDefine.assetList.Add(new AssetBatchElement(){path = "Textures/Icon/Single/ItemIcon6/89971.png", type = AssetType.Object});
            BattleDefine.assetList.Add(new AssetBatchElement(){path = "Single/Atlas/Texture/QuaityColor.png", type = AssetType.Object});
            
            // Only equipment spine units are queued here. f7 pops exactly these paths and builds
            // one material for each.
            foreach(var kv in EntityInfoManager.Instance.dict)
            {
                int id = kv.Key;
                EntityInfo info = kv.Value;
                int exInfo3 = info.exInfo3;

                if(exInfo3 == BattleDefine.spineEqmTag)
                {

                    string path1 = string.Format("Unit/{0}/{1}.png", id, id);
                    BattleDefine.assetList.Add(new AssetBatchElement(){path = path1, type = AssetType.Object});
                }
            }

            // Backgrounds split at scene_res_id 610000: IS_ICEWORLD builds take ids at or above
            // it, other builds take ids below it. f7 and __delete use the same split, so all three
            // must change together.
            foreach(var item in DT.SceneData.data_mainui_scene_config)
            {
                if(Define.IS_ICEWORLD)
                {
                    if(item.Value.scene_res_id >= 610000)
                    {
                        string bgPath = string.Format("Single/Atlas/MainScene/{0}.png", item.Value.scene_res_id);
                        BattleDefine.assetList.Add(new AssetBatchElement(){path = bgPath, type = AssetType.Object});
                    }
                }
                else
                {
                    if(item.Value.scene_res_id < 610000)
                    {
                        string bgPath = string.Format("Single/Atlas/MainScene/{0}.png", item.Value.scene_res_id);
                        BattleDefine.assetList.Add(new AssetBatchElement(){path = bgPath, type = AssetType.Object});
                    }
                }
            }

            // These four prefabs are popped later, the hit effect and the two common prefabs in f4
            // and Effect/Unit/500000 in f5. GetSkillEffect(75510) is called again in f4 to build
            // the Pop key.
            BattleDefine.assetList.Add(new AssetBatchElement(){path = UtilsPath.GetSkillEffect(75510), type = AssetType.Prefab});
            BattleDefine.assetList.Add(new AssetBatchElement(){path = "Prefabs/Common/battle/commonspine.prefab", type = AssetType.Prefab});
            BattleDefine.assetList.Add(new AssetBatchElement(){path = "Prefabs/Common/battle/commonvert.prefab", type = AssetType.Prefab});
            BattleDefine.assetList.Add(new AssetBatchElement(){path = "Effect/Unit/500000.prefab", type = AssetType.Prefab});
            // Every element gets the same callback, so downloadProgress counts finished elements
            // no matter which one finished.
            foreach(var item in BattleDefine.assetList)
            {
                // The first empty path is logged and ends the loop. Elements after it get no
                // callback assigned.
                if(string.IsNullOrEmpty(item.path) == true)
                {
                    PrintUtils.LogError("BattlePreLoadCtrl.LoadCache时发现空path");
                    break;
                }
                item.callback = (file) => {
                    UpdateDownloadProgress(file);
                };
            }
            // Read after all appends, so it is the full list length.
            total = BattleDefine.assetList.Count;

            // The loader is kept in BattleProxy so that __delete can release it. Every setup step
            // pops its assets from this same instance.
            BattleProxy.rootLoader = new AssetBatchLoader(true);
            
            // Registered before LoadAll so that the completion callback is already attached when
            // the batch starts loading.
            BattleProxy.rootLoader.AddListener(this.OnDownloadCompleted);

            BattleProxy.rootLoader.LoadAll(BattleDefine.assetList);
            }
            catch(Exception e)
            {
                // The message goes to the game log, and Debug.LogException records the stack
                // trace. Nothing is rethrown, so the caller sees a normal return.
                PrintUtils.LogError("BattlePreLoadCtrl.LoadCache时发生异常:"+e.Message);
                Debug.LogException(e);
            }
        }

        /// <summary>
        /// Both phases must be done: every element callback has arrived and Update has emptied the
        /// step queue. isComplete becomes true one timer firing after the last step runs.
        /// </summary>
        public bool CheckAllCompleted()
        {
            return (this.downloadProgress >= this.total) && this.isComplete;
        }

        /// <summary>
        /// Covers the download phase only; setup steps may still be queued.
        /// </summary>
        public bool CheckDownloadCompleted()
        {
            return this.downloadProgress >= this.total;
        }

        /// <summary>
        /// Fraction of finished elements, kept within 0 to 1 by the clamp; for example, 30 of 40
        /// gives 0.75. Before LoadCache sets total it is 0, and the float division yields NaN.
        /// </summary>
        public float GetDownloadProgress()
        {
            return 1.0f * this.downloadProgress / this.total;
        }

        /// <summary>
        /// Called once per finished element. The clamp keeps extra calls from pushing past total;
        /// with total 40, a forty-first call leaves it at 40.
        /// </summary>
        public void UpdateDownloadProgress(string file)
        {
            downloadProgress += 1;
            if(downloadProgress > total)
            {
                downloadProgress = total;
            }
        }

        /// <summary>
        /// Phase two, run when the batch loader reports completion. It builds the setup steps and
        /// starts a timer, so Update runs them one per firing instead of all at once. Later steps
        /// read what earlier ones set: f1 sets rootNode, f2 finds templateRootNode, and f3 sets
        /// battleCanvas and boxNode. The steps must therefore stay in this order.
        /// </summary>
        void OnDownloadCompleted()
        {
            PrintUtils.Log("BattlePreLoadCtrl.OnDownloadCompleted");

            // Clearing the queue first means that a repeated completion rebuilds it instead of
            // appending a second copy.
            aryLoadFunc.Clear();
            loadingProgress = 0;
            
            // f1 pops the battle root and places it inactive at the origin. It then lays out the
            // player, cooperate and enemy life bars for the screen shape.
            System.Action f1 = () => 
            {
                CSSoundManager.Instance.isInitSound = true;
                BattleDefine.rootNode = BattleProxy.rootLoader.Pop("Prefabs/Common/battle/battle_node_mini.prefab") as GameObject;
                BattleDefine.rootNodeTransform = BattleDefine.rootNode.transform;
                BattleDefine.unloadComcomponent = BattleDefine.rootNode.AddComponent<UnloadBehaviour>();
                // DontDestroyOnLoad keeps the root alive across scene loads, so it is removed only
                // by the explicit Destroy in __delete.
                GameObject.DontDestroyOnLoad(BattleDefine.rootNode);
                CustomUnityUtils.SetPosition(BattleDefine.rootNodeTransform, 0, 0, 0);
                CustomUnityUtils.SetEulerAngles(BattleDefine.rootNodeTransform, 0, 0, 0);
                // The root stays inactive after this step. Transform.Find still locates inactive
                // children, so the lookups below and in f2 and f3 work.
                BattleDefine.rootNode.SetActive(false);
                BattleDefine.rootNodeTransform.Normalized();
                BattleDefine.rangeNode = BattleDefine.rootNodeTransform.Find("range_node");

                BattleDefine.LifeNodeTransform = BattleDefine.rootNodeTransform.Find("battle_canvas/LifeNode") as RectTransform;
                BattleDefine.LifeNodeCg = BattleDefine.LifeNodeTransform.GetComponent<CanvasGroup>();
                // The prefab's positions are captured before any adaptation, so the non-wide
                // branch offsets from the original values rather than adapted ones.
                Vector3 initialPosLifeNode = BattleDefine.LifeNodeTransform.localPosition;
                Vector2 anchoredPosLifeNode = BattleDefine.LifeNodeTransform.GetComponent<RectTransform>().anchoredPosition;

                BattleDefine.CooperateLifeNodeTransform = BattleDefine.rootNodeTransform.Find("battle_canvas/CooperateLifeNode").GetComponent<RectTransform>();
                Vector3 initialPosCooperateLifeNode = BattleDefine.CooperateLifeNodeTransform.localPosition;
                Vector2 anchoredPosCooperateLifeNode = BattleDefine.CooperateLifeNodeTransform.anchoredPosition;

                BattleDefine.enemyLifeNodeTransform = BattleDefine.rootNodeTransform.Find("battle_canvas/EnemyLifeNode").GetComponent<RectTransform>();

                // On non-wide screens, each life bar is pushed 1000 back in z, adapted by
                // UIUtils.AdaptNoWideScreenUI, given a z of 0.8 times the prefab z and scaled
                // down. On wide screens, only the enemy bar is moved.
                if (!BaseUtils.IsWideScreen())
                {
                    float noWideScreenRadio = CameraUtils.GetNoWideScreenRadio();
                    CustomUnityUtils.SetLocalPosition(BattleDefine.LifeNodeTransform, initialPosLifeNode.x, initialPosLifeNode.y, initialPosLifeNode.z - 1000f);
                    RectTransform lifeRect = BattleDefine.LifeNodeTransform.GetComponent<RectTransform>();
                    RectTransform sli_life_rect = lifeRect.Find("sli_life").GetComponent<RectTransform>();
                    RectTransform sli_shield_rect = lifeRect.Find("sli_shield").GetComponent<RectTransform>();
                    RectTransform lbl_life_rect = lifeRect.Find("sli_life/lbl_life").GetComponent<RectTransform>();
                    RectTransform lbl_shield_rect = lifeRect.Find("sli_life/lbl_shield").GetComponent<RectTransform>();
                    // The player bar keeps its original anchored x and gets a fixed 184 for the
                    // other value. Its sliders and labels are adapted afterwards with default
                    // arguments.
                    UIUtils.AdaptNoWideScreenUI(lifeRect, false, anchoredPosLifeNode.x, 184);
                    Vector3 anchoredPos = lifeRect.anchoredPosition3D;
                    // anchoredPosition3D.z is the same axis as localPosition.z, so the final z is
                    // 0.8 of the prefab value; for example, -50 becomes -40.
                    anchoredPos.z = initialPosLifeNode.z * 0.8f;
                    lifeRect.anchoredPosition3D = anchoredPos;
                    UIUtils.AdaptNoWideScreenUI(sli_life_rect);
                    UIUtils.AdaptNoWideScreenUI(sli_shield_rect);
                    UIUtils.AdaptNoWideScreenUI(lbl_life_rect);
                    UIUtils.AdaptNoWideScreenUI(lbl_shield_rect);
                    Vector2 lbl_life_localPos = lbl_life_rect.anchoredPosition;
                    // Both labels keep the x and y that adaptation gave them and are moved to z
                    // -120.
                    lbl_life_rect.anchoredPosition3D = new Vector3(lbl_life_localPos.x, lbl_life_localPos.y, -120f);
                    Vector2 lbl_shield_localPos = lbl_shield_rect.anchoredPosition;
                    lbl_shield_rect.anchoredPosition3D = new Vector3(lbl_shield_localPos.x, lbl_shield_localPos.y, -120f);
                    // The uniform 0.8 scale is applied after the children are placed, so it
                    // shrinks the bar with its adapted layout.
                    CustomUnityUtils.SetLocalScale(BattleDefine.LifeNodeTransform, 0.8f, 0.8f, 0.8f);

                    CustomUnityUtils.SetLocalPosition(BattleDefine.CooperateLifeNodeTransform, initialPosCooperateLifeNode.x, initialPosCooperateLifeNode.y, initialPosCooperateLifeNode.z - 1000f);
                    RectTransform cooperateRect = BattleDefine.CooperateLifeNodeTransform.GetComponent<RectTransform>();
                    RectTransform cooperate_sli_life_rect = cooperateRect.Find("sli_life").GetComponent<RectTransform>();
                    RectTransform cooperate_sli_shield_rect = cooperateRect.Find("sli_shield").GetComponent<RectTransform>();
                    RectTransform cooperate_lbl_life_rect = cooperateRect.Find("sli_life/lbl_life").GetComponent<RectTransform>();
                    RectTransform cooperate_lbl_shield_rect = cooperateRect.Find("sli_life/lbl_shield").GetComponent<RectTransform>();
                    // The cooperate bar is adapted with the flag set, keeping its x and using 0.83
                    // of its anchored y; for example, 300 becomes 249. Its children are adapted
                    // with the same flag, and the whole bar is scaled to 0.624.
                    UIUtils.AdaptNoWideScreenUI(cooperateRect, true, anchoredPosCooperateLifeNode.x, anchoredPosCooperateLifeNode.y * 0.83f);
                    Vector3 anchoredPosCooperate = cooperateRect.anchoredPosition3D;
                    anchoredPosCooperate.z = initialPosCooperateLifeNode.z * 0.8f;
                    cooperateRect.anchoredPosition3D = anchoredPosCooperate;
                    UIUtils.AdaptNoWideScreenUI(cooperate_sli_life_rect, true);
                    UIUtils.AdaptNoWideScreenUI(cooperate_sli_shield_rect, true);
                    UIUtils.AdaptNoWideScreenUI(cooperate_lbl_life_rect, true);
                    UIUtils.AdaptNoWideScreenUI(cooperate_lbl_shield_rect, true);
                    CustomUnityUtils.SetLocalScale(BattleDefine.CooperateLifeNodeTransform, 0.624f, 0.624f, 0.624f);

                    RectTransform enemyRect = BattleDefine.enemyLifeNodeTransform.GetComponent<RectTransform>();
                    RectTransform enemy_sli_life_rect = enemyRect.Find("sli_life").GetComponent<RectTransform>();
                    RectTransform enemy_sli_shield_rect = enemyRect.Find("sli_shield").GetComponent<RectTransform>();
                    RectTransform enemy_lbl_hp_rect = enemyRect.Find("sli_life/lbl_hp").GetComponent<RectTransform>();

                    noWideScreenRadio = CameraUtils.GetNoWideScreenRadio();
                    // The enemy bar's y is built from the screen ratio r: y = 622.5008·r +
                    // 2·(622.5008·r − 622.5008) + (14.375 − orthographic size). For r = 1.1 and
                    // size 14.375, this is 684.75088 + 124.50016 + 0 = 809.25104.
                    float enemyLifeNodeY = 622.5008f;
                    float delta_y = (enemyLifeNodeY * noWideScreenRadio - enemyLifeNodeY);
                    enemyLifeNodeY = enemyLifeNodeY * noWideScreenRadio + delta_y*2 + (14.375f - CameraUtils.GetScreenOrthographicSize());
                    anchoredPosLifeNode = BattleDefine.enemyLifeNodeTransform.anchoredPosition;
                    CustomUnityUtils.SetAnchoredPosition(enemyRect,anchoredPosLifeNode.x, enemyLifeNodeY);
                    // Only the hp label's x is scaled by the ratio; its y stays as authored.
                    CustomUnityUtils.SetAnchoredPosition(enemy_lbl_hp_rect, enemy_lbl_hp_rect.anchoredPosition.x * noWideScreenRadio, enemy_lbl_hp_rect.anchoredPosition.y);
                    UIUtils.AdaptNoWideScreenUI(enemy_sli_life_rect);
                    UIUtils.AdaptNoWideScreenUI(enemy_sli_shield_rect);

                    CustomUnityUtils.SetLocalScale(BattleDefine.enemyLifeNodeTransform, 0.8f, 0.8f, 0.8f);
                }
                else
                {
                    // Wide screens place the enemy bar at 770.126 plus the gap between 1600 and
                    // Define.SCREEN_HEIGHT; with SCREEN_HEIGHT 1280, that is 1090.126.
                    float enemyLifeNodeY = 770.126f + (1600f - Define.SCREEN_HEIGHT);
                    anchoredPosLifeNode = BattleDefine.enemyLifeNodeTransform.anchoredPosition;
                    CustomUnityUtils.SetAnchoredPosition(BattleDefine.enemyLifeNodeTransform,anchoredPosLifeNode.x, enemyLifeNodeY);
                }
            };

            // f2 caches the root's named children in BattleDefine and switches the battle to the
            // main camera. It also sets up the placement marks and shares one shadow mesh. Steps
            // f3 to f7 rely on templateRootNode and the other nodes found here.
            Action f2 = () => 
            {
                BattleDefine.mapEffectNode1 = BattleDefine.rootNodeTransform.Find("map_effect_node1");
                BattleDefine.mapEffectNode2 = BattleDefine.rootNodeTransform.Find("map_effect_node2");

                BattleDefine.entityNode1 = BattleDefine.rootNodeTransform.Find("entity_node1");
                BattleDefine.entityNode2 = BattleDefine.rootNodeTransform.Find("entity_node2");

                BattleDefine.effectNode1 = BattleDefine.rootNodeTransform.Find("effect_node1");
                BattleDefine.effectNode2 = BattleDefine.rootNodeTransform.Find("effect_node2");

                BattleDefine.emptyNode1 = BattleDefine.rootNodeTransform.Find("empty_node1");
                BattleDefine.emptyNode2 = BattleDefine.rootNodeTransform.Find("empty_node2");
                BattleDefine.emptyNode3 = BattleDefine.rootNodeTransform.Find("empty_node3");
                BattleDefine.emptyNode4 = BattleDefine.rootNodeTransform.Find("empty_node4");
                BattleDefine.emptyNode5 = BattleDefine.rootNodeTransform.Find("empty_node5");
                BattleDefine.emptyEffectNode1 = BattleDefine.rootNodeTransform.Find("empty_effect_node1");
                BattleDefine.emptyEffectNode2 = BattleDefine.rootNodeTransform.Find("empty_effect_node2");
                BattleDefine.emptyEffectNode3 = BattleDefine.rootNodeTransform.Find("empty_effect_node3");
                BattleDefine.emptyEffectNode4 = BattleDefine.rootNodeTransform.Find("empty_effect_node4");
                BattleDefine.emptyEffectNode5 = BattleDefine.rootNodeTransform.Find("empty_effect_node5");
                // An array view of the five effect nodes in order 1 to 5. __delete destroys the
                // nodes through the separate fields.
                BattleDefine.emptyEffectNode = new Transform[]{
                    BattleDefine.emptyEffectNode1, BattleDefine.emptyEffectNode2, BattleDefine.emptyEffectNode3, BattleDefine.emptyEffectNode4, BattleDefine.emptyEffectNode5,
                };

                BattleDefine.mapRootNode = BattleDefine.rootNodeTransform.Find("map_node");

                BattleDefine.cameraRootTrans = BattleDefine.rootNodeTransform.Find("camera_node");
                BattleDefine.rootNodeTransform.Find("camera_node/scene_camera").SetSmartActive(false); // 关闭场景相机，用mainCamera代替
                BattleDefine.entityCamera = mainCamera;
                // The mini map keeps its own camera from the prefab, unlike the entity camera.
                BattleDefine.miniMapCamera = BattleDefine.rootNodeTransform.Find("camera_node/mini_camera").GetComponent<Camera>();
                CustomUnityUtils.SetBattleCamera(BattleDefine.entityCamera);
                CameraUtils.CheckCameraZ(false);
                
                BattleDefine.templateRootNode = BattleDefine.rootNodeTransform.Find("template");

                // Forward and euler angles are captured after SetBattleCamera and CheckCameraZ, so
                // they reflect the camera as those calls leave it.
                BattleDefine.entityCameraForward = BattleDefine.entityCamera.transform.forward;
                BattleDefine.entityCameraEulerAngle = BattleDefine.entityCamera.transform.localEulerAngles;

                BattleDefine.colliderNode = BattleDefine.rootNodeTransform.Find("collider").GetComponent<BoxCollider>();

                BattleDefine.placeRangePreview = BattleDefine.rootNodeTransform.Find("template/preview");
                BattleDefine.atkRangePreview = BattleDefine.rootNodeTransform.Find("atk_range_preview");
                CustomUnityUtils.InitPreviewCell(BattleDefine.placeRangePreview.gameObject);
                BattleDefine.relSkillDragRangePreview = BattleDefine.rootNodeTransform.Find("skill_drag_range_preview");
                BattleDefine.relSkillDmgRangePreview = BattleDefine.rootNodeTransform.Find("skill_dmg_range_preview");
                BattleDefine.originMark = BattleDefine.rootNodeTransform.Find("origin_mark");
                // These are shared materials, so the shader and queue change affects every
                // renderer that uses the same material asset. Queue 3000 is Unity's Transparent
                // queue.
                Material sharedMaterial = BattleDefine.originMark.GetComponent<MeshRenderer>().sharedMaterial;
                sharedMaterial.shader = CSModelShaderManager.Instance.wlUnlitTransparentShader;
                sharedMaterial.renderQueue = 3000;
                BattleDefine.canPlaceMark = BattleDefine.rootNodeTransform.Find("can_place_mark");
                // The can-place mark keeps its own shader; only its render queue moves to 3000.
                BattleDefine.canPlaceMark.GetComponent<MeshRenderer>().sharedMaterial.renderQueue = 3000;
                BattleDefine.noCanPlaceMark = BattleDefine.rootNodeTransform.Find("nocan_place_mark");
                Material noCanPlaceSharedMaterial = BattleDefine.noCanPlaceMark.GetComponent<MeshRenderer>().sharedMaterial;
                noCanPlaceSharedMaterial.shader = CSModelShaderManager.Instance.wlUnlitTransparentShader;
                noCanPlaceSharedMaterial.renderQueue = 3000;

                BattleDefine.unitBound = BattleDefine.rootNodeTransform.Find("template/unit_bound").gameObject;
                BattleDefine.shadowBase = BattleDefine.rootNodeTransform.Find("template/unit_bound/shadow").gameObject;
                BattleDefine.emptyBound = BattleDefine.rootNodeTransform.Find("template/empty_bound").gameObject;
                // The shadow prefab is popped only for its mesh, which is given to the three
                // shadow slots.
                BattleDefine.rootShadowNode = BattleProxy.rootLoader.Pop("Prefabs/Common/battle/shadow.prefab", BattleDefine.templateRootNode) as GameObject;
                // The shadow instance is popped under templateRootNode, so it goes away with the
                // root tree.
                Mesh shadowMesh = BattleDefine.rootShadowNode.transform.GetComponent<MeshFilter>().sharedMesh;
                BattleDefine.rootNodeTransform.Find("template/unit_bound/shadow").GetComponent<MeshFilter>().sharedMesh = shadowMesh;
                BattleDefine.rootNodeTransform.Find("template/unit_bound/shadow1").GetComponent<MeshFilter>().sharedMesh = shadowMesh;
                BattleDefine.rootNodeTransform.Find("template/unit_bound/shadow2").GetComponent<MeshFilter>().sharedMesh = shadowMesh;

                // CSBattleDefine keeps copies of five of these references. __delete clears both
                // sets.
                CSBattleDefine.unitBound = BattleDefine.unitBound;
                CSBattleDefine.emptyNode1 = BattleDefine.emptyNode1;
                CSBattleDefine.emptyBound = BattleDefine.emptyBound;
                CSBattleDefine.entityNode1 = BattleDefine.entityNode1;
                CSBattleDefine.entityNode2 = BattleDefine.entityNode2;

                BattleDefine.lineObject = BattleDefine.rootNodeTransform.Find("template/line").gameObject;
                BattleDefine.noCanAtkRangeTex = BattleDefine.rootNodeTransform.Find("place_atk_range_tex").GetComponent<SpriteRenderer>().sprite.texture;
                BattleDefine.canAtkRangeTex = BattleDefine.rootNodeTransform.Find("place_can_atk_range_tex").GetComponent<SpriteRenderer>().sprite.texture;
                BattleDefine.placeCurveArrow = BattleDefine.rootNodeTransform.Find("place_curve_arrow").gameObject;
                BattleDefine.placeCurveArrowLineRenderer = BattleDefine.rootNodeTransform.Find("place_curve_arrow").GetComponent<LineRenderer>();
                MapClick.Instance.Init();
                CameraUtils.SetAllOrthographicSize(CameraUtils.GetScreenOrthographicSize());
                BattleDefine.curveLinkLine = BattleDefine.rootNodeTransform.Find("template/link_line_node/curve_link_line").gameObject;
            };

            // f3 configures the battle canvas and bottom UI once. Each time it runs, it rebuilds
            // the fly text managers and finds the text and box nodes.
            Action f3 = () => 
            {
                // The canvas setup is skipped while battleCanvas is already set, so a cached
                // canvas is not reconfigured.
                if(BattleDefine.battleCanvas == null)
                {
                    BattleDefine.battleCanvas = BattleDefine.rootNodeTransform.Find("battle_canvas");
                    // The canvas moves to customLayer3, the same layer given to the hit effect and
                    // the scene effects built later.
                    BaseUtils.ChangeLayers(BattleDefine.battleCanvas.gameObject, KvData.Layer.customLayer3);
                    Canvas canvas = BattleDefine.battleCanvas.GetComponent<Canvas>();
                    // The canvas renders in camera space, one unit in front of the main camera. It
                    // copies the container canvas's shader channels so its UI gets the same vertex
                    // data.
                    canvas.renderMode = RenderMode.ScreenSpaceCamera;
                    canvas.worldCamera = mainCamera;
                    canvas.planeDistance = 1f;
                    canvas.pixelPerfect = true;
                    canvas.additionalShaderChannels = canvasContainer.GetComponent<Canvas>().additionalShaderChannels;
                    if(Define.IS_ICEWORLD)
                    {
                        // In ice world builds, both fields point at BottomUI, and its Mission and
                        // MainScene children are switched on.
                        BattleDefine.bottomGoldUI = BattleDefine.rootNodeTransform.Find("battle_canvas/BottomUI");
                        BattleDefine.bottomUI = BattleDefine.rootNodeTransform.Find("battle_canvas/BottomUI");
                        BattleDefine.bottomGoldUI.Find("Mission").SetSmartActive(true);
                        BattleDefine.bottomGoldUI.Find("MainScene").SetSmartActive(true);
                    }
                    else
                    {
                        BattleDefine.bottomUI = BattleDefine.rootNodeTransform.Find("battle_canvas/BottomUI");
                    }
                    // On Windows players the scaler switches to constant pixel size. f4 then sets
                    // the scaleFactor that this mode uses, so f3 must run first.
                    if(KvData.platform == RuntimePlatform.WindowsPlayer)
                    {
                        BattleDefine.battleCanvas.GetComponent<CanvasScaler>().uiScaleMode = CanvasScaler.ScaleMode.ConstantPixelSize;
                    }
                }

                // 飘字
                BattleDefine.FlyTextMgrTransform = BattleDefine.battleCanvas.transform.Find("FlyTextMgr").GetComponent<RectTransform>();
                Camera uiCamera = mainCamera;
                // Fonts come from Text components under BattleDefine.baseRes/font, so baseRes must
                // be set before this step runs. Each manager pairs one FlyTextMgr child with one
                // font, and the main camera serves as both of its cameras.
                Transform fontTransform = BattleDefine.baseRes.transform.Find("font");
                BattleDefine.absorbMgr = FlyTextBuilder.InitManager(BattleDefine.FlyTextMgrTransform.Find("absorb_mgr"), uiCamera, uiCamera);
                BattleDefine.absorbMgr.font = fontTransform.Find("battle_absorb").GetComponent<Text>().font;

                BattleDefine.redDmgMgr = FlyTextBuilder.InitManager(BattleDefine.FlyTextMgrTransform.Find("red_dmg_mgr"), uiCamera, uiCamera);
                BattleDefine.redDmgMgr.font = fontTransform.Find("battle_red_dmg_mesh").GetComponent<Text>().font;
                BattleDefine.baseDmgMgr = FlyTextBuilder.InitManager(BattleDefine.FlyTextMgrTransform.Find("base_dmg_mgr"), uiCamera, uiCamera);
                BattleDefine.baseDmgMgr.font = fontTransform.Find("battle_base_dmg").GetComponent<Text>().font;
                BattleDefine.critDmgMgr = FlyTextBuilder.InitManager(BattleDefine.FlyTextMgrTransform.Find("crit_dmg_mgr"), uiCamera, uiCamera);
                BattleDefine.critDmgMgr.font = fontTransform.Find("battle_crit_dmg").GetComponent<Text>().font;

                BattleDefine.iceDmgMgr = FlyTextBuilder.InitManager(BattleDefine.FlyTextMgrTransform.Find("ice_dmg_mgr"), uiCamera, uiCamera);
                BattleDefine.iceDmgMgr.font = fontTransform.Find("battle_ice_dmg").GetComponent<Text>().font;
                BattleDefine.iceCritDmgMgr = FlyTextBuilder.InitManager(BattleDefine.FlyTextMgrTransform.Find("ice_crit_dmg_mgr"), uiCamera, uiCamera);
                BattleDefine.iceCritDmgMgr.font = fontTransform.Find("battle_ice_crit_dmg").GetComponent<Text>().font;
                BattleDefine.poisonDmgMgr = FlyTextBuilder.InitManager(BattleDefine.FlyTextMgrTransform.Find("poison_dmg_mgr"), uiCamera, uiCamera);
                BattleDefine.poisonDmgMgr.font = fontTransform.Find("battle_poison_dmg").GetComponent<Text>().font;
                BattleDefine.poisonCritDmgMgr = FlyTextBuilder.InitManager(BattleDefine.FlyTextMgrTransform.Find("poison_crit_dmg_mgr"), uiCamera, uiCamera);
                BattleDefine.poisonCritDmgMgr.font = fontTransform.Find("battle_poison_crit_dmg").GetComponent<Text>().font;
                BattleDefine.killDmgMgr = FlyTextBuilder.InitManager(BattleDefine.FlyTextMgrTransform.Find("kill_dmg_mgr"), uiCamera, uiCamera);
                BattleDefine.killDmgMgr.font = fontTransform.Find("battle_kill").GetComponent<Text>().font;
                BattleDefine.healMgr = FlyTextBuilder.InitManager(BattleDefine.FlyTextMgrTransform.Find("heal_mgr"), uiCamera, uiCamera);
                BattleDefine.healMgr.font = fontTransform.Find("battle_heal").GetComponent<Text>().font;
                BattleDefine.dodgeDmgMgr = FlyTextBuilder.InitManager(BattleDefine.FlyTextMgrTransform.Find("dodge_dmg_mgr"), uiCamera, uiCamera);
                BattleDefine.dodgeDmgMgr.font = fontTransform.Find("battle_dodge").GetComponent<Text>().font;
                BattleDefine.immuneDmgMgr = FlyTextBuilder.InitManager(BattleDefine.FlyTextMgrTransform.Find("immune_dmg_mgr"), uiCamera, uiCamera);
                BattleDefine.immuneDmgMgr.font = fontTransform.Find("battle_immune").GetComponent<Text>().font;
                BattleDefine.fireCritDmgMgr = FlyTextBuilder.InitManager(BattleDefine.FlyTextMgrTransform.Find("fire_crit_dmg_mgr"), uiCamera, uiCamera);
                BattleDefine.fireCritDmgMgr.font = fontTransform.Find("battle_fire_crit_dmg").GetComponent<Text>().font;

                // Text and box anchors are looked up inside the battle canvas. f6 parents the box
                // effects under boxNode.
                BattleDefine.emptyTextNode = BattleDefine.battleCanvas.transform.Find("Empty");

                BattleDefine.boxNode = BattleDefine.battleCanvas.transform.Find("BoxNode") as RectTransform;

                BattleDefine.EnterPreloadView = new BattleEnterPreloadView();
            };

            // f4 sets the Windows canvas scale, pops the hit effect and keeps stripped-down clones
            // of the common spine and vertex prefabs under the template node.
            Action f4 = () => 
            {
                if(KvData.platform == RuntimePlatform.WindowsPlayer)
                {
                    CanvasScaler canvasScaler = BattleDefine.battleCanvas.GetComponent<CanvasScaler>();
                    // The scale is the actual screen height over Define.SCREEN_HEIGHT. This uses
                    // the ConstantPixelSize mode set in f3.
                    canvasScaler.scaleFactor = KvData.screenHeight / Define.SCREEN_HEIGHT;
                }

                // The hit effect lives under templateRootNode and is moved to customLayer3, so it
                // renders with the other battle objects.
                BattleDefine.hitEffect = BattleProxy.rootLoader.Pop(UtilsPath.GetSkillEffect(75510), BattleDefine.templateRootNode) as GameObject;
                BaseUtils.ChangeLayers(BattleDefine.hitEffect, KvData.Layer.customLayer3);

                BattleDefine.heroStarUpMarkEffect = BattleDefine.rootNodeTransform.Find("starup_mask").gameObject;

                // The popped prefab instance serves only as a source. A clone under
                // templateRootNode is kept with shadows, probes and dynamic occlusion off, and the
                // popped instance is then destroyed.
                GameObject commonSpinePrefab = BattleProxy.rootLoader.Pop("Prefabs/Common/battle/commonspine.prefab") as GameObject;
                BattleDefine.CommonSpine = AssetMgrProxy.Instance.CloneGameObjectByParent(commonSpinePrefab, BattleDefine.templateRootNode, false, false);
                Renderer spineRenderer = BattleDefine.CommonSpine.GetComponentInChildren<MeshRenderer>();
                spineRenderer.receiveShadows = false;
                spineRenderer.reflectionProbeUsage = ReflectionProbeUsage.Off;
                spineRenderer.shadowCastingMode = ShadowCastingMode.Off;
                spineRenderer.lightProbeUsage = LightProbeUsage.Off;
                spineRenderer.allowOcclusionWhenDynamic = false;
                GameObject.Destroy(commonSpinePrefab);

                // The vertex prefab gets the same clone, strip and destroy treatment as the spine
                // prefab above.
                GameObject commonVertPrefab = BattleProxy.rootLoader.Pop("Prefabs/Common/battle/commonvert.prefab") as GameObject;
                BattleDefine.CommonVert = AssetMgrProxy.Instance.CloneGameObjectByParent(commonVertPrefab, BattleDefine.templateRootNode, false, false);
                Renderer vertRenderer = BattleDefine.CommonVert.GetComponentInChildren<MeshRenderer>();
                vertRenderer.receiveShadows = false;
                vertRenderer.reflectionProbeUsage = ReflectionProbeUsage.Off;
                vertRenderer.shadowCastingMode = ShadowCastingMode.Off;
                vertRenderer.lightProbeUsage = LightProbeUsage.Off;
                vertRenderer.allowOcclusionWhenDynamic = false;
                GameObject.Destroy(commonVertPrefab);
            };

            // f5 reads the shared animation clips and mask textures from baseRes, builds the UI
            // mask materials and pops the unit effect instance.
            Action f5 = () => 
            {
                Transform baseTransform = BattleDefine.baseRes.transform;

                BattleDefine.AnimCloseClip = baseTransform.Find("anim/ui_close").GetComponent<Animation>().GetClip("ui_close");
                BattleDefine.AnimOpenClip = baseTransform.Find("anim/ui_open").GetComponent<Animation>().GetClip("ui_open");

                // One material per mask id: the uiMaskShader with _MaskTex taken from the RawImage
                // under baseRes Icon/<id>. The shared dictionary is created the first time it is
                // needed.
                foreach(int maskId in KvData.MaskTextureIndex)
                {                    
                    Texture maskTexture = baseTransform.Find("Icon/"+maskId.ToString()).GetComponent<RawImage>().texture;
                    Material material = new Material(CSModelShaderManager.Instance.uiMaskShader);
                    material.SetTexture("_MaskTex", maskTexture);
                    if(CSModelShaderManager.Instance.uiMaskCommonMats == null)
                    {
                        CSModelShaderManager.Instance.uiMaskCommonMats = new Dictionary<int, Material>();
                    }
                    CSModelShaderManager.Instance.uiMaskCommonMats.Add(maskId, material);
                }

                // Each id in spineMaskIds puts its RawImage texture on that unit's EntityInfo.
                foreach(int maskId in spineMaskIds)
                {                    
                    Texture maskTexture = baseTransform.Find("spine/"+maskId.ToString()).GetComponent<RawImage>().texture;
                    EntityInfoManager.Instance.dict[maskId].maskTexture = maskTexture;
                }

                // The instance is moved 1000 up in y and kept across scene loads through
                // effectInit.
                effectInit = BattleProxy.rootLoader.Pop("Effect/Unit/500000.prefab") as GameObject;
                CustomUnityUtils.SetLocalPosition(effectInit.transform, 0, 1000, 0);
                GameObject.DontDestroyOnLoad(effectInit);

                // Runs the DT function named ClearNotUseTable after the base resources have been
                // read.
                Game.BussinessData.DT.LoadJsonByFunc("ClearNotUseTable");
            };

            // f6 starts async loads for the shared effects. Scene and skill effects go under
            // templateRootNode on customLayer3 and start inactive. UI effects go under the canvas
            // container.
            Action f6 = () => 
            {
                BattleDefine.dieEffect = new AsyncEffectLoader(new AsyncEffectLoaderSetting(){
                    effectId = 200021,
                    path = UtilsPath.GetSceneEffect(200021),
                    parent = BattleDefine.templateRootNode,
                    active = false,
                    isUI = false,
                    layer = KvData.Layer.customLayer3,
                });
                BattleDefine.dieEffect.Load();
                BattleDefine.heroEnterEffect5 = new AsyncEffectLoader(new AsyncEffectLoaderSetting(){
                    effectId = 200033,
                    path = UtilsPath.GetSceneEffect(200033),
                    parent = BattleDefine.templateRootNode,
                    active = false,
                    isUI = false,
                    layer = KvData.Layer.customLayer3,
                });
                BattleDefine.heroEnterEffect5.Load();
                BattleDefine.warmEffectTop = new AsyncEffectLoader(new AsyncEffectLoaderSetting(){
                    effectId = 80006,
                    path = UtilsPath.GetUIEffect(80006),
                    parent = canvasContainer.transform,
                    active = false,
                    isUI = true,
                });
                BattleDefine.warmEffectTop.Load();
                // The warm effect's y is −(SCREEN_HEIGHT − 1280)/8. A height of 1280 leaves it at
                // 0, and 1600 moves it to −40.
                CustomUnityUtils.SetAnchoredPosition(BattleDefine.warmEffectTop.rootTransform.GetComponent<RectTransform>(), 0, -(Define.SCREEN_HEIGHT-1280f)/8);
                BattleDefine.monsterEnterSelfEffect = new AsyncEffectLoader(new AsyncEffectLoaderSetting(){
                    effectId = 301109,
                    path = UtilsPath.GetSkillEffect(301109),
                    parent = BattleDefine.templateRootNode,
                    active = false,
                    isUI = false,
                    layer = KvData.Layer.customLayer3,
                });
                BattleDefine.monsterEnterSelfEffect.Load();
                BattleDefine.monsterEnterEnemyEffect = new AsyncEffectLoader(new AsyncEffectLoaderSetting(){
                    effectId = 301113,
                    path = UtilsPath.GetSkillEffect(301113),
                    parent = BattleDefine.templateRootNode,
                    active = false,
                    isUI = false,
                    layer = KvData.Layer.customLayer3,
                });
                BattleDefine.monsterEnterEnemyEffect.Load();
                BattleDefine.dieGoldOreEffect = new AsyncEffectLoader(new AsyncEffectLoaderSetting(){
                    effectId = 300724,
                    path = UtilsPath.GetSkillEffect(300724),
                    parent = BattleDefine.templateRootNode,
                    active = false,
                    isUI = false,
                    layer = KvData.Layer.customLayer3,
                });
                BattleDefine.dieGoldOreEffect.Load();
                BattleDefine.cellOpenEffect = new AsyncEffectLoader(new AsyncEffectLoaderSetting(){
                    effectId = 200034,
                    path = UtilsPath.GetSceneEffect(200034),
                    parent = BattleDefine.templateRootNode,
                    active = false,
                    isUI = false,
                    layer = KvData.Layer.customLayer3,
                });
                BattleDefine.cellOpenEffect.Load();
                BattleDefine.battleInEffect = new AsyncEffectLoader(new AsyncEffectLoaderSetting(){
                    effectId = 410008,
                    path = UtilsPath.GetUIEffect(410008),
                    parent = canvasContainer.transform,
                    active = false,
                    isUI = true,
                    layer = KvData.Layer.ui,
                    sorterOrder = 32001,
                });
                BattleDefine.battleInEffect.Load();
                // The battle-in and battle-out effects both use the ui layer with sorter order
                // 32001.
                BattleDefine.battleOutEffect = new AsyncEffectLoader(new AsyncEffectLoaderSetting(){
                    effectId = 410009,
                    path = UtilsPath.GetUIEffect(410009),
                    parent = canvasContainer.transform,
                    active = false,
                    isUI = true,
                    layer = KvData.Layer.ui,
                    sorterOrder = 32001,
                });
                BattleDefine.battleOutEffect.Load();

                BattleDefine.heroCanMergeEffect = new AsyncEffectLoader(new AsyncEffectLoaderSetting(){
                    effectId = 200023,
                    path = UtilsPath.GetSceneEffect(200023),
                    parent = BattleDefine.templateRootNode,
                    active = false,
                    isUI = false,
                    layer = KvData.Layer.customLayer3,
                });
                BattleDefine.heroCanMergeEffect.Load();
                BattleDefine.placePropEffect = new AsyncEffectLoader(new AsyncEffectLoaderSetting(){
                    effectId = 200026,
                    path = UtilsPath.GetSceneEffect(200026),
                    parent = BattleDefine.templateRootNode,
                    active = false,
                    isUI = false,
                    layer = KvData.Layer.customLayer3,
                });
                BattleDefine.placePropEffect.Load();

                string path;
                List<string> arySubName;
                int len;
                // The box loaders are built only when either array is missing; otherwise the
                // existing arrays are kept. Each of the five slots gets one gold and one blue
                // loader under boxNode.
                if(BattleDefine.boxEffectGold == null || BattleDefine.boxEffectBlue == null)
                {
                    Transform boxNode = BattleDefine.boxNode;
                    BattleDefine.boxEffectBlue = new AsyncEffectLoader[5];
                    BattleDefine.boxEffectGold = new AsyncEffectLoader[5];
                    for(int i=0; i<5; i++)
                    {
                        AsyncEffectLoaderSetting goldSetting = new AsyncEffectLoaderSetting(){
                            effectId = goldBoxEffectIds[i],
                            path = UtilsPath.GetUIEffect(goldBoxEffectIds[i]),
                            parent = boxNode,
                            active = false,
                            isUI = true,
                            layer = KvData.Layer.customLayer3,
                        };
                        AsyncEffectLoaderSetting blueSetting = new AsyncEffectLoaderSetting(){
                            effectId = blueBoxEffectIds[i],
                            path = UtilsPath.GetUIEffect(blueBoxEffectIds[i]),
                            parent = boxNode,
                            active = false,
                            isUI = true,
                            layer = KvData.Layer.customLayer3,
                        };
                        // Slots 1 and 3 get sorter order 0; the other slots keep whatever order
                        // the setting defaults to.
                        if(i==1 || i==3)
                        {
                            goldSetting.sorterOrder = 0;
                            blueSetting.sorterOrder = 0;
                        }
                        AsyncEffectLoader gold = new AsyncEffectLoader(goldSetting);
                        gold.Load();
                        AsyncEffectLoader blue = new AsyncEffectLoader(blueSetting);
                        blue.Load();
                        BattleDefine.boxEffectGold[i] = gold;
                        BattleDefine.boxEffectBlue[i] = blue;
                    }
                }

                // Takes a reference on the quality atlas, which __delete releases. Sub-sprites
                // whose names parse as integers go into qualityShadow under that number; for
                // example, "3" is stored under 3 and a name like "bg" is skipped.
                path = "Single/Atlas/Texture/QuaityColor.png";
                AssetMgrProxy.Instance.IncreaseReferenceCount(path);

                arySubName = AssetManager.GetSubObjectNames(path);
                len = arySubName.Count;
                for(int i = 0; i < len; i++)
                {
                    int index;
                    if(int.TryParse(arySubName[i], out index) == true)
                    {
                        EntityInfoManager.Instance.qualityShadow.Add(index, AssetManager.GetSubObject(typeof(Sprite), path, arySubName[i]) as Sprite);
                    }
                }
            };

            // f7 pops the equipment spine textures and the main scene backgrounds queued in
            // LoadCache. Each one gets a reference that __delete releases.
            Action f7 = () => 
            {
                foreach(var kv in EntityInfoManager.Instance.dict)
                {
                    int unitId = kv.Key;
                    EntityInfo info = kv.Value;

                    // For each equipment spine unit: one reference on its texture, which becomes
                    // spineTexture and the main texture of a new spineShader material. The
                    // material uses queue 3000, is named after the unit id, and the unit's bone is
                    // set to bp_weapon.
                    if(info.exInfo3 == BattleDefine.spineEqmTag)
                    {
                        string path1 = string.Format("Unit/{0}/{1}.png", unitId, unitId);
                        AssetMgrProxy.Instance.IncreaseReferenceCount(path1);
                        Texture texturePng = BattleProxy.rootLoader.Pop(path1) as Texture;
                        info.spineTexture = texturePng;

                        Material m = new Material(CSModelShaderManager.Instance.spineShader);
                        m.mainTexture = texturePng;
                        m.renderQueue = 3000;
                        m.name = unitId.ToString();

                        EntityInfoManager.Instance.dict[unitId].battleMat = m;
                        EntityInfoManager.Instance.dict[unitId].bone = "bp_weapon";
                    }
                }

                // Uses the same 610000 split as LoadCache. Popped textures go into mainSceneTexs
                // by scene_res_id, replacing any entry with the same key.
                foreach(var item in DT.SceneData.data_mainui_scene_config)
                {
                    if(Define.IS_ICEWORLD)
                    {
                        if(item.Value.scene_res_id >= 610000)
                        {
                            string bgPath = string.Format("Single/Atlas/MainScene/{0}.png", item.Value.scene_res_id);
                            AssetMgrProxy.Instance.IncreaseReferenceCount(bgPath);
                            EntityInfoManager.Instance.mainSceneTexs[item.Value.scene_res_id] = BattleProxy.rootLoader.Pop(bgPath) as Texture;
                        }
                    }
                    else
                    {
                        if(item.Value.scene_res_id < 610000)
                        {
                            string bgPath = string.Format("Single/Atlas/MainScene/{0}.png", item.Value.scene_res_id);
                            AssetMgrProxy.Instance.IncreaseReferenceCount(bgPath);
                            EntityInfoManager.Instance.mainSceneTexs[item.Value.scene_res_id] = BattleProxy.rootLoader.Pop(bgPath) as Texture;
                        }
                    }
                }
            };

            aryLoadFunc.Add(f1);
            aryLoadFunc.Add(f2);
            aryLoadFunc.Add(f3);
            aryLoadFunc.Add(f4);
            aryLoadFunc.Add(f5);
            aryLoadFunc.Add(f6);
            aryLoadFunc.Add(f7);
            

            // Adds eleven level gate steps only when Define.USE_RUNTIME_LEVELGATE is false.
            if(Define.USE_RUNTIME_LEVELGATE == false)
            {
                // f10 reads LevelShortGateData and LevelShortGateData1. Each later step passes the
                // previous table's name to CleanDataByFuncName and then reads the next table, so
                // table n is cleaned one firing after it is read. f99 cleans LevelShortGateData11.
                System.Action f10 = () => 
                {
                    LevelShortGateData levelShortGateData = DT.LevelShortGateData;
                    if(Define.USE_RUNTIME_LEVELGATE == false)
                    {
                        LevelShortGateData1 levelShortGateData1 = DT.LevelShortGateData1;
                    }
                };

                System.Action f11 = () => 
                {
                    // Cleans the table f10 read before reading LevelShortGateData2.
                    DT.CleanDataByFuncName("ClearDataTable", "LevelShortGateData1");
                    if(Define.USE_RUNTIME_LEVELGATE == false)
                    {
                        LevelShortGateData2 levelShortGateData1 = DT.LevelShortGateData2;
                    }
                };

                System.Action f12 = () => 
                {
                    DT.CleanDataByFuncName("ClearDataTable", "LevelShortGateData2");
                    if(Define.USE_RUNTIME_LEVELGATE == false)
                    {
                        LevelShortGateData3 levelShortGateData1 = DT.LevelShortGateData3;
                    }
                };

                System.Action f13 = () => 
                {
                    DT.CleanDataByFuncName("ClearDataTable", "LevelShortGateData3");
                    if(Define.USE_RUNTIME_LEVELGATE == false)
                    {
                        LevelShortGateData4 levelShortGateData4 = DT.LevelShortGateData4;
                    }
                };

                System.Action f14 = () => 
                {
                    DT.CleanDataByFuncName("ClearDataTable", "LevelShortGateData4");
                    if(Define.USE_RUNTIME_LEVELGATE == false)
                    {
                        LevelShortGateData5 levelShortGateData5 = DT.LevelShortGateData5;
                    }
                };

                System.Action f15 = () => 
                {
                    DT.CleanDataByFuncName("ClearDataTable", "LevelShortGateData5");
                    if(Define.USE_RUNTIME_LEVELGATE == false)
                    {
                        LevelShortGateData6 levelShortGateData6 = DT.LevelShortGateData6;
                    }
                };

                System.Action f16 = () => 
                {
                    DT.CleanDataByFuncName("ClearDataTable", "LevelShortGateData6");
                    if(Define.USE_RUNTIME_LEVELGATE == false)
                    {
                        LevelShortGateData7 levelShortGateData7 = DT.LevelShortGateData7;
                    }
                };

                System.Action f17 = () => 
                {
                    DT.CleanDataByFuncName("ClearDataTable", "LevelShortGateData7");
                    if(Define.USE_RUNTIME_LEVELGATE == false)
                    {
                        LevelShortGateData8 levelShortGateData8 = DT.LevelShortGateData8;
                    }
                };

                System.Action f18 = () => 
                {
                    DT.CleanDataByFuncName("ClearDataTable", "LevelShortGateData8");
                    if(Define.USE_RUNTIME_LEVELGATE == false)
                    {
                        LevelShortGateData9 levelShortGateData9 = DT.LevelShortGateData9;
                    }
                };

                System.Action f19 = () => 
                {
                    DT.CleanDataByFuncName("ClearDataTable", "LevelShortGateData9");
                    if(Define.USE_RUNTIME_LEVELGATE == false)
                    {
                        LevelShortGateData10 levelShortGateData10 = DT.LevelShortGateData10;
                    }
                };

                System.Action f20 = () => 
                {
                    DT.CleanDataByFuncName("ClearDataTable", "LevelShortGateData10");
                    if(Define.USE_RUNTIME_LEVELGATE == false)
                    {
                        LevelShortGateData11 levelShortGateData11 = DT.LevelShortGateData11;
                    }
                };

                // Added in chain order; swapping two of them would clean a table before its
                // reading step had run.
                aryLoadFunc.Add(f10);
                aryLoadFunc.Add(f11);
                aryLoadFunc.Add(f12);
                aryLoadFunc.Add(f13);
                aryLoadFunc.Add(f14);
                aryLoadFunc.Add(f15);
                aryLoadFunc.Add(f16);
                aryLoadFunc.Add(f17);
                aryLoadFunc.Add(f18);
                aryLoadFunc.Add(f19);
                aryLoadFunc.Add(f20);
            }
            
            // f99 is always the last step. It closes the level gate chain, unloads everything on
            // WebIos, and clears allLoading only once all other setup is done.
            Action f99 = () =>
            {
                if(Define.USE_RUNTIME_LEVELGATE == false)
                {
                    DT.CleanDataByFuncName("ClearDataTable", "LevelShortGateData11");
                }

                if(KvData.WebIos == true)
                {
                    AssetUnloadManager.Instance.DoUnloadAll(true);
                }
                EntityInfoManager.Instance.allLoading = false;
            };

            aryLoadFunc.Add(f99);
            

            // For example, 7 + 11 + 1 = 19 steps with the level gate chain and 8 without.
            // GetLoadingProgress divides by this count.
            maxLoadingProgress = aryLoadFunc.Count;

            // Each firing of this timer calls Update, which runs one step.
            timer = TimerManager.Instance.AddTimer(0, 0, this.Update);
            
        }

        /// <summary>
        /// Fraction of setup steps done; 5 of 19 gives about 0.263.
        /// </summary>
        public float GetLoadingProgress()
        {
            return 1.0f * this.loadingProgress / this.maxLoadingProgress;
        }

        /// <summary>
        /// Runs the head of the queue, removes it and counts it. Once the queue is empty, the next
        /// firing sets isComplete and removes the timer.
        /// </summary>
        void Update(object args)
        {
            if(this.aryLoadFunc.Count > 0)
            {
                // If a step throws, the removal and the counter increment below are skipped, so
                // that step stays at the head of the queue.
                this.aryLoadFunc[0]();
                this.aryLoadFunc.RemoveAt(0);
                this.loadingProgress++;
            }
            else
            {
                // This branch runs only on the firing after the last step, so isComplete becomes
                // true one firing after loadingProgress reaches maxLoadingProgress.
                this.isComplete = true;
                if(timer != null)
                {
                    TimerManager.Instance.RemoveTimer(timer);
                    timer = null;
                }
            }
        }
    }
}
