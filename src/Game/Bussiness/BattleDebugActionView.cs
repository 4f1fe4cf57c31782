/*
 * Provides an in-battle debug panel whose buttons change battle state directly through the proxies
 * and controllers inherited from BaseViewExtend, or raise NotifyEvent names that toggle other
 * debug views. OnCacheObject looks up the input fields and the speed label under debug_panel, and
 * OnBindListener wires each button to one handler. Both must run before OnShow, OnHide or any
 * handler, because those read the cached fields. Most handlers first set
 * BattleDefine.isUseDebugAction to record that a debug action touched the battle. The place-hero
 * and fast-forward inputs are saved through WxGameHelper prefs and refilled in OnShow, so they
 * survive between openings.
 */
using DG.Tweening;
using static Game.BussinessData.DT;
using Game.BussinessData;
using Game.Logic;
using LitJson;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using TMPro;
using UniRx;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Game.Bussiness.BuffBase;

namespace Game.Bussiness
{
    /// <summary>
    /// Wraps a BaseView and adds the debug actions to it; the battle proxies and controllers used
    /// below come from the BaseViewExtend base rather than from fields declared here.
    /// </summary>
    public class BattleDebugActionView : BaseViewExtend
    {
        /// <summary>
        /// Text inputs cached by OnCacheObject; each one feeds the handler of the button it sits
        /// under in the scroll content, except luaCodeInput, which sits under btn_execute_lua.
        /// </summary>
        private InputField placeStoneInput;
        private InputField setHammerNumInput;
        private InputField setHeroStepInput;
        private InputField setSpInput;
        private InputField placeHeroInput;
        private InputField fastForwardInput;
        private InputField luaCodeInput;
        private InputField aiModelTypeInput;

        /// <summary>
        /// Label of the speed toggle. It shows the rate a next click would switch to, so it starts
        /// as 4倍速 while the battle runs at 1x.
        /// </summary>
        private Text lblSpeedUp;

        private TimerAction testGenUnitTimer;

        public BattleDebugActionView(BaseView baseView) : base(baseView)
        {
        }

        /// <summary>
        /// Resolves every cached field by a fixed hierarchy path, so renaming a node in the prefab
        /// breaks the lookup here.
        /// </summary>
        public override void OnCacheObject()
        {
            // 获取速度
            lblSpeedUp = Find("debug_panel/content/action_node/Scroll View/Viewport/Content/speed_up_1x/Text").GetComponent<Text>();
            placeStoneInput = Find("debug_panel/content/action_node/Scroll View/Viewport/Content/place_stone_btn/txt_input").GetComponent<InputField>();
            setHammerNumInput = Find("debug_panel/content/action_node/Scroll View/Viewport/Content/set_hammer_num_btn/txt_input").GetComponent<InputField>();
            setHeroStepInput = Find("debug_panel/content/action_node/Scroll View/Viewport/Content/set_hero_step_btn/txt_input").GetComponent<InputField>();
            setSpInput = Find("debug_panel/content/action_node/Scroll View/Viewport/Content/set_sp_btn/txt_input").GetComponent<InputField>();
            placeHeroInput = Find("debug_panel/content/action_node/Scroll View/Viewport/Content/place_hero_btn/txt_input").GetComponent<InputField>();
            fastForwardInput = Find("debug_panel/content/action_node/Scroll View/Viewport/Content/fast_forward_btn/txt_input").GetComponent<InputField>();
            luaCodeInput= Find("debug_panel/btn_execute_lua/txt_input").GetComponent<InputField>();
            aiModelTypeInput= Find("debug_panel/content/action_node/Scroll View/Viewport/Content/btn_open_arena_target_ai/txt_input").GetComponent<InputField>();
            // Six inputs are passed to BaseUtils.AddWxInput; setSpInput and fastForwardInput are
            // not.
            BaseUtils.AddWxInput(placeStoneInput);
            BaseUtils.AddWxInput(setHammerNumInput);
            BaseUtils.AddWxInput(setHeroStepInput);
            BaseUtils.AddWxInput(placeHeroInput);
            BaseUtils.AddWxInput(luaCodeInput);
            BaseUtils.AddWxInput(aiModelTypeInput);
        }

