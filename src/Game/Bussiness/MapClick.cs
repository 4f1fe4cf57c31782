/*
 * Turns presses and releases on the battle map collider into game actions. OnMapDown raycasts the
 * press onto a grid, claims the pointer and remembers the grid, then either starts a hero drag
 * through a battle event or, in PvP, registers touch listeners that pan the main camera along Z.
 * OnMapUp redoes the raycast and treats the release as a tap only for the same pointer on the same
 * grid, then acts according to mode and grid contents. Panning shifts HUD nodes by an offset
 * derived from camera Z and caches their resting Y for ResetCameraMove. OnLuaReload must fill the
 * static caches before input arrives.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using Game.Logic;
using Game.Bussiness;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using static Game.Bussiness.TouchDefine;

namespace Game.Bussiness
{
    public class MapClick : BaseClass
    {
        /// <summary>
        /// Shared instance created at type load. The pointer, drag and camera state below belongs
        /// to each instance, so input must reach the same object that Init wired up.
        /// </summary>
        public static MapClick Instance = new MapClick();
        /// <summary>
        /// Guard read by CancelOperate. It stays true except briefly inside the hero-drag branch of
        /// OnMapDown.
        /// </summary>
        private bool canCancelOperate = true;

        /// <summary>
        /// Static caches filled by OnLuaReload. Each is resolved only while still null, so later
        /// reloads keep the first instance found.
        /// </summary>
        private static BattleLevelProxy battleLevelProxy;
        private static BattlePvpProxy battlePvpProxy;
        private static BattleProxy battleProxy;
        private static BattleSceneProxy battleSceneProxy;
        private static BattleFacade battleFacade;
        private static PlayerGuideCtrl playerGuideCtrl;
        private static BattleCtrl battleCtrl;
        private static BattleStrategyProxy battleStrategyProxy;
        private static MainUICtrl mainUICtrl;
        private static BattleHeroSkillPreviewCtrl battleHeroSkillPreviewCtrl;
        private static BattleEntityProxy battleEntityProxy;
        private static BattleConfigProxy battleConfigProxy;
        private static BattleChessProxy battleChessProxy;

        /// <summary>
        /// Input component that Init adds to the map collider. A non-null value means Init has
        /// already run.
        /// </summary>
        private LuaSceneBehaviour clickCtrl;
        /// <summary>
        /// Removed on release and in Cancel. Nothing in this class assigns it a timer.
        /// </summary>
        private TimerAction timer;
        /// <summary>
        /// Id of the pointer currently being tracked, or null when idle. Only one pointer is
        /// followed at a time.
        /// </summary>
        private int? pointerId;
        /// <summary>
        /// Grid under the press. It is compared with the grid under the release, so only a press
        /// and release on the same grid count as a tap.
        /// </summary>
        private int clickGrid;
        /// <summary>
        /// Set through OpenHeroDragOperate. It makes the next matching release end the gesture
        /// without any tap handling.
        /// </summary>
        private bool isDragHero;
        /// <summary>
        /// Millisecond timestamp that limits the guide branch of OnMapDown to one pass every 2000
        /// ms.
        /// </summary>
        long lastShowTime;
        /// <summary>
        /// Counts taps on the role strategy grid. It only grows in this class and opens the GM
        /// panel from 30 onward when allowed.
        /// </summary>
        int clickRoleStrategyNum;

        Vector2 dragBeginPos;
        /// <summary>
        /// Previous pointer position during a camera drag. Each move applies only the delta from
        /// this position.
        /// </summary>
        Vector2 lastDragPos;
        /// <summary>
        /// Touch listener ids for the camera drag. Null means not registered, which stops
        /// DragCamera from adding duplicates.
        /// </summary>
        int? dragCameraMoveListenId;
        int? dragCameraCancelListenId;
        int? moveListenId;
        /// <summary>
        /// Current camera Z tween, which RemoveDragCameraAnim destroys and clears.
        /// </summary>
        CSLeanBaseTween dragCameraAnim;

        /// <summary>
        /// Resting anchored Y of the life, enemy life and open-grid-count nodes. They are captured
        /// on the first camera move and cleared by ResetCameraMove, so the next pan captures them
        /// again.
        /// </summary>
        float? lifeNodeTransformPosY;
        float? enemyLifeNodeTransformPosY;
        float? openGridCountNodePosY;

        public MapClick()
        {
        }

        /// <summary>
        /// Resolves the proxies, facade and controllers into the static caches. It must run before
        /// OnMapDown or OnMapUp, which use them without null checks; playerGuideCtrl is resolved
        /// separately by GetPlayerGuideCtrl.
        /// </summary>
        public void OnLuaReload()
        {
            battleLevelProxy = battleLevelProxy ?? Facade.GetProxy<BattleLevelProxy>();
            battlePvpProxy = battlePvpProxy ?? Facade.GetProxy<BattlePvpProxy>();
            battleProxy = battleProxy ?? Facade.GetProxy<BattleProxy>();
            battleSceneProxy = battleSceneProxy ?? Facade.GetProxy<BattleSceneProxy>();
            battleFacade = battleFacade ?? Facade.GetFacade<BattleFacade>();
            battleCtrl = battleCtrl ?? Facade.GetCtrl<BattleCtrl>();
            battleStrategyProxy = battleStrategyProxy ?? Facade.GetProxy<BattleStrategyProxy>();
            mainUICtrl = mainUICtrl ?? Facade.GetCtrl<MainUICtrl>();
            battleHeroSkillPreviewCtrl = battleHeroSkillPreviewCtrl ?? Facade.GetCtrl<BattleHeroSkillPreviewCtrl>();
            battleEntityProxy = battleEntityProxy ?? Facade.GetProxy<BattleEntityProxy>();
            battleConfigProxy = battleConfigProxy ?? Facade.GetProxy<BattleConfigProxy>();
            battleChessProxy = battleChessProxy ?? Facade.GetProxy<BattleChessProxy>();
        }

        /// <summary>
        /// Attaches the pointer component to BattleDefine.colliderNode once and routes its down and
        /// up callbacks to OnMapDown and OnMapUp. A second call returns early because clickCtrl is
        /// already set.
        /// </summary>
        public void Init()
        {
            if (clickCtrl != null)
            {
                return;
            }
            clickCtrl = BattleDefine.colliderNode.gameObject.AddComponent<LuaSceneBehaviour>();
            // Both flags are enabled so the component reports press and release, the two events
            // this class works from.
            clickCtrl.isPointerUp = true;
            clickCtrl.isPointerDown = true;
            clickCtrl.SetClick(OnMapDown, OnMapUp);
        }

        /// <summary>
        /// Delegates to OnLuaReload.
        /// </summary>
        public void Initialize()
        {
            this.OnLuaReload();
        }

        /// <summary>
        /// Only logs. Init routes presses and releases to OnMapDown and OnMapUp instead.
        /// </summary>
        public void OnMapClick(PointerEventData pointerData)
        {
            PrintUtils.Log("点击");
        }

        /// <summary>
        /// Starts a gesture. It checks guide and turn permissions, claims the pointer, converts the
        /// hit point on the map collider to a grid, then begins either a hero drag or a camera
        /// drag.
        /// </summary>
        public void OnMapDown(PointerEventData pointerData)
        {
            PrintUtils.LogColor("MapClick.OnMapDown");
            GetPlayerGuideCtrl();
            // While the guide forbids merging heroes, every press is swallowed. lastShowTime lets
            // the body of this branch run at most once every 2000 ms.
            if (playerGuideCtrl.IsAllowMergeHero() == false)
            {
                if (Utils.GetTimeInMillisecond() - lastShowTime < 2000)
                {
                    return;
                }
                lastShowTime = Utils.GetTimeInMillisecond();
                int groupId = playerGuideCtrl.GetGroupId();
                return;
            }
            // Unity gives the left mouse button id -1 and other mouse buttons lower ids, so only
            // touches and left clicks get through.
            if (pointerData.pointerId < -1)
            {
                return;
            }
            // A second finger is ignored while another pointer is tracked.
            if (pointerId != null)
            {
                return;
            }
            // Outside skill preview, presses are accepted only when the current side group belongs
            // to this player.
            if (BattleDefine.isHeroSkillPreview == false && battlePvpProxy.IsMe(MultiPlayer.Instance.CurrentSideGroupIndex()) == false)
            {
                return;
            }
            // The pointer is claimed before the raycast, so a miss still leaves it tracked until a
            // release or cancel clears it.
            pointerId = pointerData.pointerId;
            Camera camera = BattleDefine.entityCamera;

            Ray ray = camera.ScreenPointToRay(pointerData.position);
            Collider collider = BattleDefine.colliderNode;

            RaycastHit hit;
            //地图进行射线检测
            if (collider.Raycast(ray, out hit, Mathf.Infinity) == false)
            {
                PrintUtils.LogColor("return MapClick.OnMapDown ! isHit");
                return;
            }
            // Net effect: offsetX equals hit.point.x, and offsetZ equals hit.point.z plus 0.4 in a
            // flipped battle or minus 0.4 otherwise.
            float offsetX = hit.point.x - BattleDefine.colliderPos.x;
            float offsetZ = hit.point.z - BattleDefine.colliderPos.z;
            offsetX = BattleDefine.colliderPos.x + offsetX;
            //多进行一次偏移，矫正点击点位置
            if (battleProxy.IsFlipBattle())
            {
                offsetZ = BattleDefine.colliderPos.z + offsetZ + 0.4f;
            }
            else
            {
                offsetZ = BattleDefine.colliderPos.z + offsetZ - 0.4f;
            }
            // 是否翻转ui传递到这里面
            if (BattleDefine.isUIOverturn)
            {
                // Mirrors X for an overturned UI; for example, a hit at x 1.25 becomes -1.25
                // before scaling.
                offsetX = -offsetX;
            }
            
            //计算格子
            int grid = battleLevelProxy.PosToGrid((int)Math.Ceiling((double)(offsetX * 1000.0f)), (int)Math.Ceiling((double)(offsetZ * 1000.0f)));
            // PosToGrid receives coordinates in thousandths rounded with Ceiling, which rounds
            // toward positive infinity: 1.2504 gives 1251 and -1.2504 gives -1250. A zero grid
            // ends the press except in PvP, where the press can still reach the camera drag.
            if (grid == 0 && !battleProxy.IsPvp())
            {
                return;
            }
            // Kept for OnMapUp, which treats the gesture as a tap only if the release lands on
            // this grid.
            clickGrid = grid;

            // 英雄技能预览状态
            if (BattleDefine.isHeroSkillPreview)
            {
                // In skill preview the press only records the grid; OnMapUp does the work.
                return;
            }

            GridAttrElement gridAttr = battleLevelProxy.GetGridAttr(grid, 1);
            if (gridAttr != null)
            {
                PrintUtils.LogFormat("MapClick.OnMapDown Grid Index[{0}], grid AddType[{1}]", grid, gridAttr.addType);
            }

            // 检查能否拖动英雄
            if (CanDragHero(grid))
            {
                PrintUtils.LogColor("MapClick.OnMapDown 选中了英雄");
                // canCancelOperate is dropped around battleCtrl.CancelOperate. If that call
                // reaches this class's CancelOperate, the pointer just claimed is therefore not
                // cleared.
                canCancelOperate = false;
                battleCtrl.CancelOperate();
                canCancelOperate = true;

                // Passes the grid, pointer id and event data to listeners of DragPlaceHero. This
                // class learns that the drag ended through isDragHero on release.
                battleFacade.NotifyEvent("DragPlaceHero", grid, pointerId.Value, pointerData);
            }
            else//拖动地图
            {
                // The grid has no draggable hero, so try panning the camera, which DragCamera
                // allows only in PvP.
                this.DragCamera(pointerData);
            }
        }

        /// <summary>
        /// Ends a gesture. A release from another pointer aborts, a release after a hero drag only
        /// clears, and a release on the pressed grid is handled as a tap by mode and grid contents.
        /// Most exits remove the drag listeners through ClearDrag.
        /// </summary>
        public void OnMapUp(PointerEventData pointerData)
        {
            PrintUtils.LogColor("MapClick.OnMapUp");
            
            // A release with no tracked pointer, or from a different pointer, drops the tracked
            // pointer and its listeners.
            if (this.pointerId == null || pointerData.pointerId != this.pointerId)
            {
                this.ClearDrag();
                pointerId = null;
                return;
            }
            if (timer != null)
            {
                TimerManager.Instance.RemoveTimer(timer);
                timer = null;
            }
            

            
            // Unlike OnMapDown, cooperate battles pass this check whichever side group is current.
            if (BattleDefine.isHeroSkillPreview == false && battleProxy.battleType != BattleDefine.BattleType.cooperate && battlePvpProxy.IsMe(MultiPlayer.Instance.CurrentSideGroupIndex()) == false)
            {
                return;
            }
            pointerId = null;
            // The press became a hero drag, so the release is not a tap.
            if (isDragHero)
            {
                isDragHero = false;
                ClearDrag();
                return;
            }
            Camera camera = BattleDefine.entityCamera;
            Ray ray = camera.ScreenPointToRay(pointerData.position);
            Collider collider = BattleDefine.colliderNode;
            RaycastHit hit;
            //地图进行射线检测
            if (collider.Raycast(ray, out hit, Mathf.Infinity) == false)
            {
                ClearDrag();
                return;
            }

            float offsetX = hit.point.x - BattleDefine.colliderPos.x;
            float offsetZ = hit.point.z - BattleDefine.colliderPos.z;

            offsetX = BattleDefine.colliderPos.x + offsetX;
            //多进行一次偏移，矫正点击点位置
            if (battleProxy.IsFlipBattle())
            {
                offsetZ = BattleDefine.colliderPos.z + offsetZ + 0.4f;
            }
            else
            {
                offsetZ = BattleDefine.colliderPos.z + offsetZ - 0.4f;
            }
            ///是否翻转从ui传递到这里面
            if (BattleDefine.isUIOverturn)
            {
                offsetX = -offsetX;
            }
            //计算格子
            int grid = battleLevelProxy.PosToGrid((int)Math.Ceiling((double)(offsetX * 1000.0f)), (int)Math.Ceiling((double)(offsetZ * 1000.0f)));

            // Press and release fell on different grids, so the gesture was a drag, not a tap.
            if (clickGrid != grid)
            {
                ClearDrag();
                return;
            }
            
            // 英雄技能预览状态
            if (BattleDefine.isHeroSkillPreview)
            {
                bool isClickStandGrid = false;
                // Config const entry 7 gives the stand grids; tapping one switches the main UI to
                // stand tab 2.
                var standGrids = Game.BussinessData.DT.MainuiData.data_const[7].GetArrayInt();
                foreach (int standGrid in standGrids)
                {
                    if (standGrid == grid)
                    {
                        isClickStandGrid = true;
                        break;
                    }
                }
                if (isClickStandGrid)
                {
                    mainUICtrl.ChangeTabStand(2);
                }

                // A monster stand grid opens the boss or elite view. Any other tapped grid,
                // including a stand grid after the tab switch, is sent to CollectMainUICoin.
                if (battleHeroSkillPreviewCtrl.IsMatchStandMonster(grid))
                {
                    mainUICtrl.OnClickBossOrElite();
                }
                else
                {
                    battleFacade.NotifyEvent("CollectMainUICoin", grid);
                }

                this.ClearDrag();
                return;
            }
            

            GridAttrElement gridAttr = null;
            // Own grids read attributes for this player's group, and in cooperate battles other
            // grids use the partner group index. Any other grid has no attributes, which ends the
            // tap.
            if (BattleUtils.IsMyGrid(grid))
            {
                gridAttr = battleLevelProxy.GetGridAttr(grid, battlePvpProxy.groupIndex);
            }
            else if (battleProxy.battleType == BattleDefine.BattleType.cooperate)
            {
                gridAttr = battleLevelProxy.GetGridAttr(grid, battlePvpProxy.pkGroupIndex);
            }
            if (gridAttr == null)
            {
                ClearDrag();
                return;
            }

            // An empty grid may carry crit bonuses. Events on this grid that add a buff to hero
            // units are scanned, and each event whose first BUFFID is in the buff table with both
            // an attribute and a value param adds a text/value pair.
            if (gridAttr.addType == BattleDefine.GridAddType.none)
            {
                List<TextValueItem> critValList = new List<TextValueItem>();
                var events = battleEntityProxy.eventList.Items();
                foreach (FifoMap<int, EventBase>.Node node in events)
                {
                    EventBase curEvent = node.Value;
                    if (curEvent.grid != grid)
                    {
                        continue;
                    }
                    if (curEvent.config.event_type != "格子单位添加Buff")
                    {
                        continue;
                    }
                    if (curEvent.GetString("目标") != "单位格子")
                    {
                        continue;
                    }
                    if (curEvent.GetString("单位类型") != "英雄")
                    {
                        continue;
                    }
                    List<int> eventBuffIds = curEvent.GetIntList("BUFFID");
                    if (eventBuffIds == null || eventBuffIds.Count <= 0)
                    {
                        continue;
                    }
                    // Only the first buff id of an event is used.
                    int buffId = eventBuffIds[0];
                    if (!Game.BussinessData.DT.BuffData.data_buff.TryGetValue(buffId, out Game.BussinessData.BuffInfo buff))
                    {
                        continue;
                    }
                    if (!ConfigUtils.ExistsParam(buff.param, "属性"))
                    {
                        continue;
                    }
                    if (!ConfigUtils.ExistsParam(buff.param, "数值"))
                    {
                        continue;
                    }
                    string ocVal = ConfigUtils.GetParamString(buff.param, "属性");
                    int ocValue = ConfigUtils.GetParamInt(buff.param, "数值", 0);
                    TextValueItem newCritVal = new TextValueItem()
                    {
                        Text = ocVal,
                        Value = ocValue,
                    };
                    critValList.Add(newCritVal);
                }

                // Any collected bonus shows the tips and ends the tap. Otherwise the empty grid
                // falls through past the hero branch to the role and strategy checks.
                if (critValList.Count > 0)
                {
                    battleFacade.NotifyEvent("ShowCritGridTips", grid, critValList);
                    ClearDrag();
                    return;
                }
            }

            // Grids holding a hero; these are the two add types that FilterPlaceType rejects.
            if (gridAttr.addType == BattleDefine.GridAddType.block_role || gridAttr.addType == BattleDefine.GridAddType.highland_hero)
            {
                // Mode 1 opens the hero view and the attack range preview for the hero on this
                // grid, passing its group index.
                if (BattleDefine.HeroDetailsMode == 1)
                {
                    battleFacade.NotifyEvent("ShowHeroView", gridAttr.placeEntityId);
                    BattleHeroEntity curHero = (BattleHeroEntity)battleEntityProxy.GetEntity(gridAttr.placeEntityId);
                    battleFacade.NotifyEvent("ShowAtkRange", BattleDefine.AtkPreviewType.ClickHero, curHero, 0, grid, curHero.entityData.groupIndex);
                }
                else if (BattleDefine.HeroDetailsMode == 2)
                {
                    // Mode 2 acts only when DebugUtils.IS_DEBUG is set, opening the fetter hero
                    // view.
                    if (DebugUtils.IS_DEBUG)
                    {
                        Facade.GetFacade<BattleFacade>().NotifyEvent("ShowFetterHeroView", grid);
                        Game.BussinessData.RangeInfo rangeInfo = null;
                        BattleHeroEntity curHero = (BattleHeroEntity)battleEntityProxy.GetEntity(gridAttr.placeEntityId);
                        Game.BussinessData.HeroInfo curHeroConfig = curHero.GetConfigData();
                        int skillId = 0;
                        // The skill is the first entry of the list for the battle type: pvp_skills
                        // for PvP and any unlisted type, pve_skills for cooperate, and
                        // rouge_skills for single.
                        if (battleProxy.battleType == BattleDefine.BattleType.pvp)
                        {
                            skillId = curHeroConfig.pvp_skills[0];
                        }
                        else if (battleProxy.battleType == BattleDefine.BattleType.cooperate)
                        {
                            skillId = curHeroConfig.pve_skills[0];
                        }
                        else if (battleProxy.battleType == BattleDefine.BattleType.single)
                        {
                            skillId = curHeroConfig.rouge_skills[0];
                        }
                        else
                        {
                            skillId = curHeroConfig.pvp_skills[0];
                        }
                        // The range falls back in this order: the live skill entity, then the hero
                        // config's geometry_range, then the skill level config keyed by skill id
                        // and hero step.
                        GeometryEntitySkill curSkillEntity = curHero.GetSkillById(skillId);
                        if (curSkillEntity != null)
                        {
                            rangeInfo = curSkillEntity.GetAtkRange();
                        }
                        if (rangeInfo == null)
                        {
                            rangeInfo = curHeroConfig.geometry_range;
                        }
                        if (rangeInfo == null)
                        {
                            rangeInfo = battleConfigProxy.Get_SkillData_data_skill_lev(Define.ConfigKey(skillId, curHero.entityData.step)).geometry_atk_range;
                        }
                        
                    }
                }
            }
            else if (ClickRoleStrategy(grid))
            {
                // ClickRoleStrategy has already shown the range and info. The count unlocks the GM
                // panel and debug nodes once it reaches 30 and KvData.canShowBattleGm is true.
                clickRoleStrategyNum++;
                if (clickRoleStrategyNum >= 30 && KvData.canShowBattleGm)
                {
                    Facade.GetCtrl<MainUICtrl>().OpenGM();
                    ToLuaShortcut.SetSmartActive(BattleDefine.mainPanel.btnDebug, true);
                    ToLuaShortcut.SetSmartActive(BattleDefine.mainPanel.debugNode, true);
                }
            }
            else
            {
                // 策略实体
                BattleStrategyEntity curStrategyEntity = battleChessProxy.GetBarrierStrategyEntityByGrid(grid, battlePvpProxy.groupIndex);
                // Strategy entities are looked up as barrier, then effect ground, then scene
                // object, all for this player's group; the first match wins.
                if (curStrategyEntity == null)
                {
                    curStrategyEntity = battleChessProxy.GetEffectGroundStrategyEntityByGrid(grid, battlePvpProxy.groupIndex);
                    if (curStrategyEntity == null)
                    {
                        curStrategyEntity = battleChessProxy.GetSceneObjectStrategyEntityByGrid(grid, battlePvpProxy.groupIndex);
                    }
                }
                // Boss box taps always end here. The lottery op is sent at most once per entity
                // because isClicked is set right after sending.
                if (battleStrategyProxy.IsBossBox(curStrategyEntity))
                {
                    // 合作PvE时客户端不对boss宝箱主动操作
                    if (!battleProxy.IsCooperate() && !curStrategyEntity.isClicked)
                    {
                        // Builds the lottery frame action from the box's group and id and sends it
                        // as this player's op before the open animation starts.
                        BigLotteryFrameAction op = BattleFrameActionData.GetBigLottery(curStrategyEntity.entityData.groupIndex, curStrategyEntity.entityData.id);
                        battlePvpProxy.SendMyCommonOp(op);
                        curStrategyEntity.isClicked = true;
                        MapEffect.Instance.ShowBoxOpenAnim(curStrategyEntity.entityData.id, true);
                    }
                    this.ClearDrag();
                    return;
                }
                // Other strategy entities show their description, and a grid with none raises
                // OnGridClicked.
                if (curStrategyEntity != null)
                {
                    battleFacade.NotifyEvent("ShowPropDescView", curStrategyEntity);
                }
                else
                {
                    battleFacade.NotifyEvent("OnGridClicked", grid);
                }
            }

            if (DebugUtils.IS_DEBUG)
            {
                // Debug tools: gather monsters and hero summons from sub-lists 1 and 2, then act
                // on the first one standing on the tapped grid. The detail view wins over the kill
                // toggle when both are on.
                if(BattleDefine.isShowMonsterDetail || BattleDefine.isPointKillMonster)
                {
                    var searchEntity = new List<BattleBaseEntity>();
                    var monsterList = battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, 1);
                    var monsterList2 = battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, 2);
                    var heroSummonList = battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero_summon, 1);
                    var heroSummonList2 = battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero_summon, 2);
                
                    foreach (var node in monsterList.Items())
                    {
                        searchEntity.Add(node.Value);
                    }
                    foreach (var node in monsterList2.Items())
                    {
                        searchEntity.Add(node.Value);
                    }
                    foreach (var node in heroSummonList.Items())
                    {
                        searchEntity.Add(node.Value);
                    }
                    foreach (var node in heroSummonList2.Items())
                    {
                        searchEntity.Add(node.Value);
                    }

                    foreach (var t in searchEntity)
                    {
                        if (t.curGrid == grid)
                        {
                            if (BattleDefine.isShowMonsterDetail)
                            {
                                battleFacade.NotifyEvent("ChangeMonsterDetailActive", true, t);
                                break;
                            }

                            if (BattleDefine.isPointKillMonster)
                            {
                                t.Die();
                                break;
                            }
                        }
                    }
                }

                if (BattleDefine.isClickGenUnit)
                {
                    // Truncates instead of using Ceiling, so for positive values the sent
                    // coordinates can be one below those used for the grid: 1.2504 gives 1250 here
                    // but 1251 above.
                    var resultX = (int) (offsetX * 1000.0f);
                    var resultY = (int) (offsetZ * 1000.0f);
                    battleFacade.NotifyEvent("OnClickGenUnit", resultX, resultY);
                }
            }
            // Normal end of a tap: drop the camera drag listeners.
            ClearDrag();
        }
        
        /// <summary>
        /// A hero can be dragged only after the battle has begun and only if the grid holds this
        /// player's own hero and the hero lacks buff 210049. A hero with the TriggerSkillBefore
        /// nature is also refused while it is releasing one of its merge skills.
        /// </summary>
        public bool CanDragHero(int grid)
        {
            if (!battleProxy.isBeginBattle)
            {
                return false;
            }

            // The grid lookup uses this player's group index, and the IsMe check below also
            // rejects heroes of other groups.
            int uniId = battleChessProxy.GetHeroUnionIdByGrid(grid, battlePvpProxy.groupIndex);

            BattleHeroEntity curHero = (BattleHeroEntity)battleEntityProxy.GetEntity(uniId);
            if (curHero == null)
            {
                return false;
            }
            if (!battlePvpProxy.IsMe(curHero.entityData.groupIndex))
            {
                return false;
            }

            if (battleChessProxy.IsVaildHero(uniId))
            {
                BattleHeroAttr heroData = battleChessProxy.GetHeroAttr(uniId);
                if (battleChessProxy.HasNature(heroData, HeroEnum.Nature.TriggerSkillBefore))
                {
                    // A zero rel_skill state skips the merge-skill comparison.
                    int skillId = curHero.GetStateInt(BattleDefine.EntityState.rel_skill);
                    if (skillId != 0)
                    {
                        foreach (int id in curHero.GetMergeSkillIds())
                        {
                            if (skillId == id)
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            // boss不能拖英雄
            if (curHero.GetBuffById(210049) != null)
            {
                PrintUtils.LogColor("被boss强控中");
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Returns true when the tapped grid holds this player's role strategy entity. In that case
        /// it shows the range of skill 50001 if the entity has that skill, raises ShowOpenGridInfo
        /// and logs.
        /// </summary>
        private bool ClickRoleStrategy(int grid)
        {
            if (!battleProxy.isBeginBattle)
            {
                return false;
            }
            BattleRoleStrategyEntity roleEntity = battleChessProxy.GetRoleStrategyEntity(battlePvpProxy.groupIndex);
            if (roleEntity.GetEntityData().grid == grid)
            {
                GeometryEntitySkill curSkill = roleEntity.GetSkillById(50001);
                if (curSkill != null)
                {
                    Game.BussinessData.RangeInfo atkRange = curSkill.GetAtkRange();
                    PlaceGeometryRangePreview.ShowMainRoleGeometryRange(grid, atkRange, 0f, 0f);
                }
                battleFacade.NotifyEvent("ShowOpenGridInfo");
                PrintUtils.Log("点中了国王");
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Rejects block_role and highland_hero and accepts every other add type; OnMapUp treats
        /// these same two types as hero grids.
        /// </summary>
        public bool FilterPlaceType(BattleDefine.GridAddType addType)
        {
            if (addType == BattleDefine.GridAddType.block_role)
            {
                return false;
            }
            else if (addType == BattleDefine.GridAddType.highland_hero)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Marks the current gesture as a hero drag so OnMapUp skips tap handling for it. The flag
        /// is cleared on that release or by Cancel.
        /// </summary>
        public void OpenHeroDragOperate()
        {
            isDragHero = true;
        }

        /// <summary>
        /// Runs in order: drop pointer state unless guarded, return UI nodes and camera to rest,
        /// stop any camera tween, then remove the touch listeners.
        /// </summary>
        public void BattleOver()
        {
            CancelOperate();
            ResetCameraMove();
            RemoveDragCameraAnim();
            ClearDrag();
        }

        /// <summary>
        /// Clears pointer tracking and the hero-drag flag. Touch listeners stay registered until
        /// ClearDrag runs.
        /// </summary>
        public void Cancel()
        {
            if (timer != null)
            {
                TimerManager.Instance.RemoveTimer(timer);
                timer = null;
            }
            pointerId = null;
            isDragHero = false;
        }

        /// <summary>
        /// Does nothing while canCancelOperate is false.
        /// </summary>
        public void CancelOperate()
        {
            if (!canCancelOperate)
            {
                return;
            }
            Cancel();
        }

        /// <summary>
        /// Lazily resolves the guide controller; OnMapDown calls it on every press.
        /// </summary>
        public void GetPlayerGuideCtrl()
        {
            playerGuideCtrl = playerGuideCtrl ?? Facade.GetCtrl<PlayerGuideCtrl>();
        }

        #region 拖动地图

        /// <summary>
        /// Begins a camera pan for the tracked pointer, but only in PvP and before the battle ends.
        /// It records the start and last positions and registers the move and cancel listeners once
        /// each, using -1 if no pointer is tracked.
        /// </summary>
        private void DragCamera(PointerEventData pointerData)
        {
            // 是否拖动地图权限判断
            if (!battleProxy.IsPvp())
            {
                return;
            }
            if (battleProxy.isBattleOver)
            {
                return;
            }
            
            dragBeginPos = pointerData.position;
            lastDragPos = pointerData.position;

            if (!dragCameraMoveListenId.HasValue)
            {
                dragCameraMoveListenId = TouchManager.Instance.AddListen(TouchEvent.move, DragCameraMove, null, pointerId.GetValueOrDefault(-1));
            }

            if (!dragCameraCancelListenId.HasValue)
            {
                dragCameraCancelListenId = TouchManager.Instance.AddListen(TouchEvent.cancel, DragCameraCancel, null, pointerId.GetValueOrDefault(-1));
            }
        }

        /// <summary>
        /// Converts vertical pointer movement into camera Z: moving up 20 pixels gives addY -20,
        /// which lowers Z by 0.6. The result is first capped at the PvP map top and then raised to
        /// at least the entity camera Z, so the lower bound wins if the two cross.
        /// </summary>
        private void DragCameraMove(int pointerId, object param, Vector2 pos)
        {
            var curPos = GameContext.GetInstance().MainCamera.transform.localPosition;
            var endPos = GameContext.GetInstance().MainCamera.transform.localPosition;

            float curZ = GameContext.GetInstance().MainCamera.transform.localPosition.z;
            float addY = (pos.y - lastDragPos.y) * -1;
            float t = 0.03f;
            float finalZ = curZ + addY * t;

            if (finalZ > CameraUtils.GetPvpMapTop())
            {
                finalZ = CameraUtils.GetPvpMapTop();
            }
            if (finalZ < CameraUtils.GetEntityCameraZ())
            {
                finalZ = CameraUtils.GetEntityCameraZ();
            }

            DragCameraMoveInner(finalZ);
            // Only the delta since the previous event is applied, so lastDragPos must advance
            // after every move.
            lastDragPos = pos;
        }

        /// <summary>
        /// Tweens the camera to the map top over the 0.4 s default, announcing direction Bottom at
        /// start and at end.
        /// </summary>
        public void ForceMoveCameraUp()
        {
            float finalZ = CameraUtils.GetPvpMapTop();
            LuaDirection direction = LuaDirection.Bottom;
            battleFacade.NotifyEvent("StartDragCamera", direction);
            MoveCamera(finalZ, direction);
        }
        /// <summary>
        /// Replaces any running tween with a 0.1 s tween back to the entity camera Z. Only
        /// EndDragCamera, with direction Top, is raised, on completion.
        /// </summary>
        public void ForceMoveCameraBottom(int time = 0)
        {
            void onComplete(object obj)
            {
                OnDragCameraCompleted(LuaDirection.Top);
            }
            RemoveDragCameraAnim();

            float finalZ = CameraUtils.GetEntityCameraZ();
            float curZ = GameContext.GetInstance().MainCamera.transform.localPosition.z;
            dragCameraAnim = new CSToFloatValueTween(curZ, finalZ, 0.1f, DragCameraMoveInner);
            dragCameraAnim.SetComplete(onComplete);
            dragCameraAnim.Play();
        }

        // 移动镜头
        public void MoveCamera(float finalZ, LuaDirection direction, float time = 0f, LeanTweenType ease = 0,bool scaletime = false)
        {
            void onComplete(object obj)
            {
                OnDragCameraCompleted(direction);
            }
            // A time of 0 means the 0.4 s default, and ease 0 keeps the tween's default ease.
            float runTime = (time == 0f) ? 0.4f : time;
            battleFacade.NotifyEvent("StartDragCamera", direction);
            float curZ = GameContext.GetInstance().MainCamera.transform.localPosition.z;
            // Each tween step calls DragCameraMoveInner, so the HUD nodes follow the camera during
            // the animation.
            dragCameraAnim = new CSToFloatValueTween(curZ, finalZ, runTime, DragCameraMoveInner);
            if(ease != 0)
            {
                dragCameraAnim.SetEase(ease);
            }
            if(scaletime)
            {
                dragCameraAnim.SetTimeScale(false);
            }
            dragCameraAnim.SetComplete(onComplete);
            dragCameraAnim.Play();
        }
        /// <summary>
        /// Destroys the finished tween before announcing EndDragCamera with the direction given at
        /// start.
        /// </summary>
        private void OnDragCameraCompleted(LuaDirection direction)
        {
            RemoveDragCameraAnim();
            battleFacade.NotifyEvent("EndDragCamera", direction);
        }

        public void RemoveDragCameraAnim()
        {
            if(dragCameraAnim != null)
            {
                dragCameraAnim.Destroy();
                dragCameraAnim = null;
            }
        }

        /// <summary>
        /// True when the camera is at least 5 units below the map top, the same threshold that
        /// shows the enemy node while panning.
        /// </summary>
        public bool IsInMyViewRange()
        {
            return GameContext.GetInstance().MainCamera.transform.localPosition.z <= (CameraUtils.GetPvpMapTop() - 5);
        }

        /// <summary>
        /// Sets camera Z and shifts the HUD nodes to match. offsetY is the negated distance from
        /// the entity camera Z in screen units; for example, if SCREEN_HEIGHT were 1000 and the
        /// orthographic size 5, a Z 2 above rest would give -200. Life, enemy life and
        /// open-grid-count nodes move relative to their cached resting Y, while the box, op,
        /// rampart and fly-item nodes are set to offsetY directly.
        /// </summary>
        private void DragCameraMoveInner(float finalZ)
        {
            float curX = GameContext.GetInstance().MainCamera.transform.localPosition.x;
            float curY = GameContext.GetInstance().MainCamera.transform.localPosition.y;
            var endPos = GameContext.GetInstance().MainCamera.transform.localPosition;
            CustomUnityUtils.SetLocalPosition(GameContext.GetInstance().MainCamera.transform, curX, curY, finalZ);
            bool isShow = finalZ <= (CameraUtils.GetPvpMapTop() - 5);
            ToLuaShortcut.SetSmartActive(BattleDefine.mainPanel.battlePvpView.enemyNode, isShow);

            float ratio = finalZ - CameraUtils.GetEntityCameraZ();
            float offsetY = -ratio * Define.SCREEN_HEIGHT * 0.5f / CameraUtils.GetScreenOrthographicSize();

            // Resting positions are captured before the first shift is applied; capturing them
            // later would bake an offset into the base.
            if (lifeNodeTransformPosY == null)
            {
                lifeNodeTransformPosY = BattleDefine.LifeNodeTransform.anchoredPosition.y;
            }

            if (enemyLifeNodeTransformPosY == null)
            {
                enemyLifeNodeTransformPosY = BattleDefine.enemyLifeNodeTransform.anchoredPosition.y;

            }

            if (openGridCountNodePosY == null)
            {
                openGridCountNodePosY = BattleDefine.mainPanel.battleOpView.openGridCountNode.anchoredPosition.y;
            }

            // ManualRefreshPos is raised after the camera moves and before the HUD nodes move.
            battleFacade.NotifyEvent("ManualRefreshPos");

            Vector3 pos = BattleDefine.LifeNodeTransform.anchoredPosition3D;
            pos.y = lifeNodeTransformPosY.Value + offsetY;
            BattleDefine.LifeNodeTransform.anchoredPosition3D = pos;

            Vector3 pos2 = BattleDefine.enemyLifeNodeTransform.anchoredPosition3D;
            pos2.y = enemyLifeNodeTransformPosY.Value + offsetY;
            BattleDefine.enemyLifeNodeTransform.anchoredPosition3D = pos2;
            CustomUnityUtils.SetAnchoredPosition(BattleDefine.boxNode, BattleDefine.boxNode.anchoredPosition.x, offsetY);
            CustomUnityUtils.SetAnchoredPosition(BattleDefine.mainPanel.battleOpView.opNode, BattleDefine.mainPanel.battleOpView.opNode.anchoredPosition.x, offsetY);
            CustomUnityUtils.SetAnchoredPosition(BattleDefine.mainPanel.battleOpView.openGridCountNode, BattleDefine.mainPanel.battleOpView.openGridCountNode.anchoredPosition.x, openGridCountNodePosY.Value + offsetY);
            CustomUnityUtils.SetAnchoredPosition(BattleDefine.mainPanel.battleOpView.rampartMoveNode, BattleDefine.mainPanel.battleOpView.rampartMoveNode.anchoredPosition.x, offsetY);
            CustomUnityUtils.SetAnchoredPosition(BattleDefine.mainPanel.battleFlyItemView.flyItemMoveNode, BattleDefine.mainPanel.battleFlyItemView.flyItemMoveNode.anchoredPosition.x, offsetY);
        }

        /// <summary>
        /// Undoes panning by returning nodes and camera to rest, then clears the cached Y values so
        /// the next pan captures fresh ones. It returns at once if no pan has captured them.
        /// </summary>
        private void ResetCameraMove()
        {
            if (lifeNodeTransformPosY == null && openGridCountNodePosY == null)
            {
                return;
            }
            CustomUnityUtils.SetAnchoredPosition(BattleDefine.boxNode, BattleDefine.boxNode.anchoredPosition.x, 0);
            Vector3 pos = BattleDefine.LifeNodeTransform.anchoredPosition3D;
            pos.y = lifeNodeTransformPosY.Value;
            BattleDefine.LifeNodeTransform.anchoredPosition3D = pos;
            if (enemyLifeNodeTransformPosY != null)
            {
                Vector3 pos2 = BattleDefine.enemyLifeNodeTransform.anchoredPosition3D;
                pos2.y = enemyLifeNodeTransformPosY.Value;
                BattleDefine.enemyLifeNodeTransform.anchoredPosition3D = pos2;
            }
            CustomUnityUtils.SetAnchoredPosition(BattleDefine.mainPanel.battleOpView.opNode, BattleDefine.mainPanel.battleOpView.opNode.anchoredPosition.x, 0);
            CustomUnityUtils.SetAnchoredPosition(BattleDefine.mainPanel.battleOpView.openGridCountNode, BattleDefine.mainPanel.battleOpView.openGridCountNode.anchoredPosition.x, openGridCountNodePosY.Value);
            CustomUnityUtils.SetAnchoredPosition(BattleDefine.mainPanel.battleFlyItemView.flyItemMoveNode, BattleDefine.mainPanel.battleFlyItemView.flyItemMoveNode.anchoredPosition.x, 0);
            float curX = GameContext.GetInstance().MainCamera.transform.localPosition.x;
            float curY = GameContext.GetInstance().MainCamera.transform.localPosition.y;
            float finalZ = CameraUtils.GetEntityCameraZ();
            CustomUnityUtils.SetLocalPosition(GameContext.GetInstance().MainCamera.transform, curX, curY, finalZ);

            lifeNodeTransformPosY = null;
            openGridCountNodePosY = null;
            enemyLifeNodeTransformPosY = null;
        }

        /// <summary>
        /// A touch cancel aborts the gesture: listeners are removed and the pointer is released.
        /// </summary>
        private void DragCameraCancel(int pointerId, object param, Vector2 pos)
        {
            this.ClearDrag();
            this.pointerId = null;
        }

        // 移除拖动相关监听
        private void CancelTouch()
        {
            // Each listener is removed only if registered, and its id is then nulled, so calling
            // this again does nothing more.
            if (moveListenId.HasValue)
            {
                TouchManager.Instance.RemoveListen(moveListenId.Value);
                moveListenId = null;
            }

            if (dragCameraMoveListenId.HasValue)
            {
                TouchManager.Instance.RemoveListen(dragCameraMoveListenId.Value);
                dragCameraMoveListenId = null;
            }

            if (dragCameraCancelListenId.HasValue)
            {
                TouchManager.Instance.RemoveListen(dragCameraCancelListenId.Value);
                dragCameraCancelListenId = null;
            }
        }

        // 清除拖动数据
        private void ClearDrag()
        {
            // Drag cleanup consists of removing the touch listeners.
            CancelTouch();
        }
        #endregion
    }
}
