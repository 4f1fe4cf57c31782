/*
 * Plays pooled battle map effects, the box-drop animation and the slot-machine icon setup for each
 * player group on the battle map. Most Show methods follow one route: take an instance from
 * MapEffectManager's pool by key, or else clone the loaded prefab from BattleDefine under the
 * group's map-effect node. They then set its layer, rotation and position, and wrap it in an
 * EffectPlay kept in effectPlays (hero marks also go in heroDragEffects) so the Clear methods can
 * delete it. Grid positions from battleLevelProxy are in thousandths and are scaled by 0.001, and
 * flipped battles turn effects 180 degrees around Y. Box drops are tracked per entity id in
 * boxEffectItems from ShowBoxDrop through ShowBoxDropAnim to ShowBoxOpenAnim or ShowBoxClean, and
 * CreateSlotsIcon starts the load whose listener, NeedIconLoaded, fills the slot sprites.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering.Universal;
using LuaInterface;

using static Game.BussinessData.DT;
using Game.BussinessData;

namespace Game.Bussiness
{
    public class MapEffect : BaseClass
    {


        /// <summary>
        /// Batch loader for the slot icons. It is non-null only between CreateSlotsIcon and the end
        /// of NeedIconLoaded, or until ClearIconLoader drops it. That is how ClearIconLoader tells
        /// a pending load from a finished one.
        /// </summary>
        private AssetBatchLoader assetDrawIconLoader;
        /// <summary>
        /// Holds each EffectPlay started by the Show methods of this class, so ClearPlayEffect or
        /// ClearEffect can delete them all at once.
        /// </summary>
        private List<EffectPlay> effectPlays = new List<EffectPlay>();
        /// <summary>
        /// Holds the star-up mark and merge EffectPlays. Each one is also stored in effectPlays, so
        /// the same object can be reached from both lists.
        /// </summary>
        private List<EffectPlay> heroDragEffects = new List<EffectPlay>();

        /// <summary>
        /// Asset paths queued by the last CreateSlotsIcon, in request order. NeedIconLoaded pops
        /// sprites and raises reference counts in this order, and ClearIconLoader walks the same
        /// list to lower them.
        /// </summary>
        private List<string> iconConfigList = new List<string>();

        private bool warningEffectStatus = false;
        private bool isPainRoad = false;

        /// <summary>
        /// These static proxy references are filled by OnLuaReload and shared by every method
        /// below.
        /// </summary>
        private static BattleLevelProxy battleLevelProxy;
        private static BattlePvpProxy battlePvpProxy;
        private static BattleProxy battleProxy;
        private static BattleSceneProxy battleSceneProxy;
        private static BattleFacade battleFacade;
        private static BattleEnterCtrl battleEnterCtrl;

        /// <summary>
        /// Box-drop state keyed by the entity id given to ShowBoxDrop. An entry exists from the
        /// spine loader callback until ShowBoxOpenAnim's delayed cleanup or ShowBoxClean removes
        /// it.
        /// </summary>
        private Dictionary<int, BoxEffectElement> boxEffectItems = new Dictionary<int, BoxEffectElement>();


        /// <summary>
        /// Built when the type is first used. The private constructor calls OnLuaReload, so the
        /// proxies are fetched at that moment.
        /// </summary>
        public static MapEffect Instance = new MapEffect();

        private MapEffect()
        {
            OnLuaReload();
        }

        /// <summary>
        /// Each line fills its field only when it is still null. Calling this again after a reload
        /// keeps proxies already held and fetches only the missing ones.
        /// </summary>
        public void OnLuaReload()
        {
            battleLevelProxy = battleLevelProxy == null ? Facade.GetProxy<BattleLevelProxy>() : battleLevelProxy;
            battlePvpProxy = battlePvpProxy == null ? Facade.GetProxy<BattlePvpProxy>() : battlePvpProxy;
            battleProxy = battleProxy == null ? Facade.GetProxy<BattleProxy>() : battleProxy;
            battleSceneProxy = battleSceneProxy == null ? Facade.GetProxy<BattleSceneProxy>() : battleSceneProxy;
            battleFacade = battleFacade == null ? Facade.GetFacade<BattleFacade>() : battleFacade;
        }



        /// <summary>
        /// Releases played effects and the slot icon loader, but boxEffectItems is left alone;
        /// ShowBoxClean handles those.
        /// </summary>
        public void DestroyAll()
        {
            ClearPlayEffect();
            ClearHeroDragEffect();
            ClearEffect();
            ClearIconLoader();
        }

        /// <summary>
        /// Resets the pain-road flag without raising OnShowPainRoad, unlike IsPainRoad.
        /// </summary>
        public void Show()
        {
            isPainRoad = false;
        }

        private void ClearPlayEffect()
        {
            //播放列表
            foreach (var item in effectPlays)
            {
                item.DeleteMe();
            }
            effectPlays.Clear();
        }

        /// <summary>
        /// Runs the same loop as ClearPlayEffect and is the public way to delete every played
        /// effect.
        /// </summary>
        public void ClearEffect()
        {
            //播放列表
            foreach (var item in effectPlays)
            {
                item.DeleteMe();
            }
            effectPlays.Clear();
        }

        /// <summary>
        /// Deletes only the star-up and merge effects. Their references stay in effectPlays until
        /// that list is cleared.
        /// </summary>
        public void ClearHeroDragEffect()
        {
            //英雄拖拽特效列表
            foreach (var item in heroDragEffects)
            {
                item.DeleteMe();
            }
            heroDragEffects.Clear();
        }

        /// <summary>
        /// Drops a pending loader, or, once NeedIconLoaded has raised the counts, undoes one
        /// increase per path recorded in iconConfigList.
        /// </summary>
        public void ClearIconLoader()
        {
            if (assetDrawIconLoader != null)
            {
                assetDrawIconLoader.DeleteMe();
                assetDrawIconLoader = null;
            }
            else
            {
                // Only a finished load (NeedIconLoaded) raised the counts; a pending loader did not.
                for (int i = 0; i < iconConfigList.Count; i++)
                {
                    AssetMgrProxy.Instance.DecreaseReferenceCount(iconConfigList[i]);
                }
            }
            // Cleared in both branches, so the next CreateSlotsIcon starts from an empty path
            // list.
            iconConfigList.Clear();
        }

        //格子icon打开特效
        public void ShowOpenCellEffect(int groupIndex, int grid)
        {
            // Grid positions come back in thousandths. For example, x = 1500 and z = -2000 become
            // local 1.5 and -2.0 below.
            TinyPos m = battleLevelProxy.GetGridPos(grid);
            int x = m.x;
            int z = m.z;
            float offsetY = BattleDefine.offsetY * 0.001f;
            string poolKey = "cell_open_effect";

            Transform mapEffectNode = MultiPlayer.Instance.GetMapEffectNode(groupIndex);

            // A pooled instance is reused first. When the pool is empty and the prefab has not
            // finished loading, the method returns and nothing is shown.
            GameObject effect = MapEffectManager.Instance.Pop(poolKey);
            if (effect != null)
            {
                // This SetParent keeps the world position, unlike the other methods, but the local
                // position is overwritten below either way.
                effect.transform.SetParent(mapEffectNode);
            }
            else
            {
                if (BattleDefine.cellOpenEffect.isLoading)
                {
                    return;
                }
                effect = AssetMgrProxy.Instance.CloneGameObjectByParent(BattleDefine.cellOpenEffect.effectObject, mapEffectNode);
            }

            // The base layer is mapped through TranslateLayer with the group index, so the same
            // base layer can give a different layer per group.
            int layer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer3, groupIndex);
            LogicUtils.SetSmartActiveAndLayer(effect, true, layer);

            // Flipped battles rotate the effect 180 degrees around Y. The scaled position is the
            // same in both branches.
            if (battleProxy.IsFlipBattle())
            {
                effect.transform.SetEulerAngles(0, 180, 0);
                effect.SetObjLocalPosition(x * 0.001f, offsetY, z * 0.001f);
            }
            else
            {
                effect.transform.SetEulerAngles(0, 0, 0);
                effect.SetObjLocalPosition(x * 0.001f, offsetY, z * 0.001f);
            }

            // The EffectPlay carries the pool key the instance was popped under and runs with a
            // duration of 1.8. It is kept in effectPlays so the Clear methods can delete it.
            EffectPlay ep = new EffectPlay();
            ep.SetPoolKey(poolKey);
            ep.Play(effect, 1.8f, null);
            effectPlays.Add(ep);

        }



        public void ShowMosterEnterEffect(int grid)
        {
        }

        public void CleanMosterEnterEffect()
        {
        }

        public void ShowMosterRoadG1(List<List<int>> gridSpList)
        {
        }

        /// <summary>
        /// Stores the flag, then raises OnShowPainRoad on battleFacade so listeners see the new
        /// value.
        /// </summary>
        public void IsPainRoad(bool isShow)
        {
            isPainRoad = isShow;
            battleFacade.NotifyEvent("OnShowPainRoad");
        }

        public void ShowPainRoadHightLightG1(float value)
        {
        }

        public void ShowMosterRoadHightLightG1(float value)
        {
        }

        public void ShowMosterRoadHightLightG2(float value)
        {
        }

        public void ShowCanUnlockGridEffect(int groupIndex, List<int> gridList)
        {
        }

        /// <summary>
        /// Here x and z are used as local coordinates unchanged, while ShowOpenCellEffect scales
        /// raw grid values by 0.001. Only the Y offset is converted from thousandths in this
        /// method.
        /// </summary>
        public void ShowHeroEnterEffectXZ(int groupIndex, float x, float z, int quality)
        {

            float offsetY = BattleDefine.LogicOffsetY.heroEnterEffect * 0.001f;

            string poolKey = "hero_enter_effect5";

            Transform mapEffectNode = MultiPlayer.Instance.GetMapEffectNode(groupIndex);
            // Pooled instances are reparented with worldPositionStays false, so their local
            // transform values are kept until they are set below.
            GameObject effect = MapEffectManager.Instance.Pop(poolKey);
            if (effect != null)
            {
                effect.transform.SetParent(mapEffectNode, false);
            }
            else
            {
                if (BattleDefine.heroEnterEffect5.isLoading)
                {
                    return;
                }
                effect = AssetMgrProxy.Instance.CloneGameObjectByParent(BattleDefine.heroEnterEffect5.effectObject, mapEffectNode);
            }

            int layer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer3, groupIndex);
            LogicUtils.SetSmartActiveAndLayer(effect, true, layer);

            // The effect is tilted 90 degrees about X in both cases, and flipped battles add 180
            // degrees about Y.
            if (battleProxy.IsFlipBattle())
            {
                effect.transform.SetEulerAngles(90, 180, 0);

            }
            else
            {
                effect.transform.SetEulerAngles(90, 0, 0);
            }

            effect.SetObjLocalPosition(x, offsetY, z);

            EffectPlay ep = new EffectPlay();
            ep.SetPoolKey(poolKey);
            // Runs with a duration of 0.8, shorter than the cell-open effect.
            ep.Play(effect, 0.8f, null);
            effectPlays.Add(ep);
        }

        public void ShowHeroEnterEffect(int groupIndex, int grid, int quality)
        {
            // Converts the grid to display XZ for this group and delegates. Callers with a grid
            // and callers with coordinates therefore share one placement path.
            TinyPosF m = BattleUtils.GetGridShowPosXZ(grid, groupIndex);
            float x = m.x;
            float z = m.z;
            ShowHeroEnterEffectXZ(groupIndex, x, z, quality);
        }

        public void ShowHeroReEnterEffect(int grid)
        {
        }

        public void ShowSimpleEnterEffect(int grid)
        {
        }

        public void ShowHeroRecallEffect(int groupIndex, int grid)
        {
        }

        //实体死亡特效
        public void ShowDieEffectEx(int groupIndex, Transform transform, Action<object> callback = null, bool isShowGoldOre = false)
        {
            // Both branches below are the same apart from the pool key and the prefab;
            // isShowGoldOre picks the gold ore variant.
            Transform mapEffectNode = MultiPlayer.Instance.GetMapEffectNode(groupIndex);
            int layer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer3, groupIndex);
            string poolKey = "";
            if (isShowGoldOre)
            {
                poolKey = "entity_die_gold_ore_effect";
                GameObject effect = MapEffectManager.Instance.Pop(poolKey);
                if (effect != null)
                {
                    effect.transform.SetParent(mapEffectNode, false);
                }
                else
                {
                    // If the prefab is still loading, the method returns before Play, so callback
                    // is not handed to any EffectPlay for this call.
                    if (BattleDefine.dieGoldOreEffect.isLoading)
                    {
                        return;
                    }
                    effect = AssetMgrProxy.Instance.CloneGameObjectByParent(BattleDefine.dieGoldOreEffect.effectObject, mapEffectNode);
                }

                // LogicUtils.ShowDieEffectEx receives the entity transform, the 0.5 value and the
                // translated layer, and does the placement. The effect then plays for 0.7 and the
                // callback goes to Play.
                LogicUtils.ShowDieEffectEx(transform, effect, 0.5f, layer);
                EffectPlay ep = new EffectPlay();
                ep.SetPoolKey(poolKey);
                ep.Play(effect, 0.7f, callback);
                effectPlays.Add(ep);
            }
            else
            {
                poolKey = "entity_die_effect";
                GameObject effect = MapEffectManager.Instance.Pop(poolKey);
                if (effect != null)
                {
                    effect.transform.SetParent(mapEffectNode, false);
                }
                else
                {
                    if (BattleDefine.dieEffect.isLoading)
                    {
                        return;
                    }
                    effect = AssetMgrProxy.Instance.CloneGameObjectByParent(BattleDefine.dieEffect.effectObject, mapEffectNode);
                }
                LogicUtils.ShowDieEffectEx(transform, effect, 0.5f, layer);
                EffectPlay ep = new EffectPlay();
                ep.SetPoolKey(poolKey);
                ep.Play(effect, 0.7f, callback);
                effectPlays.Add(ep);
            }

        }

        public void ShowDieEffect(int groupIndex, Vector3 pos, Action<object> callback = null, bool isShowGoldOre = false)
        {
            // Works like ShowDieEffectEx but takes a position instead of a transform and places
            // the effect directly.
            Transform mapEffectNode = MultiPlayer.Instance.GetMapEffectNode(groupIndex);
            int layer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer3, groupIndex);
            string poolKey = "";

            if (isShowGoldOre)
            {
                poolKey = "entity_die_gold_ore_effect";
                GameObject effect = MapEffectManager.Instance.Pop(poolKey);
                if (effect != null)
                {
                    effect.transform.SetParent(mapEffectNode, false);
                }
                else
                {
                    if (BattleDefine.dieGoldOreEffect.isLoading)
                    {
                        return;
                    }
                    effect = AssetMgrProxy.Instance.CloneGameObjectByParent(BattleDefine.dieGoldOreEffect.effectObject, mapEffectNode);
                }
                // The effect is raised 0.5 above pos. For example, pos (1, 0, 2) gives local (1,
                // 0.5, 2).
                effect.SetObjLocalPosition(pos.x, pos.y + 0.5f, pos.z);
                effect.SetSmartActive(true);

                EffectPlay ep = new EffectPlay();
                ep.SetPoolKey(poolKey);
                ep.Play(effect, 0.7f, callback);
                effectPlays.Add(ep);
            }
            else
            {
                poolKey = "entity_die_effect";
                GameObject effect = MapEffectManager.Instance.Pop(poolKey);
                if (effect != null)
                {
                    effect.transform.SetParent(mapEffectNode, false);
                }
                else
                {
                    if (BattleDefine.dieEffect.isLoading)
                    {
                        return;
                    }
                    effect = AssetMgrProxy.Instance.CloneGameObjectByParent(BattleDefine.dieEffect.effectObject, mapEffectNode);
                }
                effect.SetObjLocalPosition(pos.x, pos.y + 0.5f, pos.z);
                effect.SetSmartActive(true);

                EffectPlay ep = new EffectPlay();
                ep.SetPoolKey(poolKey);
                ep.Play(effect, 0.7f, callback);
                effectPlays.Add(ep);
            }
        }

        public void ShowMonsterTestEnterEffect(int groupIndex, int x, int z)
        {
            // offsetY is passed unscaled, while x and z are converted from thousandths in the call
            // below.
            int offsetY = -80;

            Transform mapEffectNode = MultiPlayer.Instance.GetMapEffectNode(groupIndex);
            int layer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer3, groupIndex);
            GameObject effect = null;
            string poolKey = "";
            // IsMe on the group picks the self or the enemy variant, each with its own pool key
            // and prefab.
            if (battlePvpProxy.IsMe(groupIndex))
            {
                poolKey = "monster_enter_self_effect";
                effect = MapEffectManager.Instance.Pop(poolKey);
                if (effect != null)
                {
                    effect.transform.SetParent(mapEffectNode, false);
                }
                else
                {
                    if (BattleDefine.monsterEnterSelfEffect.isLoading)
                    {
                        return;
                    }
                    effect = AssetMgrProxy.Instance.CloneGameObjectByParent(BattleDefine.monsterEnterSelfEffect.effectObject, mapEffectNode);
                }

            }
            else
            {
                poolKey = "monster_enter_enemy_effect";
                effect = MapEffectManager.Instance.Pop(poolKey);
                if (effect != null)
                {
                    effect.transform.SetParent(mapEffectNode, false);
                }
                else
                {
                    if (BattleDefine.monsterEnterEnemyEffect.isLoading)
                    {
                        return;
                    }
                    effect = AssetMgrProxy.Instance.CloneGameObjectByParent(BattleDefine.monsterEnterEnemyEffect.effectObject, mapEffectNode);
                }
            }

            bool isFilpBattle = battleProxy.IsFlipBattle();

            // LogicUtils.ShowEnterEffect receives the position, flip state and layer and applies
            // them itself, so no rotation is set in this method.
            LogicUtils.ShowEnterEffect(effect, x * 0.001f, offsetY, z * 0.001f, isFilpBattle, layer);
            EffectPlay ep = new EffectPlay();
            ep.SetPoolKey(poolKey);
            ep.Play(effect, 1.50f, null);
            effectPlays.Add(ep);
        }
        public void ShowMonsterEnterEffect(int grid, int x = 0, int z = 0)
        {

        }
        public void ShowMonsterEnterEffect1(int grid, int x = 0, int z = 0) { }
        public void ShowMonsterEnterEffect3(int groupIndex, int grid, int x = 0, int z = 0) 
        {

        }
        public void ShowMonsterEnterEffect4(int grid, int x, int z) { }
        public void ShowMonsterEnterEffect5(int grid, int x, int z) { }
        // 怪物进入PVP特效
        public void ShowPvpMonsterEnterEffect(int groupIndex, int effectGroupIndex, float x, float z)
        {
            int offsetY = -80;

            // groupIndex picks the map node and the layer, here customLayer5 rather than
            // customLayer3. effectGroupIndex alone decides the self or enemy variant, so one
            // group's map can show another group's monster in either variant.
            Transform mapEffectNode = MultiPlayer.Instance.GetMapEffectNode(groupIndex);
            int layer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer5, groupIndex);
            GameObject effect = null;
            string poolKey = "";
            if (battlePvpProxy.IsMe(effectGroupIndex))
            {
                poolKey = "monster_enter_self_effect";
                effect = MapEffectManager.Instance.Pop(poolKey);
                if (effect != null)
                {
                    effect.transform.SetParent(mapEffectNode, false);
                }
                else
                {
                    if (BattleDefine.monsterEnterSelfEffect.isLoading)
                    {
                        return;
                    }
                    effect = AssetMgrProxy.Instance.CloneGameObjectByParent(BattleDefine.monsterEnterSelfEffect.effectObject, mapEffectNode);
                }

            }
            else
            {
                poolKey = "monster_enter_enemy_effect";
                effect = MapEffectManager.Instance.Pop(poolKey);
                if (effect != null)
                {
                    effect.transform.SetParent(mapEffectNode, false);
                }
                else
                {
                    if (BattleDefine.monsterEnterEnemyEffect.isLoading)
                    {
                        return;
                    }
                    effect = AssetMgrProxy.Instance.CloneGameObjectByParent(BattleDefine.monsterEnterEnemyEffect.effectObject, mapEffectNode);
                }
            }

            bool isFilpBattle = battleProxy.IsFlipBattle();

            LogicUtils.ShowEnterEffect(effect, x * 0.001f, offsetY, z * 0.001f, isFilpBattle, layer);
            EffectPlay ep = new EffectPlay();
            ep.SetPoolKey(poolKey);
            ep.Play(effect, 1.50f, null);
            effectPlays.Add(ep);
        }

        public void ShowHeroStarUpMarkEffect(int groupIndex, int grid)
        {
            // A grid of 0 is rejected with a logged error and no effect is created.
            if (grid == 0)
            {
                PrintUtils.LogError("MapEffect:ShowHeroStarUpMarkEffect, grid不能为nil");
                return;
            }
            TinyPosF m = BattleUtils.GetGridShowPosXZ(grid, groupIndex);
            float x = m.x;
            float z = m.z;
            float offsetY = BattleDefine.LogicOffsetY.heroStarUpMark * 0.001f;

            Transform mapEffectNode = MultiPlayer.Instance.GetMapEffectNode(groupIndex);
            // No isLoading check is made here; the fallback clones
            // BattleDefine.heroStarUpMarkEffect directly.
            GameObject effect = MapEffectManager.Instance.Pop("hero_star_up_mark_effect");
            if (effect != null)
            {
                effect.transform.SetParent(mapEffectNode, false);
            }
            else
            {
                effect = AssetMgrProxy.Instance.CloneGameObjectByParent(BattleDefine.heroStarUpMarkEffect, mapEffectNode);
                // The 1.55 x 1.55 scale is applied only to fresh clones. A pooled instance keeps
                // the scale it had when it went back into the pool.
                CustomUnityUtils.SetLocalScale(effect.transform, 1.55f, 1.55f, 1f);
            }

            int layer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer3, groupIndex);
            LogicUtils.SetSmartActiveAndLayer(effect, true, layer);
            effect.SetObjLocalPosition(x, offsetY, z);

            EffectPlay ep = new EffectPlay();
            ep.SetPoolKey("hero_star_up_mark_effect");
            // Played with a duration of 0 and registered in both lists, so ClearHeroDragEffect can
            // delete it without clearing other effects.
            ep.Play(effect, 0f, null);
            effectPlays.Add(ep);
            heroDragEffects.Add(ep);
        }

        //可操作升星英雄，持续显示
        public void ShowHeroStarUpEffect(int groupIndex, int grid)
        {
            // Unlike the mark effect, this one checks isLoading before cloning and rotates for
            // flipped battles.
            GameObject effect = MapEffectManager.Instance.Pop("hero_can_merge_effect");
            Transform mapEffectNode = MultiPlayer.Instance.GetMapEffectNode(groupIndex);
            if (effect != null)
            {
                effect.transform.SetParent(mapEffectNode, false);
            }
            else
            {
                if (BattleDefine.heroCanMergeEffect.isLoading)
                {
                    return;
                }
                effect = AssetMgrProxy.Instance.CloneGameObjectByParent(BattleDefine.heroCanMergeEffect.effectObject, mapEffectNode);
            }

            TinyPosF m = BattleUtils.GetGridShowPosXZ(grid, groupIndex);
            float x = m.x;
            float z = m.z;
            float offsetY = BattleDefine.LogicOffsetY.heroStarUpEffect * 0.001f;

            if (battleProxy.IsFlipBattle())
            {
                effect.transform.SetEulerAngles(0, 180, 0);
            }
            else
            {
                effect.transform.SetEulerAngles(0, 0, 0);
            }

            int layer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer3, groupIndex);
            LogicUtils.SetSmartActiveAndLayer(effect, true, layer);
            effect.SetObjLocalPosition(x, offsetY, z);

            EffectPlay ep = new EffectPlay();
            ep.SetPoolKey("hero_can_merge_effect");
            // Gets the same duration-0, two-list registration as ShowHeroStarUpMarkEffect.
            ep.Play(effect, 0f, null);
            effectPlays.Add(ep);
            heroDragEffects.Add(ep);
        }


        public void ShowMonsterSmokeEffect(int groupIndex, int grid)
        {
        }

        //边界或者怪物放置
        public void ShowPlacePropEffect(int groupIndex, int grid)
        {
            // Grid positions are in thousandths, as in ShowOpenCellEffect.
            TinyPos m = battleLevelProxy.GetGridPos(grid);
            int x = m.x;
            int z = m.z;
            // The Y offset sits 0.01 above the base offset. For example, a base offsetY of 50
            // gives 0.06.
            float offsetY = BattleDefine.offsetY * 0.001f + 0.01f;

            Transform mapEffectNode = MultiPlayer.Instance.GetMapEffectNode(groupIndex);
            GameObject effect = MapEffectManager.Instance.Pop("place_prop_effect");
            if (effect != null)
            {
                effect.transform.SetParent(mapEffectNode, false);
            }
            else
            {
                if (BattleDefine.placePropEffect.isLoading)
                {
                    return;
                }
                effect = AssetMgrProxy.Instance.CloneGameObjectByParent(BattleDefine.placePropEffect.effectObject, mapEffectNode);
            }

            // Z is shifted by 0.1 in opposite directions. For example, z = 2000 gives 2.1 normally
            // and 1.9 when the battle is flipped.
            if (battleProxy.IsFlipBattle())
            {
                effect.transform.SetEulerAngles(0, 180, 0);
                effect.SetObjLocalPosition(x * 0.001f, offsetY, (z * 0.001f - 0.1f));
            }
            else
            {
                effect.transform.SetEulerAngles(0, 0, 0);
                effect.SetObjLocalPosition(x * 0.001f, offsetY, (z * 0.001f + 0.1f));
            }

            int layer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer3, groupIndex);
            LogicUtils.SetSmartActiveAndLayer(effect, true, layer);

            EffectPlay ep = new EffectPlay();
            ep.SetPoolKey("place_prop_effect");
            // Runs with a duration of 1 and is tracked only in effectPlays.
            ep.Play(effect, 1f, null);
            effectPlays.Add(ep);
        }

        public void ShowMonsterLineTerminusEffect(int groupIndex, int grid)
        {
        }

        #region 老虎机
        public void CreateSlotsIcon()
        {
            // Any pending load is dropped first, or the counts from the previous finished load are
            // released, before new paths are queued.
            ClearIconLoader();
            int n = 1;
            List<AssetBatchElement> assetList = new List<AssetBatchElement>();
            string config;
            List<int> iconHeroList = new List<int>();

            // Collects one icon id per entered hero, in the dictionary's enumeration order.
            foreach (BattleHeroAttr roleAttr in battleProxy.enterRoleAttr.Values)
            {
                HeroInfo data = DT.HeroData.data_get_base[roleAttr.baseId];
                iconHeroList.Add(data.icon);
            }
            int count = iconHeroList.Count;
            //没有英雄就给初始英雄
            List<int> heroIdList = new List<int>();
            if (count == 0)
            {
                heroIdList.Add(60001);
            }
            else if (count == 1)
            {
                heroIdList.Add(iconHeroList[0]);
            }
            else if (count == 2)
            {
                heroIdList.Add(iconHeroList[0]);
                heroIdList.Add(iconHeroList[1]);
            }
            else if (count == 3)
            {
                heroIdList.Add(iconHeroList[0]);
                heroIdList.Add(iconHeroList[1]);
                heroIdList.Add(iconHeroList[2]);
            }
            else
            {
                //随机去掉一个英雄:老虎机图片只有3个英雄
                int r = UnityEngine.Random.Range(0, 4);
                // Random.Range with ints excludes its upper bound, so r is 0..3 and exactly three
                // of the first four icons are kept; for example, r = 2 keeps indexes 0, 1 and 3.
                // Icons past the fourth are never used.
                for (int i = 0; i < 4; i++)
                {
                    if (i != r)
                    {
                        heroIdList.Add(iconHeroList[i]);
                    }
                }
            }

            // n starts at 1 and the loop breaks once three paths are queued. heroIdList has at
            // most three entries here, so the break only enforces that limit.
            foreach (int item in heroIdList)
            {
                // The icon id becomes the file name. For example, icon 101 gives
                // "Textures/Icon/Single/hero_half_draw/101.png".
                config = string.Format("Textures/Icon/Single/hero_half_draw/{0}.png", item);
                // Paths are recorded before loading, so NeedIconLoaded and ClearIconLoader both
                // work from this same list.
                iconConfigList.Add(config);
                AssetBatchElement ab = new AssetBatchElement()
                {
                    path = config,
                    type = AssetType.Object
                };
                assetList.Add(ab);
                n = n + 1;
                if (n > 3)
                {
                    break;
                }
            }

            // NeedIconLoaded is registered as the listener before LoadAll starts the batch.
            assetDrawIconLoader = new AssetBatchLoader();
            assetDrawIconLoader.AddListener(NeedIconLoaded);
            assetDrawIconLoader.LoadAll(assetList);
        }

        public void NeedIconLoaded()
        {
            // A null loader means ClearIconLoader ran after the request, so a late callback does
            // nothing and raises no counts.
            if (assetDrawIconLoader == null) return;
            List<Sprite> drawIcons = new List<Sprite>();

            foreach (string item in iconConfigList)
            {
                // Each path's count is raised once here. Once the loader is released below,
                // ClearIconLoader lowers it once per path.
                AssetMgrProxy.Instance.IncreaseReferenceCount(item);
                drawIcons.Add((Sprite)assetDrawIconLoader.Pop(item, null, false));
            }

            // drawIcons is padded to exactly three. One icon gives [a, a, a]; two give [a, b, a]
            // or [a, b, b], chosen by Random.Range(0, 2); three stay as loaded. CreateSlotsIcon
            // always queues at least one path, so the list is never empty here.
            int count = iconConfigList.Count;
            if (count == 1)
            {
                drawIcons.Add(drawIcons[0]);
                drawIcons.Add(drawIcons[0]);
            }
            else if (count == 2)
            {
                int r = UnityEngine.Random.Range(0, 2);
                drawIcons.Add(drawIcons[r]);
            }

            // Each slot camera gets its own temporary render texture.
            RenderTexture mainRt = WLRendererUtils.GetTempRt(WLRendererUtils.TempRt.SlotID1);
            RenderTexture outerRt = WLRendererUtils.GetTempRt(WLRendererUtils.TempRt.SlotID2);

            // camera1 renders into mainRt. The material on its refRt RawImage is later given to
            // both WLSlotFeature settings.
            Transform camera1 = BattleDefine.rootNodeTransform.Find("camera_node/slots_camera1");
            camera1.GetComponent<Camera>().targetTexture = mainRt;
            Material mat = camera1.Find("refRt").GetComponent<RawImage>().material;

            // Sprites 0 to 2 are placed at fixed child paths under each frame, and those paths
            // must exist under Canvas/Main. The frame layouts differ between the two cameras.
            Transform main1 = camera1.Find("Canvas/Main");
            LogicUtils.SetNodeSprite(main1, "frame1/root/2", drawIcons[1]);
            LogicUtils.SetNodeSprite(main1, "frame1/root/4", drawIcons[2]);

            //第二位置老虎机
            LogicUtils.SetNodeSprite(main1, "frame2/root/4", drawIcons[2]);

            //第三位置老虎机
            LogicUtils.SetNodeSprite(main1, "frame3/root/1", drawIcons[0]);
            LogicUtils.SetNodeSprite(main1, "frame3/root/4", drawIcons[2]);

            //第四位置老虎机
            LogicUtils.SetNodeSprite(main1, "frame4/root/1", drawIcons[0]);
            LogicUtils.SetNodeSprite(main1, "frame4/root/4", drawIcons[2]);

            //第五位置老虎机
            LogicUtils.SetNodeSprite(main1, "frame5/root/1", drawIcons[0]);
            LogicUtils.SetNodeSprite(main1, "frame5/root/2", drawIcons[1]);

            //第六位置老虎机
            LogicUtils.SetNodeSprite(main1, "frame6/root/4", drawIcons[2]);
            LogicUtils.SetNodeSprite(main1, "frame6/root/2", drawIcons[1]);

            //第七位置老虎机
            LogicUtils.SetNodeSprite(main1, "frame7/root/4", drawIcons[2]);
            LogicUtils.SetNodeSprite(main1, "frame7/root/2", drawIcons[1]);

            //第八位置老虎机
            LogicUtils.SetNodeSprite(main1, "frame8/root/1", drawIcons[0]);
            LogicUtils.SetNodeSprite(main1, "frame8/root/2", drawIcons[1]);
            LogicUtils.SetNodeSprite(main1, "frame8/root/4", drawIcons[2]);

            //第九位置老虎机
            LogicUtils.SetNodeSprite(main1, "frame9/root/1", drawIcons[0]);
            LogicUtils.SetNodeSprite(main1, "frame9/root/4", drawIcons[2]);
            LogicUtils.SetNodeSprite(main1, "frame9/root/44", drawIcons[2]);

            //第十位置老虎机
            LogicUtils.SetNodeSprite(main1, "frame10/root/1", drawIcons[0]);
            LogicUtils.SetNodeSprite(main1, "frame10/root/2", drawIcons[1]);
            LogicUtils.SetNodeSprite(main1, "frame10/root/4", drawIcons[2]);

            //第十一位置老虎机
            LogicUtils.SetNodeSprite(main1, "frame11/root/2", drawIcons[1]);
            LogicUtils.SetNodeSprite(main1, "frame11/root/4", drawIcons[2]);

            //第十二位置老虎机
            LogicUtils.SetNodeSprite(main1, "frame12/root/2", drawIcons[1]);

            // camera2 renders into outerRt and gets its own set of frame sprites below.
            Transform camera2 = BattleDefine.rootNodeTransform.Find("camera_node/slots_camera2");
            camera2.GetComponent<Camera>().targetTexture = outerRt;
            Transform main2 = camera2.Find("Canvas/Main");
            LogicUtils.SetNodeSprite(main2, "frame1/root/1", drawIcons[0]);
            LogicUtils.SetNodeSprite(main2, "frame1/root/2", drawIcons[1]);

            //第二位置老虎机
            LogicUtils.SetNodeSprite(main2, "frame2/root/1", drawIcons[0]);
            LogicUtils.SetNodeSprite(main2, "frame2/root/2", drawIcons[1]);
            //第三位置老虎机
            LogicUtils.SetNodeSprite(main2, "frame3/root/2", drawIcons[1]);

            //第四位置老虎机
            LogicUtils.SetNodeSprite(main2, "frame4/root/2", drawIcons[1]);
            LogicUtils.SetNodeSprite(main2, "frame4/root/4", drawIcons[2]);

            //第五位置老虎机
            LogicUtils.SetNodeSprite(main2, "frame5/root/2", drawIcons[1]);
            LogicUtils.SetNodeSprite(main2, "frame5/root/4", drawIcons[2]);

            //第六位置老虎机
            LogicUtils.SetNodeSprite(main2, "frame6/root/4", drawIcons[2]);

            //第七位置老虎机
            LogicUtils.SetNodeSprite(main2, "frame7/root/1", drawIcons[0]);
            LogicUtils.SetNodeSprite(main2, "frame7/root/4", drawIcons[2]);

            //第八位置老虎机
            LogicUtils.SetNodeSprite(main2, "frame8/root/1", drawIcons[0]);
            LogicUtils.SetNodeSprite(main2, "frame8/root/4", drawIcons[2]);

            //第九位置老虎机
            LogicUtils.SetNodeSprite(main2, "frame9/root/1", drawIcons[0]);
            LogicUtils.SetNodeSprite(main2, "frame9/root/2", drawIcons[1]);
            LogicUtils.SetNodeSprite(main2, "frame9/root/4", drawIcons[2]);

            //第十位置老虎机
            LogicUtils.SetNodeSprite(main2, "frame10/root/1", drawIcons[0]);
            LogicUtils.SetNodeSprite(main2, "frame10/root/2", drawIcons[1]);
            LogicUtils.SetNodeSprite(main2, "frame10/root/4", drawIcons[2]);

            //第十一位置老虎机
            LogicUtils.SetNodeSprite(main2, "frame11/root/1", drawIcons[0]);
            LogicUtils.SetNodeSprite(main2, "frame11/root/2", drawIcons[1]);

            //第十二位置老虎机
            LogicUtils.SetNodeSprite(main2, "frame12/root/1", drawIcons[0]);
            LogicUtils.SetNodeSprite(main2, "frame12/root/2", drawIcons[1]);
            LogicUtils.SetNodeSprite(main2, "frame12/root/11", drawIcons[0]);

            //设置参数
            WLSlotFeature.Instance.InitSetting(2, "slots_camera2", mat, 1);
            // Both settings share the material from camera1's refRt. Each call pairs a number and
            // a camera name with a setting.
            WLSlotFeature.Instance.InitSetting(1, "slots_camera1", mat, 0);

            //打开特效
            camera1.gameObject.SetActive(true);
            camera2.gameObject.SetActive(true);

            // The slot feature is switched on only after both cameras have render targets and
            // sprites.
            WLSlotFeature.Instance.SetActive(true);

            // Releasing the loader here switches ClearIconLoader to its reference-count branch for
            // these paths.
            if (assetDrawIconLoader != null)
            {
                assetDrawIconLoader.DeleteMe();
                assetDrawIconLoader = null;
            }
        }
        #endregion
        /// <summary>
        /// 添加宝箱飞行掉落特效
        /// </summary>
        /// <param name="boxType">箱子类型（1：蓝色，2：金色）</param>
        /// <param name="entityDataId">掉落宝箱的实体id</param>
        /// <param name="startPos">起始点坐标</param>
        /// <param name="endPos">结束点坐标</param>
        public void ShowBoxDrop(int boxType, int entityDataId, Vector3 startPos, Vector3 endPos)
        {
            // A new node under battle_canvas/BoxNode carries the box. Its RectTransform is needed
            // for the canvas-space conversions below.
            GameObject boxNode = new GameObject();
            RectTransform boxNodeRect = boxNode.AddComponent<RectTransform>();

            SpineTposeGraphicLoaderArgs boxArgs = new SpineTposeGraphicLoaderArgs();
            float defScale = 30;
            int spineId = 403012;
            // Type 1 and any value other than 2 keep scale 30 and the first spine id; only 2
            // selects scale 35 and the second id.
            if (boxType == 1)
            {
                defScale = 30;
                spineId = 403012;
            }
            else if (boxType == 2)
            {
                defScale = 35;
                spineId = 403013;
            }

            boxArgs.spineId = spineId;
            boxNode.transform.SetParent(BattleDefine.rootNodeTransform.Find("battle_canvas/BoxNode"), false);

            // Both conversions run while the node is still at its default anchoredPosition of
            // zero. Each local point therefore equals the anchoredPosition that places the node
            // over that world point, and moving the node first would shift the second result.
            Vector3 screenPos = BattleDefine.entityCamera.WorldToScreenPoint(endPos);
            Vector2 endAPos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(boxNodeRect, screenPos, BattleDefine.entityCamera, out endAPos);

            screenPos = BattleDefine.entityCamera.WorldToScreenPoint(startPos);
            Vector2 startAPos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(boxNodeRect, screenPos, BattleDefine.entityCamera, out startAPos);
            boxNodeRect.anchoredPosition = startAPos;

            // The spine sits at the box node's origin, scaled by defScale on X and Y.
            boxArgs.parent = boxNode.transform;
            boxArgs.anchoredPos = new Vector3(0, 0, 0);
            boxArgs.scale = new Vector3(defScale, defScale, 1);
            boxArgs.name = "Spine" + spineId;
            boxArgs.defaultActionName = "idle";
            // The animation stage starts only from the spine loader callback, which passes on the
            // canvas end point and defScale.
            boxArgs.callback = (SpineTposeGraphicLoader spineLoader) =>
            {
                ShowBoxDropAnim(boxNode.transform, boxType, entityDataId, spineLoader, defScale, endAPos);
            };

            // The loader is not stored here; ShowBoxDropAnim keeps the reference it receives in
            // the callback.
            new SpineTposeGraphicLoader(boxArgs);
        }

        public void ShowBoxDropAnim(Transform boxNode, int boxType, int entityDataId, SpineTposeGraphicLoader spineLoader, float defscale, Vector3 endPos)
        {
            RectTransform boxNodeRect = boxNode.GetComponent<RectTransform>();
            BoxEffectElement boxEffectItem = new BoxEffectElement();

            Transform effectParent = BattleDefine.rootNodeTransform.Find("battle_canvas/BoxNode");
            boxEffectItem.spineLoader = spineLoader;
            boxEffectItem.boxNode = boxNode;
            // The spine stays hidden until the opening delay ends and CSActiveTween shows it.
            spineLoader.spine.SetActive(false);

            // 创建特效
            if (boxType == 1)
            {
                // Slots whose effect is still loading get an empty GameObject. Indexes 0 to 4 are
                // therefore always filled, so the later SetActive and Destroy calls have a target.
                for (int i = 0; i < 5; i++)
                {
                    if (BattleDefine.boxEffectBlue[i].isLoading)
                    {
                        boxEffectItem.effects[i] = new GameObject();
                    }
                    else
                    {
                        boxEffectItem.effects[i] = AssetMgrProxy.Instance.CloneGameObject(
                            BattleDefine.boxEffectBlue[i].effectObject, false);
                    }
                    // Effect 0 goes on the canvas BoxNode and stays where the box started; effects
                    // 1 to 4 are children of the box node and travel with it.
                    boxEffectItem.effects[i].transform.SetParent(i == 0 ? effectParent : boxNode, false);
                }
            }
            else if (boxType == 2)
            {
                for (int i = 0; i < 5; i++)
                {
                    if (BattleDefine.boxEffectGold[i].isLoading)
                    {
                        boxEffectItem.effects[i] = new GameObject();
                    }
                    else
                    {
                        boxEffectItem.effects[i] = AssetMgrProxy.Instance.CloneGameObject(
                            BattleDefine.boxEffectGold[i].effectObject, false);
                    }
                    boxEffectItem.effects[i].transform.SetParent(i == 0 ? effectParent : boxNode, false);
                }
            }

            // 打开特效
            boxEffectItem.effects[0].transform.position = boxNode.position;
            Vector2 boxPos = boxNodeRect.anchoredPosition;
            // kTpsScale is about 1/60, so kTpsScale * 10 is about 0.167, and the flight steps (10
            // + 8 + 6 + 8) total about 0.533.
            float kTpsScale = 0.0166666f;
            //中
            float x = boxPos.x + (endPos.x - boxPos.x) * 0.9f;
            
            // The arc peak is 90% of the horizontal way and 103 above the start. For example,
            // start (0, 0) and end (200, -50) peak at (180, 103).
            Vector2 centerPos = new Vector2(x, boxPos.y + 103);
            //结束
            Vector2 endPos2 = new Vector2(endPos.x, endPos.y);
            // 震动
            Vector2 endVibratePos1 = new Vector2(endPos.x, endPos.y + 18);
            // The shake targets are 18 above and 18 below endPos. The last one leaves the node at
            // endPos.y - 18.
            Vector2 endVibratePos2 = new Vector2(endPos.x, endPos.y - 18);

            //设置前两个箱子可见
            boxEffectItem.effects[0].SetActive(true);
            boxEffectItem.effects[1].SetActive(true);

            // 箱子飞行
            CSMoveAnchorTween csmove1 = new CSMoveAnchorTween(boxNodeRect, centerPos, kTpsScale * 10);
            csmove1.SetEase(LeanTweenType.easeOutQuad);
            CSMoveAnchorTween csmove2 = new CSMoveAnchorTween(boxNodeRect, endPos2, kTpsScale * 8);
            csmove2.SetEase(LeanTweenType.easeInQuad);
            CSMoveAnchorTween csmoveShock1 = new CSMoveAnchorTween(boxNodeRect, endVibratePos1, kTpsScale * 6);
            CSMoveAnchorTween csmoveShock2 = new CSMoveAnchorTween(boxNodeRect, endVibratePos2, kTpsScale * 8);
            CSCallBackTween callBackBoxShowFireAndSmoke = new CSCallBackTween(() =>
            {
                boxEffectItem.effects[2].SetActive(true);
                boxEffectItem.effects[3].SetActive(true);
            });
            CSCallBackTween callBackTween = new CSCallBackTween(() =>
            {
                spineLoader.PlayAnimation("stand", OptResult.True);
            });
            // The flight runs in this order: ease out to the peak, ease in to the end, show
            // effects 2 and 3, shake up, shake down, then play "stand" on the spine.
            CSSequenceTween boxMove = new CSSequenceTween(csmove1, csmove2, callBackBoxShowFireAndSmoke, csmoveShock1, csmoveShock2, callBackTween);

            // 等天空宝箱出现后，箱子播放动画
            Transform spineNode = spineLoader.spine.transform;
            // The squash runs seven paired X and Y scale steps around defscale over 43 kTpsScale
            // units (about 0.717), then snaps back to exactly defscale.
            CSScaleXTween csscaleX1 = new CSScaleXTween(spineNode, defscale + 0.8f, kTpsScale * 10);
            CSScaleYTween csscaleY1 = new CSScaleYTween(spineNode, defscale + 0.8f, kTpsScale * 10);
            CSParallelTween parallel1 = new CSParallelTween(csscaleX1, csscaleY1);
            CSScaleXTween csscaleX2 = new CSScaleXTween(spineNode, defscale - 0.1f, kTpsScale * 4);
            CSScaleYTween csscaleY2 = new CSScaleYTween(spineNode, defscale + 0.2f, kTpsScale * 4);
            CSParallelTween parallel2 = new CSParallelTween(csscaleX2, csscaleY2);
            CSScaleXTween csscaleX3 = new CSScaleXTween(spineNode, defscale + 0.25f, kTpsScale * 4);
            CSScaleYTween csscaleY3 = new CSScaleYTween(spineNode, defscale - 0.25f, kTpsScale * 4);
            CSParallelTween parallel3 = new CSParallelTween(csscaleX3, csscaleY3);
            CSScaleXTween csscaleX4 = new CSScaleXTween(spineNode, defscale - 0.19f, kTpsScale * 8);
            CSScaleYTween csscaleY4 = new CSScaleYTween(spineNode, defscale + 0.17f, kTpsScale * 8);
            CSParallelTween parallel4 = new CSParallelTween(csscaleX4, csscaleY4);
            CSScaleXTween csscaleX5 = new CSScaleXTween(spineNode, defscale + 0.14f, kTpsScale * 6);
            CSScaleYTween csscaleY5 = new CSScaleYTween(spineNode, defscale - 0.14f, kTpsScale * 6);
            CSParallelTween parallel5 = new CSParallelTween(csscaleX5, csscaleY5);
            CSScaleXTween csscaleX6 = new CSScaleXTween(spineNode, defscale - 0.12f, kTpsScale * 5);
            CSScaleYTween csscaleY6 = new CSScaleYTween(spineNode, defscale + 0.07f, kTpsScale * 5);
            CSParallelTween parallel6 = new CSParallelTween(csscaleX6, csscaleY6);
            CSScaleXTween csscaleX7 = new CSScaleXTween(spineNode, defscale + 0.02f, kTpsScale * 6);
            CSScaleYTween csscaleY7 = new CSScaleYTween(spineNode, defscale - 0.05f, kTpsScale * 6);
            CSParallelTween parallel7 = new CSParallelTween(csscaleX7, csscaleY7);
            CSCallBackTween callBackScale = new CSCallBackTween(() =>
            {
                spineNode.localScale = new Vector3(defscale, defscale, 1);
            });
            CSSequenceTween boxAction = new CSSequenceTween(parallel1, parallel2, parallel3, parallel4, parallel5,
                parallel6, parallel7, callBackScale);

            // 箱子飞行+动作
            CSParallelTween allTween = new CSParallelTween(boxMove, boxAction);

            // 箱子打开
            CSDelayTween csDelay = new CSDelayTween(kTpsScale * 10);
            CSActiveTween csTransform = new CSActiveTween(spineLoader.spine, true);
            // Waits about 0.167, shows the spine, then runs the flight and the squash in parallel.
            CSSequenceTween allTween1 = new CSSequenceTween(csDelay, csTransform, allTween);

            allTween1.Play();
            boxEffectItem.anim = allTween1;

            // Dictionary.Add throws if entityDataId already has an entry, so each id can hold only
            // one box at a time.
            boxEffectItems.Add(entityDataId, boxEffectItem);

            // In cooperative battles, the box opens by itself after a delay of 2. The sequence is
            // kept in animReverse so the open cleanup or ShowBoxClean can destroy it.
            if (battleProxy.IsCooperate())
            {
                CSDelayTween pddelay = new CSDelayTween(2f);
                CSCallBackTween pdCallBack = new CSCallBackTween(() =>
                {
                    ShowBoxOpenAnim(entityDataId, false);
                });
                CSSequenceTween pdse = new CSSequenceTween(pddelay, pdCallBack);
                pdse.Play();
                boxEffectItem.animReverse = pdse;
            }
        }

        public void ShowBoxOpenAnim(int entityDataId, bool isClick = false)
        {
            // Unknown ids, including boxes already removed by cleanup, are ignored.
            if (!boxEffectItems.TryGetValue(entityDataId, out BoxEffectElement boxEffectItem)) { return; }
            //第五个宝箱子特效启动
            boxEffectItem.effects[4].SetActive(true);

            boxEffectItem.spineLoader.PlayAnimation("action1", OptResult.True);

            // A click plays its sound at once; otherwise the sound waits 0.2. The two cases use
            // different sound ids.
            CSDelayTween csdelay1 = new CSDelayTween(isClick ? 0f : 0.2f);
            CSCallBackTween csCallBack1 = new CSCallBackTween(() =>
            {
                CSSoundManager.Instance.Play(isClick ? 1042 : 1041, false);
            });
            CSSequenceTween se1 = new CSSequenceTween(csdelay1, csCallBack1);

            // After a delay of 2, the callback destroys all five effects, the spine and the node,
            // and the tweens, then removes the entry. The auto-open sequence is destroyed too if
            // one exists.
            CSDelayTween csdelay2 = new CSDelayTween(2f);
            CSCallBackTween csCallBack2 = new CSCallBackTween(() =>
            {
                for (int i = 0; i < 5; i++)
                {
                    UnityEngine.Object.Destroy(boxEffectItem.effects[i]);
                }

                boxEffectItem.spineLoader.DeleteMe();
                UnityEngine.Object.Destroy(boxEffectItem.boxNode.gameObject);
                boxEffectItem.anim.Destroy();
                boxEffectItem.animEnd.Destroy();
                boxEffectItems.Remove(entityDataId);

                if (boxEffectItem.animReverse != null)
                {
                    boxEffectItem.animReverse.Destroy();
                    boxEffectItem.animReverse = null;
                }
            });
            CSSequenceTween se2 = new CSSequenceTween(csdelay2, csCallBack2);

            // The sound and cleanup sequences run in parallel and are stored in animEnd, so
            // ShowBoxClean can stop them early.
            boxEffectItem.animEnd = new CSParallelTween(se1, se2);
            boxEffectItem.animEnd.Play();
        }

        /// <summary>
        /// 移除飞特效/宝箱：用于战斗结束之后清除
        /// </summary>
        public void ShowBoxClean()
        {
            // Entries are only emptied inside the loop, and the dictionary is cleared afterward,
            // because removing keys while enumerating Keys would throw.
            foreach (var key in boxEffectItems.Keys)
            {
                if (boxEffectItems.TryGetValue(key, out BoxEffectElement boxEffectItem))
                {
                    for (int i = 0; i < 5; i++)
                    {
                        // The null checks cover entries at any stage. For example, animEnd is null
                        // until ShowBoxOpenAnim runs, and animReverse exists only in cooperative
                        // battles.
                        if (boxEffectItem.effects[i] != null)
                        {
                            UnityEngine.Object.Destroy(boxEffectItem.effects[i]);
                            boxEffectItem.effects[i] = null;
                        }
                    }
                    if (boxEffectItem.spineLoader != null)
                    {
                        boxEffectItem.spineLoader.DeleteMe();
                        boxEffectItem.spineLoader = null;
                    }

                    if (boxEffectItem.boxNode != null)
                    {
                        UnityEngine.Object.Destroy(boxEffectItem.boxNode.gameObject);
                        boxEffectItem.boxNode = null;
                    }

                    if (boxEffectItem.anim != null)
                    {
                        boxEffectItem.anim.Destroy();
                        boxEffectItem.anim = null;
                    }

                    if (boxEffectItem.animEnd != null)
                    {
                        boxEffectItem.animEnd.Destroy();
                        boxEffectItem.animEnd = null;
                    }

                    if (boxEffectItem.animReverse != null)
                    {
                        boxEffectItem.animReverse.Destroy();
                        boxEffectItem.animReverse = null;
                    }
                }
            }

            boxEffectItems.Clear();
        }
    }
}