        /// <summary>
        /// Binds handlers by path; each path must match the prefab, and a missing node fails at the
        /// GetComponent call.
        /// </summary>
        public override void OnBindListener()
        {
            // Sorting order 30 places the debug canvas at that layer in the canvas draw order.
            this.Find("debug_panel").GetComponent<Canvas>().sortingOrder = 30;
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/sp_btn").GetComponent<Button>().SetClick(OnSpClick); 
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/cheat_btn").GetComponent<Button>().SetClick(OnCheatClick);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/show_entity_top").GetComponent<Button>().SetClick(OnShowEntityTop);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/show_ai_money_btn").GetComponent<Button>().SetClick(OnShowAIMoneyClick);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/ai_btn").GetComponent<Button>().SetClick(OnOpenAIClick);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/invulnerable_station_btn").GetComponent<Button>().SetClick(OnInvulnerableStationClick);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/monster_attr_btn").GetComponent<Button>().SetClick(OnMonsterAttrClick);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/place_stone_btn").GetComponent<Button>().SetClick(OnPlaceStoneClick);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/manual_gen_unit_btn").GetComponent<Button>().SetClick(OnManualGenUnit);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/set_hammer_num_btn").GetComponent<Button>().SetClick(OnSetHammerNumClick);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/hero_details_mode_btn").GetComponent<Button>().SetClick(OnHeroDetailsModeClick);            
            // The three kill-robot buttons share one handler and pass 1, 2 or 3 as the star
            // argument, which picks the life fraction set in OnKillRobotClick.
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/kill_robot_1s_btn").GetComponent<Button>().SetClick(OnKillRobotClick, 1);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/kill_robot_2s_btn").GetComponent<Button>().SetClick(OnKillRobotClick, 2);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/kill_robot_3s_btn").GetComponent<Button>().SetClick(OnKillRobotClick, 3);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/set_hero_step_btn").GetComponent<Button>().SetClick(OnSetHeroStep);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/set_sp_btn").GetComponent<Button>().SetClick(OnSetSp);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/kill_monster_btn").GetComponent<Button>().SetClick(OnKillMonster);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/kill_self_btn").GetComponent<Button>().SetClick(OnKillSelf);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/help_open_grid_btn").GetComponent<Button>().SetClick(OnHelpOpenGridClick);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/show_battle_info_btn").GetComponent<Button>().SetClick(OnShowBattleInfoClick);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/place_hero_btn").GetComponent<Button>().SetClick(OnPlaceHeroClick);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/unlock_all_grid_btn").GetComponent<Button>().SetClick(OnUnlockAllGridClick);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/single_rogue_btn").GetComponent<Button>().SetClick(OnSingleRogueClick);
            // The 1x and 4x buttons both call the same toggle, so either one flips between the two
            // rates instead of forcing its own rate.
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/speed_up_1x").GetComponent<Button>().SetClick(OnSpeedUpClicked);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/speed_up_4x").GetComponent<Button>().SetClick(OnSpeedUpClicked);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/rogue_debug_btn").GetComponent<Button>().SetClick(OnRogueDebugClicked);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/pause_gen_unit_btn").GetComponent<Button>().SetClick(OnPauseGenUnitClicked);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/fast_forward_btn").GetComponent<Button>().SetClick(OnFastForwardClicked);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/add_rouge_refresh_count_btn").GetComponent<Button>().SetClick(OnAddRougeRefreshCountClicked);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/btn_hide_gm").GetComponent<Button>().SetClick(OnHideGmClicked);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/btn_stop_monster_move").GetComponent<Button>().SetClick(OnStopMonsterMoveClicked);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/btn_point_kill_monster").GetComponent<Button>().SetClick(OnPointKillMonsterClicked);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/btn_disable_role_skill").GetComponent<Button>().SetClick(OnDisableRoleSkillClicked);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/btn_open_arena_ai").GetComponent<Button>().SetClick(OnOpenArenaAiClicked);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/btn_open_arena_target_ai").GetComponent<Button>().SetClick(OnOpenTargetArenaAiClicked);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/btn_open_arena_old_ai").GetComponent<Button>().SetClick(OnOpenOldArenaAiClicked);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/btn_open_arena_outline_ai").GetComponent<Button>().SetClick(OnOpenOutlineArenaAiClicked);
            this.Find("debug_panel/content/action_node/Scroll View/Viewport/Content/btn_open_arena_rogue").GetComponent<Button>().SetClick(OnPvpRogueClicked);
            this.Find("debug_panel/btn_execute_lua").GetComponent<Button>().SetClick(OnExecuteLuaClick);
        }

        public override void OnBindEvent()
        {
        }

        /// <summary>
        /// Resets the speed label and refills the place-hero and fast-forward inputs from prefs. An
        /// empty string or 0 means nothing was saved, so the field keeps its current text.
        /// </summary>
        public override void OnShow(object arg)
        {
            lblSpeedUp.text = $"4倍速";
            string debugPlaceHeroInput = WxGameHelper.GetPrefString("debugPlaceHeroInput", "");
            if (debugPlaceHeroInput != "")
            {
                placeHeroInput.text = debugPlaceHeroInput;
            }
            int debugFastForwardInput = WxGameHelper.GetPrefsInt("debugFastForwardInput", 0);
            if (debugFastForwardInput != 0)
            {
                fastForwardInput.text = debugFastForwardInput.ToString();
            }
        }

        /// <summary>
        /// Resets the speed label text on hide; the label is not re-synced with the battle's
        /// current speedUpRate.
        /// </summary>
        public override void OnHide()
        {
            lblSpeedUp.text = $"4倍速";
            ///解决第一次进入战斗ui加载异常后续显示正常
            if (KvData.platform == RuntimePlatform.WindowsPlayer)
            {
                BattleDefine.mainPanel.gameObject.SetActive(false);
                BattleDefine.mainPanel.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Sp
        /// </summary>
        public void OnSpClick()
        {
            BattleDefine.isUseDebugAction = true;
            battleProxy.SetExistSp(999999);
            if (battleAiCtrl.runDataList.TryGetValue(2, out BattleAiRunElement data))
            {
                data.sp = 999999;
            }
        }

        /// <summary>
        /// Adds 100000 attack speed to every entity whose type is hero, across all groups in
        /// entityList, by way of ChangeAttr with AttrType.Add.
        /// </summary>
        public void OnCheatClick()
        {
            BattleDefine.isUseDebugAction = true;
            foreach (FifoMap<int,BattleBaseEntity>.Node node in battleEntityProxy.entityList.Items())
            {
                BattleBaseEntity entity =  node.Value;
                if (entity.entityData.entityType != BattleDefine.EntityType.hero) continue;
                entity.ChangeAttr(BattleDefine.Attr.atk_speed, 100000,BattleDefine.AttrType.Add);
            }
        }

        /// <summary>
        /// Flips the global showEntityTop flag, then applies it to the top view of each monster and
        /// summon_unit entity. Entities without a top view are skipped.
        /// </summary>
        public void OnShowEntityTop()
        {
            BattleDefine.isUseDebugAction = true;
            BattleDefine.showEntityTop = !BattleDefine.showEntityTop;
            foreach (FifoMap<int, BattleBaseEntity>.Node node in battleEntityProxy.entityList.Items())
            {
                BattleBaseEntity entity = node.Value;
                if (entity.entityData.entityType == BattleDefine.EntityType.monster ||
                    entity.entityData.entityType == BattleDefine.EntityType.summon_unit)
                {
                    BaseEntityTopView entityTopView = entity.GetEntityTop();
                    if (entityTopView != null)
                    {
                        entityTopView.SetBloodState(BattleDefine.showEntityTop);//显示 or 隐藏 血条
                        entityTopView.SetDescActive(BattleDefine.showEntityTop);//显示 or 隐藏 电量等状态
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the battle AI through battleAiCtrl.Switch; the resulting state is not shown to
        /// the user here.
        /// </summary>
        public void OnOpenAIClick()
        {
            BattleDefine.isUseDebugAction = true;
            battleAiCtrl.Switch();
        }

        /// <summary>
        /// Sets both sides' max life to 999999 and then changes the current life of both groups by
        /// that amount through battlePvpCtrl.
        /// </summary>
        public void OnInvulnerableStationClick()
        {
            BattleDefine.isUseDebugAction = true;
            int hp = 999999;
            battlePvpProxy.SetSelfMaxLife(hp);
            battlePvpProxy.SetEnemyMaxLife(hp);
            battlePvpCtrl.ChangeLife(battlePvpProxy.groupIndex, hp);
            battlePvpCtrl.ChangeLife(battlePvpProxy.pkGroupIndex, hp);
        }

        /// <summary>
        /// Raises ShowPkRoleRobotSp only when the opponent is a robot; otherwise the click only
        /// sets the debug flag.
        /// </summary>
        public void OnShowAIMoneyClick()
        {
            BattleDefine.isUseDebugAction = true;
            if (battlePvpProxy.isRobot)
            {
                NotifyEvent("ShowPkRoleRobotSp");
            }
        }

        /// <summary>
        /// 放落石
        /// </summary>
        public void OnPlaceStoneClick()
        {
            BattleDefine.isUseDebugAction = true;
            // Non-numeric text and grids without attribute data both stop the handler with a tip
            // before any entity is created.
            if (int.TryParse(placeStoneInput.text, out int gridId) == false)
            {
                NoticeManager.Instance.FloatTipsByString("输入格式不规范");
                return;
            }
            if (battleLevelProxy.GetGridAttr(gridId, 1) == null)
            {
                NoticeManager.Instance.FloatTipsByString("输入格子不存在");
                return;
            }
            int strategyBaseId = 70000;
            int grid = gridId;
            // The group comes from which side owns the grid, so a stone can be placed on the enemy
            // board as well as on the player's own board.
            int group = BattleUtils.IsMyGrid(grid) ? battlePvpProxy.groupIndex : battlePvpProxy.pkGroupIndex;
            // A blocked path aborts the placement for both groups, but the tip appears only when
            // the group is the player's own.
            if (battlePvpProxy.HasPath(group, grid) == false)
            {
                if (battlePvpProxy.IsMe(group))
                {
                    NoticeManager.Instance.FloatTipsByString("不能把路堵死");
                }
                return;
            }
            //不在局内执行；这里不会播放表现，
            BattleStrategyEntity entity = battleCtrl.CreateStrategy<BattleStrategyEntity>(strategyBaseId, grid, null, null, group);
            // The entity's own group is set to enemy even though it is created and registered
            // under the grid owner's group index.
            entity.entityData.group = BattleDefine.EntityGroup.enemy;
            battleChessProxy.AppendBarrierStrategy(group, entity);

            //本来打算将boss实体的创建放到generate表来实现，但是发现需要创建strategy的地方很少；暂时放到代码实现
            if (entity.config.is_block_monster == 1)
            {
                // Monsters and hero_summon units of both groups are gathered into one list first;
                // buffs are then created in a separate loop, so that loop no longer walks the
                // entity maps.
                List<BattleBaseEntity> entityList = new List<BattleBaseEntity>();
                foreach (FifoMap<int, BattleBaseEntity>.Node node in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, battlePvpProxy.pkGroupIndex).Items())
                {
                    entityList.Add(node.Value);
                }
                foreach (FifoMap<int, BattleBaseEntity>.Node node in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, battlePvpProxy.groupIndex).Items())
                {
                    entityList.Add(node.Value);
                }
                foreach (FifoMap<int, BattleBaseEntity>.Node node in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero_summon, battlePvpProxy.pkGroupIndex).Items())
                {
                    entityList.Add(node.Value);
                }
                foreach (FifoMap<int, BattleBaseEntity>.Node node in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero_summon, battlePvpProxy.groupIndex).Items())
                {
                    entityList.Add(node.Value);
                }
                foreach (BattleBaseEntity entity2 in entityList)
                {
                    // Each unit on the target grid gets buff 210002 with its lastGrid passed as
                    // the targetGrid parameter.
                    if (entity2.curGrid == grid)
                    {
                        Dictionary<string, object> param = new Dictionary<string, object>();
                        param.Add("targetGrid", entity2.lastGrid);
                        BuffBase.Create(210002, entity2, param);
                    }
                }
            }
         
            // The placement is recorded as blocking with the same base id 70000, so grid queries
            // see the stone as a strategy placement owned by that group.
            GridCustomParam param_1 = new GridCustomParam();
            param_1.isBlock = true;
            param_1.baseId = strategyBaseId;
            battleLevelProxy.AddPlaceEntity(grid, entity.entityData.id, BattleDefine.GridAddType.strategy, param_1, group);

            // After the grid is updated, the strategy-placed event fires, the place effect plays,
            // and listeners of OnUnlockGridChange refresh.
            battleEventCtrl.OnPlaceStrategyUnit(strategyBaseId, grid);
            MapEffect.Instance.ShowPlacePropEffect(group, grid);
            NotifyEvent("OnUnlockGridChange");
        }

        /// <summary>
        /// Shows or hides the manual unit generation node by flipping its active state.
        /// </summary>
        public void OnManualGenUnit()
        {
            BattleDefine.isUseDebugAction = true;
            var node = Find("debug_node/manual_gen_unit_node");
            node.SetActive(!node.gameObject.activeSelf);
        }

        public void OnMonsterAttrClick()
        {
            BattleDefine.isUseDebugAction = true;
            NotifyEvent("ChangeBattleMonsterAttrViewActive");
        }

        public void OnHeroDetailsModeClick()
        {
            BattleDefine.isUseDebugAction = true;
            // Switches HeroDetailsMode between 1 and 2; any other value becomes 1.
            BattleDefine.HeroDetailsMode = BattleDefine.HeroDetailsMode == 1 ? 2 : 1;
        }

        /// <summary>
        /// Ends the battle as a win with both sides' life set to a fraction of the player's max
        /// life chosen by star. It is refused before round 1.
        /// </summary>
        public void OnKillRobotClick(int star)
        {
            BattleDefine.isUseDebugAction = true;
            if (battlePvpProxy.round < 1)
            {
                NoticeManager.Instance.FloatTipsByString("出怪后才能秒杀");
                return;
            }
            long maxSelfLife = battlePvpProxy.GetSelfMaxLife();
            long lifeVal = maxSelfLife;
            if (star == 1)
            {
                // Star 1 uses 40% and star 2 uses 51%, rounded up; with a max life of 1000 these
                // give 400 and 510. Any other star keeps the full 1000.
                lifeVal = Mathf.CeilToInt(maxSelfLife * 0.4f);
            }
            else if (star == 2)
            {
                lifeVal = Mathf.CeilToInt(maxSelfLife * 0.51f);
            }
            else
            {
                lifeVal = maxSelfLife;
            }
            // Self and enemy life are set to the same value before the result is set to win.
            battlePvpProxy.SetSelfLife(lifeVal);
            battlePvpProxy.SetEnemyLife(lifeVal);
            battlePvpProxy.SetBattleResult(BattleDefine.BattleResult.win);
        }

        public void OnSetHammerNumClick()
        {
            BattleDefine.isUseDebugAction = true;
            if (int.TryParse(setHammerNumInput.text, out int num) == false)
            {
                NoticeManager.Instance.FloatTipsByString("输入格式不规范");
                return;
            }
            // Overwrites how many grids the player can still open; the number is not
            // range-checked, so negative values are stored as given.
            battleLevelProxy.selfCanOpenGridNum = num;
            NotifyEvent("OnUnlockGridChange");
        }

        /// <summary>
        /// Accepts either a hero key followed by a step, where the key is a base id or name, or a
        /// bare step. A bare step applies the step to every hero in the player's group.
        /// </summary>
        public void OnSetHeroStep()
        {
            BattleDefine.isUseDebugAction = true;
            // Splitting on single spaces means the key is only the first token; unlike
            // OnPlaceHeroClick, names containing spaces are not joined here, and tokens after the
            // second are ignored.
            string[] inputNumList = setHeroStepInput.text.Split(' ');
            int? key = null;
            int step = 0;
            if (inputNumList.Length >= 2)
            {
                // 可以是英雄名字或基础ID
                key = GetHeroBaseIdByText(inputNumList[0]);
                if (int.TryParse(inputNumList[1], out step) == false)
                {
                    step = 0;
                }
            }
            else if (inputNumList.Length == 1)
            {
                // A key of 0 marks the bare-step case and makes the loop below skip the base id
                // and validity filters.
                key = 0;
                if (int.TryParse(inputNumList[0], out step) == false)
                {
                    step = 0;
                }
            }
            // The step must be 1 to 7; for example "101 3" passes, while "101 0" or "101 8" shows
            // the format tip.
            if (key.HasValue == false || step == 0 || step < 0 || step > 7)
            {
                NoticeManager.Instance.FloatTipsByString("输入格式不规范");
                return;
            }

            // The hero list is borrowed from FindHeroEntityPool and must be released after the
            // loop; returning early between Get and Release would leak it from the pool.
            List<BattleHeroEntity> heroList = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(battlePvpProxy.groupIndex, heroList);
            foreach (BattleHeroEntity entity in heroList)
            {
                if (key.Value != 0)
                {
                    if (battleChessProxy.IsVaildHero(entity.entityData.id) == false) continue;
                    if (entity.entityData.baseId != key.Value) continue;
                }
                // Changes are queued as frame actions for the player's group rather than applied
                // to the entities directly.
                battleFrameActionCtrl.AddAssignChangeHero(battlePvpProxy.groupIndex, entity.entityData.id, entity.entityData.baseId, step, 0, 0, 0, 0, false);
            }
            FindHeroEntityPool.Release(heroList);
        }

        /// <summary>
        /// Resolves text to a hero base id: a number that exists in DT.HeroData.data_get_base is
        /// returned at once; otherwise the first hero whose name equals the text wins. Text that is
        /// neither a number nor a matching name returns 0.
        /// </summary>
        public int GetHeroBaseIdByText(string inputText)
        {
            int baseId = 0;
            if (int.TryParse(inputText, out baseId))
            {
                if (DT.HeroData.data_get_base.TryGetValue(baseId, out HeroInfo heroInfo))
                {
                    return baseId;
                }
            }
           
            foreach (KeyValuePair<int, HeroInfo> heroInfo in DT.HeroData.data_get_base)
            {
                if (heroInfo.Value.name == inputText)
                {
                    baseId =heroInfo.Value.id;
                    break;
                }
            }
            return baseId;
        }

        /// <summary>
        /// Sets the player's sp to the parsed value; unlike OnSpClick it does not touch the AI run
        /// data.
        /// </summary>
        public void OnSetSp()
        {
            BattleDefine.isUseDebugAction = true;
            if (int.TryParse(setSpInput.text, out int sp) == false)
            {
                NoticeManager.Instance.FloatTipsByString("输入格式不规范");
                return;
            }
            battleProxy.SetExistSp(sp);
        }

        /// <summary>
        /// Kills every monster of both groups. They are copied to a list first, so Die runs after
        /// the entity maps have been walked.
        /// </summary>
        public void OnKillMonster()
        {
            BattleDefine.isUseDebugAction = true;
            List<BattleBaseEntity> entityList = new List<BattleBaseEntity>();
            foreach (FifoMap<int, BattleBaseEntity>.Node node in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, battlePvpProxy.pkGroupIndex).Items())
            {
                entityList.Add(node.Value);
            }
            foreach (FifoMap<int, BattleBaseEntity>.Node node in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, battlePvpProxy.groupIndex).Items())
            {
                entityList.Add(node.Value);
            }
            foreach (BattleBaseEntity entity in entityList)
            {
                entity.Die();
            }
        }

        /// <summary>
        /// Forces a loss, but only after at least 1000 of accumulated lock-step time. How the loss
        /// is made depends on the mode.
        /// </summary>
        public void OnKillSelf()
        {
            BattleDefine.isUseDebugAction = true;
            if (battleLockStepCtrl.GetAccumulatedTime() < 1000)
            {
                NoticeManager.Instance.FloatTipsByString("此时还不能一键失败");
                return;
            }
            // PVP sends message 16533 instead of changing life locally; single mode zeroes only
            // the player's life; cooperative mode zeroes both. Other modes change no life value
            // but still raise RefreshLife.
            if (battleProxy.IsPvp())
            {
                battlePvpProxy.SendMsg16533();
            }
            else if (battleProxy.IsSingleMode())
            {
                battlePvpProxy.SetSelfLife(0);
            }
            else if (battleProxy.IsCooperate())
            {
                battlePvpProxy.SetSelfLife(0);
                battlePvpProxy.SetEnemyLife(0);
            }
            NotifyEvent("RefreshLife");
        }

        public void OnHelpOpenGridClick()
        {
            BattleDefine.isUseDebugAction = true;
            NotifyEvent("ChangeHelpOpenGridActive");
        }

        public void OnShowBattleInfoClick()
        {
            BattleDefine.isUseDebugAction = true;
            NotifyEvent("ChangeDebugInfoViewActive");
        }

        /// <summary>
        /// Parses "name-or-id star", where every token except the last forms the hero key, then
        /// places that hero on a random empty grid of the player's group through a frame action.
        /// </summary>
        public void OnPlaceHeroClick()
        {
            BattleDefine.isUseDebugAction = true;
            string debugPlaceHeroInput = placeHeroInput.text;
            int heroId = 0;
            int star = 0;
            #region 
            string[] inputNumList = debugPlaceHeroInput.Split(' ');
            if (inputNumList != null)
            {
                if (inputNumList.Length >= 2)
                {
                    // 可以是英雄名字或基础ID
                    string tempStr = inputNumList[0];
                    // Tokens between the first and the last are joined back with spaces, so "Ice
                    // Archer 3" resolves the name "Ice Archer" with star 3.
                    if (inputNumList.Length > 2)
                    {
                        for (int i = 1; i < inputNumList.Length - 1; i++)
                        {
                            tempStr = tempStr + " " + inputNumList[i];
                        }
                    }
                    heroId = GetHeroBaseIdByText(tempStr);
                    if (int.TryParse(inputNumList[inputNumList.Length - 1], out star) == false)
                    {
                        star = 0;
                    }
                }
                else if (inputNumList.Length == 1)
                {
                    // A single token is taken as the hero key with star 1.
                    heroId = GetHeroBaseIdByText(inputNumList[0]);
                    star = 1;
                }
            }
            #endregion
            // The hero must resolve to a non-zero id and the star must be 1 to 7; otherwise
            // nothing is placed.
            if (heroId == 0 || star == 0 || star < 0 || star > 7)
            {
                NoticeManager.Instance.FloatTipsByString("输入格式不规范");
                return;
            }

            int grid = 0;
            // A random index over the available grids is used; an empty list leaves grid at 0,
            // which stops the placement with a tip.
            List<int> noGenList = battleLevelProxy.GetAvailablePlaceGrid(battlePvpProxy.groupIndex);//空格子
            if (noGenList.Count > 0)
            {
                grid = noGenList[UnityEngine.Random.Range(0, noGenList.Count)];
            }
            if (grid == 0)
            {
                NoticeManager.Instance.FloatTipsByString("暂无格子可上阵英雄");
                return;
            }
            battleFrameActionCtrl.AddPlaceRoleAction(grid, heroId,battlePvpProxy.groupIndex, true, BattleDefine.HeroSource.Change, star);
            // The raw input is saved only after a successful queue, so OnShow later refills the
            // last text that placed a hero.
            WxGameHelper.SetPrefsString("debugPlaceHeroInput", debugPlaceHeroInput);
        }

        /// <summary>
        /// Raises both groups' openable grid count by 100 locally, then sends the open-grid debug
        /// op for the player's own group only.
        /// </summary>
        public void OnUnlockAllGridClick()
        {
            BattleDefine.isUseDebugAction = true;
            battleLevelProxy.ChangeCanOpenGridNum(battlePvpProxy.groupIndex, 100);
            battleLevelProxy.ChangeCanOpenGridNum(battlePvpProxy.pkGroupIndex, 100);
            MultiPlayerOp.Instance.DebugOpenGrid(battlePvpProxy.groupIndex); //服务器广播
            NoticeManager.Instance.FloatTipsByString("扩建一个城墙");
        }

        /// <summary>
        /// Queues one rogue selection for the player's group, unless the rogue select node is
        /// already showing.
        /// </summary>
        public void OnSingleRogueClick()
        {
            BattleDefine.isUseDebugAction = true;
            if (BattleDefine.mainPanel.battleRogueSelectView.selectNode.gameObject.activeSelf) return;
            battleFrameActionCtrl.AddSingleRogue(battlePvpProxy.groupIndex,0, 0, 0,false);
        }

        public void OnBruteForceTestClick()
        {
        }

        /// <summary>
        /// Matches the input text exactly against two command names and turns on the matching
        /// BattleHitResultCtrl debug switch. Any other text does nothing, yet the success tip still
        /// shows.
        /// </summary>
        public void OnExecuteLuaClick()
        {
            BattleDefine.isUseDebugAction = true;
            string luaSettingText = luaCodeInput.text;
            switch (luaSettingText)
            {
                case "SetDmgDebug":
                    Facade.GetCtrl<BattleHitResultCtrl>().SetDmgDebug(true);
                    break;
                case "SetUseNewDmgReduce":
                    Facade.GetCtrl<BattleHitResultCtrl>().SetUseNewDmgReduce(true);
                    break;
                default:
                    break;
            }
            NoticeManager.Instance.FloatTipsByString("执行成功");
        }

        /// <summary>
        /// Flips the lock-step speed between 1 and 4; any rate other than 1 becomes 1. The label is
        /// set to the previous rate, which is the one a next click returns to.
        /// </summary>
        public void OnSpeedUpClicked()
        {
            BattleDefine.isUseDebugAction = true;
            float speedRate = battleLockStepCtrl.speedUpRate;
            float newSpeedUpRate = speedRate == 1f ? 4f : 1f;
            battleLockStepCtrl.SetSpeedUpRate(newSpeedUpRate);
            lblSpeedUp.text = speedRate.ToString() + "倍速";
            NoticeManager.Instance.FloatTipsByString("已进入：" + newSpeedUpRate.ToString() + "倍速");
        }

        public void OnRogueDebugClicked()
        {
            BattleDefine.isUseDebugAction = true;
            NotifyEvent("ShowRogueDebugView");
        }

        /// <summary>
        /// Flips the pause flag for unit generation. Resuming also resets currentAdditionTime and
        /// nextFrameTime on the lock-step controller to 0.
        /// </summary>
        public void OnPauseGenUnitClicked()
        {
            BattleDefine.isUseDebugAction = true;
            BattleDefine.isPauseGenUnit = !BattleDefine.isPauseGenUnit;
            if (BattleDefine.isPauseGenUnit)
            {
                NoticeManager.Instance.FloatTipsByString("暂停发怪");
            }
            else
            {
                NoticeManager.Instance.FloatTipsByString("开始发怪");
                battleLockStepCtrl.currentAdditionTime = 0;
                battleLockStepCtrl.nextFrameTime = 0;
            }
        }

        /// <summary>
        /// Adds the entered seconds to the lock-step addition time in milliseconds; for example 30
        /// adds 30000.
        /// </summary>
        public void OnFastForwardClicked()
        {
            BattleDefine.isUseDebugAction = true;
            string fastForwardText = fastForwardInput.text;          
            if (int.TryParse(fastForwardText, out int newValue))
            {
                int newValueSeconds = newValue * 1000;
                battleLockStepCtrl.currentAdditionTime += newValueSeconds;
                NoticeManager.Instance.FloatTipsByString("已快进" + fastForwardText + "秒");
            }
            // The pref is written even when parsing fails, in which case TryParse leaves newValue
            // at 0, and OnShow then leaves the input empty.
            WxGameHelper.SetPrefsInt("debugFastForwardInput", newValue);
        }

        /// <summary>
        /// Closes this panel, resumes the battle, closes the rogue select view and turns on
        /// unlimited rogue refreshes, in that order.
        /// </summary>
        public void OnAddRougeRefreshCountClicked()
        {
            BattleDefine.isUseDebugAction = true;
            OnCloseClick();
            battlePvpCtrl.PauseBattle(false);
            NotifyEvent("CloseRogueSelectView");
            battleRogueCtrl.OpenDebugInfiniteRefersh();
            NoticeManager.Instance.FloatTipsByString("可无限刷新肉鸽");
        }

        /// <summary>
        /// Closes this panel by raising the event that toggles its own visibility.
        /// </summary>
        public void OnCloseClick()
        {
            NotifyEvent("ChangeBattleDebugViewActive");
        }

        /// <summary>
        /// Hides the main view, the debug button, the debug node and the fps node, then closes this
        /// panel; unlike most handlers it does not set isUseDebugAction.
        /// </summary>
        public void OnHideGmClicked()
        {
            Facade.GetCtrl<MainUICtrl>().HideMainView();
            BattleDefine.mainPanel.btnDebug.SetSmartActive(false);
            BattleDefine.mainPanel.debugNode.SetSmartActive(false);
            BattleDefine.mainPanel.battleCommonView.fpsNode.SetSmartActive(false);
            OnCloseClick();
        }

        public void OnStopMonsterMoveClicked()
        {
            BattleDefine.isUseDebugAction = true;
            List<BattleBaseEntity> entityList = new List<BattleBaseEntity>();
            foreach (FifoMap<int, BattleBaseEntity>.Node node in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, battlePvpProxy.pkGroupIndex).Items())
            {
                entityList.Add(node.Value);
            }
            foreach (FifoMap<int, BattleBaseEntity>.Node node in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, battlePvpProxy.groupIndex).Items())
            {
                entityList.Add(node.Value);
            }
            foreach (BattleBaseEntity entity in entityList)
            {
                entity.isMovable=false;
            }
        }

        public void OnPointKillMonsterClicked()
        {
            BattleDefine.isUseDebugAction = true;
            BattleDefine.isPointKillMonster = !BattleDefine.isPointKillMonster;
            if (BattleDefine.isPointKillMonster)
            {
                NoticeManager.Instance.FloatTipsByString("开启点杀怪物");
            }
            else
            {
                NoticeManager.Instance.FloatTipsByString("关闭点杀怪物");
            }
        }

        public void OnDisableRoleSkillClicked()
        {
            BattleDefine.isUseDebugAction = true;
            BattleDefine.isDisableRoleSkill = !BattleDefine.isDisableRoleSkill;
            if (BattleDefine.isDisableRoleSkill)
            {
                NoticeManager.Instance.FloatTipsByString("禁用国王技能");
            }
            else
            {
                NoticeManager.Instance.FloatTipsByString("开启国王技能");
            }
        }

        /// <summary>
        /// Toggles the AI model between None and TargetOldSelfNew, sets the self new-model type to
        /// Online and the URL type to 1, then resets the AI request data.
        /// </summary>
        public void OnOpenArenaAiClicked()
        {
            if (battleAiCtrl.curAIModel != BattleAiDefine.AIModel.None)
            {
                battleAiCtrl.curAIModel = BattleAiDefine.AIModel.None;
            }
            else
            {
                battleAiCtrl.curAIModel = BattleAiDefine.AIModel.TargetOldSelfNew;
            }
            battleAiCtrl.curSelfNewModelType = BattleAiDefine.AINewModelType.Online;//新模式默认使用线上

            battleAiCtrl.aiUrlType = 1;
            battleAiCtrl.ReSetInitReAiquestData();
            // The tip text is chosen from BattleDefine.isGmOpenSelfAI, which this handler reads
            // but does not change.
            if (BattleDefine.isGmOpenSelfAI)
            {
                NoticeManager.Instance.FloatTipsByString("禁用自己竞技场AI");
            }
            else
            {
                NoticeManager.Instance.FloatTipsByString("开启自己竞技场AI");
            }
        }

        /// <summary>
        /// Flips the controller's target-AI flag and sets aiType from the input, defaulting to 1
        /// when the input is empty, then initialises the AI request data.
        /// </summary>
        public void OnOpenTargetArenaAiClicked()
        {
            battleAiCtrl.isGmOpenTargetAI = !battleAiCtrl.isGmOpenTargetAI;
            // Convert.ToInt32 throws on text that is not a whole number, so only digits should be
            // entered.
            int inputUrlType = Convert.ToInt32(aiModelTypeInput.text!=""? aiModelTypeInput.text : "1");
            battleAiCtrl.aiType = inputUrlType;
            battleAiCtrl.InitAiRequestData();
            // The tip reads BattleDefine.isGmOpenTargetAI, not the battleAiCtrl.isGmOpenTargetAI
            // flag flipped above.
            if (BattleDefine.isGmOpenTargetAI)
            {
                NoticeManager.Instance.FloatTipsByString("禁用敌方竞技场AI");
            }
            else
            {
                NoticeManager.Instance.FloatTipsByString("开启敌方竞技场AI");
            }
        }

        /// <summary>
        /// Toggles the AI model between None and TargetNewSelfNone, sets the URL type from the
        /// input, defaulting to 1 when empty, and sets the target new-model type to Online before
        /// resetting the request data.
        /// </summary>
        public void OnOpenOldArenaAiClicked()
        {
            if (battleAiCtrl.curAIModel != BattleAiDefine.AIModel.None)
            {
                battleAiCtrl.curAIModel = BattleAiDefine.AIModel.None;
            }
            else
            {
                battleAiCtrl.curAIModel = BattleAiDefine.AIModel.TargetNewSelfNone;
            }
            // int.Parse throws on text that is not a whole number.
            int modelType = !string.IsNullOrEmpty(aiModelTypeInput.text) ? int.Parse(aiModelTypeInput.text) : 1;
            battleAiCtrl.aiUrlType = modelType;
            battleAiCtrl.curTargetNewModelType = BattleAiDefine.AINewModelType.Online;
            battleAiCtrl.ReSetInitReAiquestData();
            if (BattleDefine.isGmOpenTargetAI)
            {
                NoticeManager.Instance.FloatTipsByString("禁用竞技场旧AI");
            }
            else
            {
                NoticeManager.Instance.FloatTipsByString("开启竞技场旧AI");
            }
        }

        /// <summary>
        /// Toggles the AI model between None and TargetNewSelfNone, switches the target new-model
        /// type to Offline, resets the request data, flips the target-AI flag, fixes aiType at 3
        /// and then initialises the request data again.
        /// </summary>
        public void OnOpenOutlineArenaAiClicked()
        {
            if (battleAiCtrl.curAIModel != BattleAiDefine.AIModel.None)
            {
                battleAiCtrl.curAIModel = BattleAiDefine.AIModel.None;
            }
            else
            {
                battleAiCtrl.curAIModel = BattleAiDefine.AIModel.TargetNewSelfNone;
            }
            battleAiCtrl.curTargetNewModelType = BattleAiDefine.AINewModelType.Offline;
            battleAiCtrl.ReSetInitReAiquestData();
            battleAiCtrl.isGmOpenTargetAI = !battleAiCtrl.isGmOpenTargetAI;
            battleAiCtrl.aiType = 3;
            battleAiCtrl.InitAiRequestData();
        }

        /// <summary>
        /// Toggles the PVP rogue view through its visibility event.
        /// </summary>
        public void OnPvpRogueClicked()
        {
            BattleDefine.isUseDebugAction = true;
            NotifyEvent("ChangeBattlePvpRogueShowViewActive");
        }
    }
}
