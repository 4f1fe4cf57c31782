/*
 * Loads the battle map, keeps at most one earlier map hidden for reuse, and positions its
 * platform, highland and mount nodes for the current battle. LoadScene either re-enters the cached
 * map through a MapLoader given its stored light map record, or releases any cache and loads the
 * map afresh. Both load callbacks place the scene at the origin, run LoadSceneItem then SetMirror,
 * and finally notify BattleEnterCtrl. ResetData moves the live scene into the cache.
 * SetHighLandState's fallback branch reads the offset stored during LoadSceneItem, so it only sees
 * the loaded value, rather than the default 0, once a scene has been loaded.
 */
using Game.Logic;
using static Game.Bussiness.KvData;
using System;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Game.Bussiness
{
    public class BattleSceneProxy : Proxy
    {
        public BattleSceneProxy(Facade facade) : base(facade)
        {
        }
        /// <summary>
        /// The proxy references are static, so every instance shares them. battlePvpProxy and
        /// battleProxy are looked up only while they are null, whereas battleChessProxy is looked
        /// up again on every reload.
        /// </summary>
        public override void OnLuaReload()
        {
            if (battlePvpProxy == null)
                battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
            if (battleProxy == null)
                battleProxy = Facade.GetProxy<BattleProxy>();
            battleChessProxy = Facade.GetProxy<BattleChessProxy>();
        }

        /// <summary>
        /// Initialization only resolves the peer proxies. This sets the static references before
        /// any load or highland call uses them.
        /// </summary>
        public override void OnInitialize()
        {
            OnLuaReload();
        }
        /// <summary>
        /// Loader for the map being fetched. It is replaced on each LoadScene, and ClearMapLoader
        /// drops it when its callback fires or data is reset.
        /// </summary>
        private MapLoader mapLoader;
        /// <summary>
        /// The scene shown now. It is null after ResetData until a load callback runs.
        /// </summary>
        public BattleSceneElement curScene;
        /// <summary>
        /// Scene hidden by ResetData and kept for reuse when the next LoadScene asks for the same
        /// assetId. Only one scene is held at a time.
        /// </summary>
        private BattleSceneElement cacheScene;
        /// <summary>
        /// Map id of the latest LoadScene request. It selects the branches taken in
        /// SetHighLandState and SetScenePlatformOffsetY.
        /// </summary>
        public int assetId;
        /// <summary>
        /// Last value passed to SetScenePlatformOffsetY. It is read by the fallback branch of
        /// SetHighLandState.
        /// </summary>
        private float offsetY;
        private static BattlePvpProxy battlePvpProxy;
        private static BattleProxy battleProxy;
        private static BattleChessProxy battleChessProxy;

        /// <summary>
        /// Calls DeleteMe on the loader and clears the field, so an earlier loader is released
        /// before a new one is made. With no loader this does nothing.
        /// </summary>
        private void ClearMapLoader()
        {
            if (mapLoader != null)
            {
                mapLoader.DeleteMe();
                mapLoader = null;
            }
        }
        /// <summary>
        /// Releases the loader and hides the live scene instead of destroying it. Its element,
        /// including its light map record, moves to cacheScene so that LoadScene can reuse it.
        /// </summary>
        public override void ResetData()
        {
            ClearMapLoader();
            if (curScene != null)
            {
                // Stamps the hide time on the element before it moves into the cache.
                curScene.time = Logic.Utils.GetTimeInSecond();
                curScene.gameObject.SetSmartActive(false);
                cacheScene = curScene;
                curScene = null;
            }
        }
        /// <summary>
        /// Example: after ResetData on map 9101, LoadScene(9101) takes the cache path and
        /// OnLoadSceneCache fires. LoadScene(9010) instead releases the cached light map, destroys
        /// its object and loads map 9010 through OnLoadScene.
        /// </summary>
        public void LoadScene(int resId)
        {
            LightmapManager.Instance.OpenRelease(false);
            assetId = resId;
            if (cacheScene != null && DebugUtils.IS_DEBUG)
            {
                // Logged only when DebugUtils.IS_DEBUG is set and a cache exists.
                PrintUtils.LogFormat("CacheScene AssetId.%s , Now.%s", cacheScene.assetId, assetId);
            }
            // On a match, the loader is driven by LoadByLightMapRecord with the cached record
            // rather than by Load, and its callback adopts cacheScene.
            if (cacheScene != null && cacheScene.assetId == assetId)
            {
                ClearMapLoader();
                mapLoader = new MapLoader(assetId, OnLoadSceneCache);
                mapLoader.LoadByLightMapRecord(cacheScene.lightMapRecord);
            }
            else
            {
                // A different map cannot use the cache, so the cached light map is released and
                // its GameObject destroyed before the new load starts.
                if (cacheScene != null)
                {
                    LightmapManager.Instance.ReleaseLightMap(cacheScene.lightMapRecord);
                    UnityEngine.Object.Destroy(cacheScene.gameObject);
                    cacheScene = null;
                }
                ClearMapLoader();
                mapLoader = new MapLoader(assetId, OnLoadScene);
                mapLoader.Load();
            }
        }
        /// <summary>
        /// Ignores the GameObject it receives and promotes cacheScene to curScene, so cacheScene
        /// must still be set when the loader calls back. Layers and light maps are not applied
        /// again on this path.
        /// </summary>
        private void OnLoadSceneCache(int mapId, GameObject gameObject)
        {
            ClearMapLoader();
            curScene = cacheScene;
            cacheScene = null;
            Transform sceneTrans = curScene.gameObject.transform;
            // Resets the root to the origin, as the fresh load path does, before nodes are offset
            // and mirrored.
            sceneTrans.SetPosition(0, 0, 0);
            LoadSceneItem(sceneTrans);
            SetMirror();
            // Runs last, so BattleEnterCtrl is told only after the scene is positioned, offset and
            // mirrored.
            Facade.GetCtrl<BattleEnterCtrl>().OnLoadedSceneAssest();
        }
        /// <summary>
        /// Wraps a freshly loaded map in a new BattleSceneElement. It moves the map to customLayer1
        /// and applies its LightMapRecord before the element becomes curScene.
        /// </summary>
        private void OnLoadScene(int assetId, GameObject sceneObj)
        {
            ClearMapLoader();
            sceneObj.ChangeLayers(Layer.customLayer1);
            var lightmapRecord = sceneObj.GetComponent<LightMapRecord>();
            LightmapManager.Instance.ApplyLightmaps(lightmapRecord);
            BattleSceneElement element = new BattleSceneElement();
            element.assetId = assetId;
            element.gameObject = sceneObj;
            element.lightMapRecord = lightmapRecord;
            curScene = element;
            Transform sceneTrans = curScene.gameObject.transform;
            sceneTrans.SetPosition(0, 0, 0);
            LoadSceneItem(sceneTrans);
            SetMirror();
            Facade.GetCtrl<BattleEnterCtrl>().OnLoadedSceneAssest();
        }

        /// <summary>
        /// Orients the SceneItem child (groupRoot) and the GameObject child (groudRoot). In a
        /// flipped battle that is not cooperate, both turn 180 degrees about Y. In cooperate
        /// battles, both move to local z 28.55 with zero rotation. In every non-flipped case,
        /// rotation is reset to zero, so a reused cached scene drops any earlier flip.
        /// </summary>
        private void SetMirror()
        {
            GameObject sceneObj = curScene.gameObject;
            Transform trans = sceneObj.transform;
            Transform groupRoot = sceneObj.transform.Find("SceneItem");
            Transform groudRoot = sceneObj.transform.Find("GameObject");
            if (battleProxy.IsFlipBattle())
            {
                if (Facade.GetProxy<BattleProxy>().battleType == BattleDefine.BattleType.cooperate)
                {
                    groupRoot.SetLocalPosition(0, 0, 28.55f);
                    groudRoot.SetLocalPosition(0, 0, 28.55f);
                    groupRoot.SetLocalEulerAngles(0, 0, 0);
                    groudRoot.SetLocalEulerAngles(0, 0, 0);
                }
                else
                {
                    groupRoot.SetLocalEulerAngles(0, 180, 0);
                    groudRoot.SetLocalEulerAngles(0, 180, 0);
                }
            }
            else
            {
                if (Facade.GetProxy<BattleProxy>().battleType == BattleDefine.BattleType.cooperate)
                {
                    groupRoot.SetLocalPosition(0, 0, 28.55f);
                    groudRoot.SetLocalPosition(0, 0, 28.55f);
                }
                if (groupRoot != null)
                {
                    groupRoot.SetLocalEulerAngles(0, 0, 0);
                }
                if (groudRoot != null)
                {
                    groudRoot.SetLocalEulerAngles(0, 0, 0);
                }
            }
        }
        /// <summary>
        /// Sets only the local y, to defval plus offsetY, keeping x and z; a missing node is
        /// ignored. Example: defval -99.6 with offsetY -1.5 gives y -101.1.
        /// </summary>
        private void SetNodeOffset(Transform trans, float defval, float offsetY)
        {
            if (trans == null)
            {
                return;
            }
            Vector3 pos = trans.localPosition;
            trans.SetLocalPosition(pos.x, defval + offsetY, pos.z);
        }

        /// <summary>
        /// Raises or lowers one side's highland and mount nodes, so that one of the pair sits at
        /// the visible height and the other is sunk. assetId chooses the layout. groudIndex 1
        /// selects side 1 and any other value side 2. Nothing happens before a scene is loaded.
        /// </summary>
        public void SetHighLandState(int groudIndex, bool isShowMount)
        {
            if (curScene == null)
            {
                return;
            }
            // In these maps the pair swaps between y -99.3 and -47.3 at fixed x and z. Showing a
            // mount puts the highland at -99.3 and the mount at -47.3.
            if (assetId == 9101 || assetId == 9111 || assetId == 9112 || assetId == 9113 || assetId == 9114)
            {
                Transform sceneObj = curScene.gameObject.transform;
                Transform highLand1 = sceneObj.Find("HighLand1");
                Transform highLand2 = sceneObj.Find("HighLand2");
                Transform mount1 = sceneObj.Find("Mount1");
                Transform mount2 = sceneObj.Find("Mount2");
                bool isMyShow = false;
                bool isOtherShow = false;
                // Side 1 reads only isMyShow below and side 2 only isOtherShow, so in both cases
                // the flag that moves the nodes equals isShowMount.
                if (groudIndex == 1)
                {
                    BattleRoleStrategyEntity roleData = battleChessProxy.GetRoleStrategyEntity(2);
                    isMyShow = isShowMount;
                    isOtherShow = !roleData.isUnMount;
                }
                else
                {
                    isMyShow = !battleChessProxy.GetRoleStrategyEntity(1).isUnMount;
                    isOtherShow = isShowMount;
                }
                // These tests use Unity's object truth check, so all four nodes must exist before
                // anything moves.
                if (highLand1 && highLand2 && mount1 && mount2)
                {
                    // Side 1 always uses the x -7.22 slot and side 2 the x 6.775 slot. IsMe(1)
                    // only picks which named pair goes there: HighLand2/Mount2 for side 1 when it
                    // is true, HighLand1/Mount1 when it is false.
                    if (battlePvpProxy.IsMe(1))
                    {
                        if (groudIndex == 1)
                        {
                            highLand2.SetLocalPosition(-7.22f, isMyShow ? -99.3f : -47.3f, 13.905f);//我 无马
                            mount2.SetLocalPosition(-7.14f, isMyShow ? -47.3f : -99.3f, 13.65f);//他 无马
                        }
                        else
                        {
                            highLand1.SetLocalPosition(6.775f, isOtherShow ? -99.3f : -47.3f, 13.94f);//我 无马
                            mount1.SetLocalPosition(6.84f, isOtherShow ? -47.3f : -99.3f, 13.65f);//他 无马
                        }
                    }
                    else
                    {
                        if (groudIndex == 1)
                        {
                            highLand1.SetLocalPosition(-7.22f, isMyShow ? -99.3f : -47.3f, 13.905f);//我 无马
                            mount1.SetLocalPosition(-7.14f, isMyShow ? -47.3f : -99.3f, 13.65f);//他 无马
                        }
                        else
                        {
                            highLand2.SetLocalPosition(6.775f, isOtherShow ? -99.3f : -47.3f, 13.94f);//我 无马
                            mount2.SetLocalPosition(6.84f, isOtherShow ? -47.3f : -99.3f, 13.65f);//他 无马
                        }
                    }
                }
            }
            else if (assetId == 9010 || assetId == 9020 || assetId == 9601)
            {
                Transform sceneObj = curScene.gameObject.transform;
                if (groudIndex == 1)
                {
                    Transform highLand1 = sceneObj.Find("HighLand1");
                    Transform mount1 = sceneObj.Find("Mount1");
                    if (mount1 != null && highLand1 != null)
                    {
                        Vector3 highLand1Pos = highLand1.localPosition;
                        Vector3 mount1Pos = mount1.localPosition;
                        if (isShowMount)
                        {
                            highLand1.SetLocalPosition(highLand1Pos.x, -101, highLand1Pos.z);
                            mount1.SetLocalPosition(mount1Pos.x, -99.5f, mount1Pos.z);
                        }
                        else
                        {
                            highLand1.SetLocalPosition(highLand1Pos.x, -99.5f, highLand1Pos.z);
                            mount1.SetLocalPosition(mount1Pos.x, -101, mount1Pos.z);
                        }
                    }
                }
                else
                {
                    Transform highLand2 = sceneObj.Find("HighLand2");
                    Transform mount2 = sceneObj.Find("Mount2");
                    if (mount2 != null && highLand2 != null)
                    {
                        Vector3 highLand2Pos = highLand2.localPosition;
                        Vector3 mount2Pos = mount2.localPosition;
                        if (isShowMount)
                        {
                            highLand2.SetLocalPosition(highLand2Pos.x, -101, highLand2Pos.z);
                            mount2.SetLocalPosition(mount2Pos.x, -99.5f, mount2Pos.z);
                        }
                        else
                        {
                            highLand2.SetLocalPosition(highLand2Pos.x, -99.5f, highLand2Pos.z);
                            mount2.SetLocalPosition(mount2Pos.x, -101, mount2Pos.z);
                        }
                    }
                }
            }
            else
            {
                Transform sceneObj = curScene.gameObject.transform;
                Transform highLand1 = sceneObj.Find("HighLand1");
                Transform mount1 = sceneObj.Find("Mount1");
                if (isShowMount)
                {
                    Vector3 highLand1Pos = highLand1.localPosition;
                    Vector3 mount1Pos = mount1.localPosition;
                    highLand1.SetLocalPosition(highLand1Pos.x, -99.6f, highLand1Pos.z);
                    mount1.SetLocalPosition(mount1Pos.x, -99.6f + offsetY + 0.1f, mount1Pos.z);
                }
                else
                {
                    Vector3 highLand1Pos = highLand1.localPosition;
                    Vector3 mount1Pos = mount1.localPosition;
                    highLand1.SetLocalPosition(highLand1Pos.x, -99.6f + offsetY + 0.1f, highLand1Pos.z);
                    mount1.SetLocalPosition(mount1Pos.x, -99.6f, mount1Pos.z);
                }
            }

        }
        /// <summary>
        /// Stores offsetY first, because the SetHighLandState call in the first branch reads that
        /// field. It then adjusts, per map, the children of SceneItem named assetId * 100 + n,
        /// along with the highland and mount nodes. It returns early when the scene has no
        /// SceneItem child.
        /// </summary>
        private void SetScenePlatformOffsetY(float offsetY)
        {
            this.offsetY = offsetY;
            Transform sceneObj = curScene.gameObject.transform;
            if (sceneObj == null)
            {
                return;
            }
            Transform groupRoot = sceneObj.Find("SceneItem");
            if (groupRoot == null)
            {
                return;
            }
            // && binds tighter than ||, so this matches ids 9900 to 9998 plus 9201, 9301, 9401,
            // 9402 and 9501.
            if (assetId >= 9900 && assetId < 9999 || assetId == 9201 || assetId == 9301 || assetId == 9401 || assetId == 9501 || assetId == 9402 || assetId == 9501 || assetId == 9402)
            {
                // Child names are built from assetId; for assetId 9901 they are 990101, 990102 and
                // 990103.
                Transform sceneTrans1 = groupRoot.Find((assetId * 100 + 1).ToString());
                Transform sceneTrans2 = groupRoot.Find((assetId * 100 + 2).ToString());
                Transform sceneTrans3 = groupRoot.Find((assetId * 100 + 3).ToString());
                // Node 1 has base y -99.6 and nodes 2 and 3 have base y -40, each shifted by
                // offsetY.
                SetNodeOffset(sceneTrans1, -99.6f, offsetY);
                SetNodeOffset(sceneTrans2, -40, offsetY);
                SetNodeOffset(sceneTrans3, -40, offsetY);
                // A mount id of 0 counts as no mount. These ids are in neither of
                // SetHighLandState's first two lists, so the call takes its fallback branch and
                // moves HighLand1 and Mount1.
                int mountId = battlePvpProxy.GetRoleMountId(1);
                SetHighLandState(1, mountId != 0);
            }
            else if (assetId == 9010 || assetId == 9020 || assetId == 9601)
            {
                Transform highLand1 = sceneObj.Find("HighLand1");
                Transform highLand2 = sceneObj.Find("HighLand2");
                Transform mount1 = sceneObj.Find("Mount1");
                Transform mount2 = sceneObj.Find("Mount2");
                // Sets both sides at once, using the same heights SetHighLandState uses for these
                // maps. Mount ids for sides 1 and 2 come from battlePvpProxy.
                int mountId1 = battlePvpProxy.GetRoleMountId(1);
                int mountId2 = battlePvpProxy.GetRoleMountId(2);
                bool isShowMount1 = mountId1 != 0;
                bool isShowMount2 = mountId2 != 0;
                Vector3 highLand1Pos = highLand1.localPosition;
                Vector3 mount1Pos = mount1.localPosition;
                if (isShowMount1)
                {
                    highLand1.SetLocalPosition(highLand1Pos.x, -101, highLand1Pos.z);
                    mount1.SetLocalPosition(mount1Pos.x, -99.5f, mount1Pos.z);
                }
                else
                {
                    highLand1.SetLocalPosition(highLand1Pos.x, -99.5f, highLand1Pos.z);
                    mount1.SetLocalPosition(mount1Pos.x, -101, mount1Pos.z);
                }
                Vector3 highLand2Pos = highLand2.localPosition;
                Vector3 mount2Pos = mount2.localPosition;
                if (isShowMount2)
                {
                    highLand2.SetLocalPosition(highLand2Pos.x, -101, highLand2Pos.z);
                    mount2.SetLocalPosition(mount2Pos.x, -99.5f, mount2Pos.z);
                }
                else
                {
                    highLand2.SetLocalPosition(highLand2Pos.x, -99.5f, highLand2Pos.z);
                    mount2.SetLocalPosition(mount2Pos.x, -101, mount2Pos.z);
                }
            }
            else if (assetId == 9101 || assetId == 9111 || assetId == 9112 || assetId == 9113 || assetId == 9114)
            {
                // Passes false to SetSmartActive for node 2, offsets nodes 6 and 7 from base y
                // -46, and zeroes the sprite sorting order of nodes 3 to 5 when they exist.
                Transform sceneTrans2 = groupRoot.Find((assetId * 100 + 2).ToString()); // 合作山1
                sceneTrans2.SetSmartActive(false);
                Transform sceneTrans6 = groupRoot.Find((assetId * 100 + 6).ToString()); // 合作山坡1
                Transform sceneTrans7 = groupRoot.Find((assetId * 100 + 7).ToString()); // 合作山坡2
                SetNodeOffset(sceneTrans6, -46f, offsetY);
                SetNodeOffset(sceneTrans7, -46f, offsetY);
                Transform sceneTrans3 = groupRoot.Find((assetId * 100 + 3).ToString()); // 合作地
                if (sceneTrans3 != null)
                {
                    sceneTrans3.GetComponent<SpriteRenderer>().sortingOrder = 0;
                }
                Transform sceneTrans4 = groupRoot.Find((assetId * 100 + 4).ToString()); // 合作地
                if (sceneTrans4 != null)
                {
                    sceneTrans4.GetComponent<SpriteRenderer>().sortingOrder = 0;
                }
                Transform sceneTrans5 = groupRoot.Find((assetId * 100 + 5).ToString()); // 合作天空
                if (sceneTrans5 != null)
                {
                    sceneTrans5.GetComponent<SpriteRenderer>().sortingOrder = 0;
                }
                Transform highLand1 = sceneObj.Find("HighLand1");
                Transform highLand2 = sceneObj.Find("HighLand2");
                Transform mount1 = sceneObj.Find("Mount1");
                Transform mount2 = sceneObj.Find("Mount2");
                int mountId1 = battlePvpProxy.GetRoleMountId(1);
                int mountId2 = battlePvpProxy.GetRoleMountId(2);
                bool isShowMount1 = mountId1 != 0;
                bool isShowMount2 = mountId2 != 0;
                if (highLand1 && highLand2 && mount1 && mount2)
                {
                    // Both sides are placed at once. Side 1's flag drives the x -7.22 slot and
                    // side 2's flag the x 6.775 slot, with IsMe(1) choosing which named pair fills
                    // each slot, as in SetHighLandState.
                    if (battlePvpProxy.IsMe(1))
                    {
                        highLand1.SetLocalPosition(6.775f, isShowMount2 ? -99.3f : -47.3f, 13.94f);
                        highLand2.SetLocalPosition(-7.22f, isShowMount1 ? -99.3f : -47.3f, 13.905f);
                        mount1.SetLocalPosition(6.84f, isShowMount2 ? -47.3f : -99.3f, 13.65f);
                        mount2.SetLocalPosition(-7.14f, isShowMount1 ? -47.3f : -99.3f, 13.65f);
                    }
                    else
                    {
                        highLand2.SetLocalPosition(6.775f, isShowMount2 ? -99.3f : -47.3f, 13.94f);
                        highLand1.SetLocalPosition(-7.22f, isShowMount1 ? -99.3f : -47.3f, 13.905f);
                        mount2.SetLocalPosition(6.84f, isShowMount2 ? -47.3f : -99.3f, 13.65f);
                        mount1.SetLocalPosition(-7.14f, isShowMount1 ? -47.3f : -99.3f, 13.65f);
                    }
                }
            }
        }
        /// <summary>
        /// Derives the platform offset by scaling BattleDefine.offsetY by -0.001 and subtracting 1.
        /// For example, 500 gives -0.5 - 1 = -1.5, which SetScenePlatformOffsetY stores and
        /// applies.
        /// </summary>
        public void LoadSceneItem(Transform sceneTrans)
        {
            var offset = -BattleDefine.offsetY * 0.001f - 1;
            SetScenePlatformOffsetY(offset);
        }

    }
}
