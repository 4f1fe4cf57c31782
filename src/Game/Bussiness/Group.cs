/*
 * Four buffs act on units inside an area around the bound entity. Three of them hand configured
 * child buffs to those units, and the desperate buff strikes them instead. The two range add-buff
 * variants and the grid variant share one pattern. Each registers enter and exit listeners on
 * battleEventCtrl and keeps a PrimitiveFifoMap of the unit ids that currently hold children. On
 * entry it creates each BUFFID child through BuffBase.Create. On exit, or when this buff is
 * destroyed, it looks the children up by id on the unit and marks them with SetRemove(true). The
 * listeners have to be removed again in OnDestroy.
 */
using System.Collections.Generic;
using System.Linq;
using static Game.BussinessData.DT;
using Game.Logic;


namespace Game.Bussiness
{
    // --------------------------------------------------------------------------------
    // 动态范围增加其他buff
    public class InDynamicRangeAddBuffBuff : BuffBase
    {
        /// <summary>
        /// Range center and facing. OnUpdate rewrites this object every frame from the bound
        /// entity, so the area moves with it. The same object is passed to each child buff as
        /// centerTransInfo.
        /// </summary>
        private SkillRelTransInfo rangeTransInfo = new SkillRelTransInfo();
        /// <summary>
        /// Units that currently hold the child buffs, keyed by unit id. Only the keys are read.
        /// </summary>
        private PrimitiveFifoMap<int, bool> inRangeEntitys = new PrimitiveFifoMap<int, bool>();
        /// <summary>
        /// Id taken from the creation params. It is passed to the validity checks and to the
        /// children as entityId, and the unit with this id gets no target effect.
        /// </summary>
        private int entityId;
        private BattleDefine.EntityGroup group;
        private bool isCooperate;
        BattleEventParam enterEventParam;
        BattleEventParam exitEventParam;
        bool isDouble;  //是否对位

        public override void OnAwake()
        {
            // groupIndex and group are captured once here, and every entering unit is compared
            // against them.
            groupIndex = bindEntity.entityData.groupIndex;
            group = bindEntity.entityData.group;
            entityId = ConfigUtils.GetParamInt(param, "entityId", 0);
            // In cooperate battles, entering units of any groupIndex are accepted.
            isCooperate = battleProxy.battleType == BattleDefine.BattleType.cooperate;
            //--------------------------监听单位进入指定动态范围事件---------------------
            
            enterEventParam = new BattleEventParam();
            enterEventParam.groupIndex = groupIndex;
            enterEventParam.callParam = OnUnitEnterRange;
            battleEventCtrl.AddListener(BattleDefine.Event.unit_enter_range, enterEventParam);
            //--------------------------监听单位离开指定动态范围内事件---------------------
            exitEventParam = new BattleEventParam();
            exitEventParam.groupIndex = groupIndex;
            exitEventParam.callParam = OnUnitExitRange;
            battleEventCtrl.AddListener(BattleDefine.Event.unit_exit_range, exitEventParam);
        }

        protected override void OnUpdate(int delta)
        {
            // Until the first update, the center is the default-constructed value, so enter events
            // that arrive earlier are tested against it.
            var pos = bindEntity.GetPos();
            var dir = bindEntity.GetForward();

            rangeTransInfo.posX = pos.x;
            rangeTransInfo.posY = pos.y;
            rangeTransInfo.posZ = pos.z;
            rangeTransInfo.dirX = dir.x;
            rangeTransInfo.dirZ = dir.z;

            // When the validity condition fails, every tracked unit loses its children and
            // tracking is reset. A unit gets children again only through a later enter event, not
            // through this loop.
            if (!BuffValid.Instance.IsValid(this, config.valid_cond, new BuffValidParam() { entityId = entityId }))
            {
                foreach (var node in inRangeEntitys.Items())
                {
                    var id = node.Key;
                    // ReduceAddBuff returns early on a null entity, so a missing unit is simply
                    // skipped.
                    var entity = battleEntityProxy.GetEntity(id);
                    ReduceAddBuff(entity);
                }

                inRangeEntitys.Clear();
            }
        }

        /// <summary>
        /// A unit gets children only if all of these hold: it is in the bound entity's group, it
        /// shares the bound entity's groupIndex outside cooperate battles, the validity check
        /// passes, it matches the optional 怪物类型 and 单位类型 filters, and it lies inside geometry_range
        /// around the current center. Returns 0 when any filter rejects the unit or it is already
        /// tracked. Returns 1 when the filters pass, whether or not the position check succeeds.
        /// </summary>
        protected long OnUnitEnterRange(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventUnitEnterRangeCallParam)_param;
            var enterEntity = battleEntityProxy.GetEntity(param.id);
            if (enterEntity.entityData.group != group)
                return 0;
            if (!isCooperate && !isDouble && enterEntity.entityData.groupIndex != groupIndex)
                return 0;

            if (!BuffValid.Instance.IsValid(this, config.valid_cond, new BuffValidParam() { entityId = entityId }))
                return 0;

            var monsterType = GetString("怪物类型");
            // "BOSS" restricts the buff to unit_category_type 4; an entering unit that isn't a
            // BattleNpcEntity, such as a hero, is no boss.
            if (!string.IsNullOrEmpty(monsterType) && monsterType == "BOSS" && (!(enterEntity is BattleNpcEntity npc) || npc.GetEntityData().config.unit_category_type != 4))
                return 0;

            var unitType = GetString("单位类型");
            // An empty 单位类型 skips this filter. Only the value 英雄 restricts entry to heroes; any
            // other value accepts every type.
            if (!string.IsNullOrEmpty(unitType) && unitType == "英雄" && enterEntity.entityData.entityType != BattleDefine.EntityType.hero)
                return 0;

            if (GeometryFindEntity.IsInRange(enterEntity.GetPos(), config.geometry_range, rangeTransInfo))
            {
                // A repeated enter event for a tracked unit does nothing, so children are created
                // once per stay.
                if (inRangeEntitys.Contains(param.id))
                    return 0;
                inRangeEntitys.PushBack(param.id, true);

                var targetEffectId = 0;
                // The 目标特效 effect id is sent only when the target is not the unit named by
                // entityId; otherwise 0 is passed.
                if (entityId != param.id)
                {
                    targetEffectId = ConfigUtils.GetParamInt(configParam, "目标特效", 0);
                }

                // Creation params handed to every child buff. All children created for one unit
                // share this one dictionary.
                var dict = new System.Collections.Generic.Dictionary<string, object>();
                dict.Add("entityId", entityId);
                dict.Add("targetId", param.id);
                dict.Add("targetEffectId", targetEffectId);
                dict.Add("centerTransInfo", rangeTransInfo);

                InAddBuff(enterEntity, dict);
            }

            return 1;
        }

        /// <summary>
        /// An exit event is acted on only after the position is re-tested, so a tracked unit still
        /// inside the area keeps its children. Returns 0 for an untracked unit and 1 otherwise.
        /// </summary>
        protected long OnUnitExitRange(BattleEventCallParam _param, int eventType)
        {
            var id = ((BattleEventUnitExitRangeCallParam)_param).id;
            if (!inRangeEntitys.Contains(id))
                return 0;
            var entity = battleEntityProxy.GetEntity(id);
            if (!GeometryFindEntity.IsInRange(entity.GetPos(), GetGeometryRange(), rangeTransInfo))
            {
                // The id is dropped from tracking before the children are marked for removal.
                inRangeEntitys.Remove(id);

                ReduceAddBuff(entity);
            }

            return 1;
        }

        protected void InAddBuff(BattleBaseEntity entity,System.Collections.Generic.Dictionary<string, object> param)
        {
            // The BUFFID array is read again on every call, so each listed id gets its own child
            // on the unit.
            var buffIds = ConfigUtils.GetParamIntArray(configParam, "BUFFID");
            foreach (var buffId in buffIds)
            {
                BuffBase.Create(buffId, entity, param);
            }
        }

        //动态范围结束也会检测目标单位移除添加的buff
        protected void ReduceAddBuff(BattleBaseEntity entity)
        {
            if (entity == null)
            {
                return;
            }

            var buffIds = ConfigUtils.GetParamIntArray(configParam, "BUFFID");
            foreach (var buffId in buffIds)
            {
                // Children are found by config id on the unit. Ids with no buff on that unit are
                // skipped.
                var childBuff = entity.GetBuffById(buffId);
                if (childBuff != null)
                {
                    childBuff.SetRemove(true);
                }
            }
        }

        /// <summary>
        /// Unregisters both listeners, then strips the children from every unit still tracked. The
        /// tracked map itself is not cleared here.
        /// </summary>
        protected override void OnDestroy()
        {
            if (enterEventParam != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.unit_enter_range, enterEventParam);
                enterEventParam = null;
            }
            if (exitEventParam != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.unit_exit_range, exitEventParam);
                exitEventParam = null;
            }

            foreach (var node in inRangeEntitys.Items())
            {
                var id = node.Key;
                var entity = Facade.GetProxy<BattleEntityProxy>().GetEntity(id);
                ReduceAddBuff(entity);
            }
        }
    }

    // 范围内拉死对位
    public class InDynamicRangeDesperateBuff : BuffBase
    {
        /// <summary>
        /// Center and facing, refreshed every frame in OnUpdate from the bound entity.
        /// </summary>
        private SkillRelTransInfo rangeTransInfo = new SkillRelTransInfo();
        private BattleEventParam eventParam;

        public override void OnAwake()
        {
            // Keeps a second listener from being registered if OnAwake runs again.
            if (eventParam != null)
            {
                return;
            }

            //--------------------------监听单位进入指定动态范围事件---------------------
            eventParam = new BattleEventParam();
            eventParam.groupIndex = bindEntity.entityData.groupIndex;
            eventParam.callParam = OnUnitEnterRange;
            battleEventCtrl.AddListener(BattleDefine.Event.unit_enter_range, eventParam);
        }
        protected override void OnUpdate(int delta)
        {
            var pos = bindEntity.GetPos();
            var dir = bindEntity.GetForward();

            rangeTransInfo.posX = pos.x;
            rangeTransInfo.posY = pos.y;
            rangeTransInfo.posZ = pos.z;
            rangeTransInfo.dirX = dir.x;
            rangeTransInfo.dirZ = dir.z;
        }

        /// <summary>
        /// When an enemy-group unit other than the bound entity enters the area, the bound entity
        /// and that unit each take physical buff damage equal to the smaller of their two hp
        /// values. Every path returns 0.
        /// </summary>
        protected long OnUnitEnterRange(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventUnitEnterRangeCallParam)_param;
            var entity = battleEntityProxy.GetEntity(param.id);
            if (entity.entityData.group != BattleDefine.EntityGroup.enemy)
                return 0;

            if(bindEntity.entityData.id == entity.entityData.id)
                return 0;
            
            // Both entities are read as BattleNpcEntity. Units that share a nonzero heroGroupIndex
            // are skipped, and a 0 on either side turns this exclusion off.
            int localHero = (bindEntity as BattleNpcEntity).GetEntityData().heroGroupIndex;
            int targetHero = (entity as BattleNpcEntity).GetEntityData().heroGroupIndex;
            if (localHero != 0 && targetHero != 0 && targetHero == localHero)
                return 0;

            if (GeometryFindEntity.IsInRange(entity.GetPos(), this.GetGeometryRange(), rangeTransInfo))
            {
                var localHp = bindEntity.GetAttr(BattleDefine.Attr.hp);
                var targetHp = entity.GetAttr(BattleDefine.Attr.hp);
                // Example: bound hp 500 and target hp 300 give a min of 300, so each of the two
                // hits carries a resultValue of -300.
                var min = (long)UnityEngine.Mathf.Min(localHp, targetHp);
                var localId = bindEntity.entityData.id;
                var targetId = entity.entityData.id;

                var hitParam = new BattleHitParam() { buffId = buffId, dmgType = BattleDefine.DmgType.phy, resultValue = -min,  groupIndex = bindEntity.entityData.groupIndex};
                var localHitParam = hitParam;
                var targetHitParam = hitParam;
                // targetHitParam carries the bound entity's heroBaseId and heroGroupIndex as
                // relBaseId and relGroupIndex.
                targetHitParam.relBaseId = bindEntity.entityData.heroBaseId;
                targetHitParam.relGroupIndex = localHero;

                // The bound entity's own hit uses source id 0, and the target's hit uses the bound
                // entity as source. A common hit effect plays on each of them.
                battleHitResultCtrl.HitResult(0, localId, BattleDefine.HitType.buff, localHitParam);
                battleHitResultCtrl.HitResult(localId, targetId, BattleDefine.HitType.buff, targetHitParam);
                battleEffectCtrl.PlayHitEffect(0, localId, BattleDefine.commonHitEffectId);
                battleEffectCtrl.PlayHitEffect(localId, targetId, BattleDefine.commonHitEffectId);
                return 0;
            }

            return 0;
        }

        protected override void OnDestroy()
        {
            if (eventParam != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.unit_enter_range, eventParam);
                eventParam = null;
            }
        }
    }

    // --------------------------------------------------------------------------------
    // 范围内增加其他buff
    public class InRangeAddBuffBuff : BuffBase
    {
        /// <summary>
        /// Center of the area. It is set once in OnAwake, from the transInfo param or from the
        /// bound entity's pose, and OnUpdate does not move it.
        /// </summary>
        private SkillRelTransInfo rangeTransInfo = new SkillRelTransInfo();
        private bool isBegin;
        private int entityId;
        /// <summary>
        /// Tracked unit ids, each mapped to the entityId param that was passed to its children.
        /// </summary>
        private PrimitiveFifoMap<int, int> inRangeEntityList = new PrimitiveFifoMap<int, int>();
        /// <summary>
        /// Stays at the enum default unless 分组 is 敌方 or 友方. Only EntityGroup.ignore turns the group
        /// filter off.
        /// </summary>
        private BattleDefine.EntityGroup targetEntityGroup;
        BattleEventParam enterEventParam;
        BattleEventParam exitEventParam;
        private bool isCooperate;
        private string unitType;
        private bool isNotRemove;//移除时不删buff，由其他buff保证移除

        public override void OnAwake()
        {
            // This is read before the re-entry guard, so it is refreshed even when the listeners
            // already exist.
            isNotRemove = GetString("移除不删除") == "是";
            // If OnAwake runs again with both listeners present, the setup and the initial scan
            // are skipped.
            if (enterEventParam != null && exitEventParam != null)
            {
                return;
            }

            // When a transInfo param is given, the buff keeps that SkillRelTransInfo instance
            // itself rather than filling its own.
            var _rangeTransInfo = (SkillRelTransInfo)ConfigUtils.GetParamObject(param, "transInfo");
            if (_rangeTransInfo != null)
            {
                rangeTransInfo = _rangeTransInfo;
            }
            else
            {
                var pos = bindEntity.GetPos();
                var dir = bindEntity.GetForward();

                rangeTransInfo.posX = pos.x;
                rangeTransInfo.posY = pos.y;
                rangeTransInfo.posZ = pos.z;
                rangeTransInfo.dirX = dir.x;
                rangeTransInfo.dirZ = dir.z;
            }

            groupIndex = bindEntity.entityData.groupIndex;
            entityId = ConfigUtils.GetParamInt(param, "entityId", 0);

            if (GetString("分组") == "敌方")
            {
                targetEntityGroup = BattleDefine.EntityGroup.enemy;
            }
            else if (GetString("分组") == "友方")
            {
                targetEntityGroup = BattleDefine.EntityGroup.friend;
            }
            unitType = GetString("单位类型");
            // Outside cooperate battles, only units with the bound entity's groupIndex qualify.
            isCooperate = battleProxy.battleType == BattleDefine.BattleType.cooperate;

            //--------------------------监听单位进入指定的格子事件---------------------
            enterEventParam = new BattleEventParam();
            enterEventParam.groupIndex = groupIndex;
            enterEventParam.callParam = OnUnitEnterRange;
            battleEventCtrl.AddListener(BattleDefine.Event.unit_enter_range, enterEventParam);

            //--------------------------监听单位离开指定的格子事件---------------------
            exitEventParam = new BattleEventParam();
            exitEventParam.groupIndex = groupIndex;
            exitEventParam.callParam = OnUnitExitRange;
            battleEventCtrl.AddListener(BattleDefine.Event.unit_exit_range, exitEventParam);

            //-----------------------初始化目标-----------------------------
            var list = new List<BattleBaseEntity>();
            if (unitType == "英雄")
            {
                foreach(var node in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero, 1).Items())
                {
                    list.Add(node.Value);
                }
                foreach(var node in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero, 2).Items())
                {
                    list.Add(node.Value);
                }
            }
            else if (unitType == "怪物")
            {
                foreach(var node in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, 1).Items())
                {
                    list.Add(node.Value);
                }
                foreach(var node in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, 2).Items())
                {
                    list.Add(node.Value);
                }
                foreach(var node in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero_summon, 1).Items())
                {
                    list.Add(node.Value);
                }
                foreach(var node in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero_summon, 2).Items())
                {
                    list.Add(node.Value);
                }
            }
            // Each candidate gets a fresh call param that carries only its id.
            foreach (var entity in list)
            {
                var param = new BattleEventUnitEnterRangeCallParam();
                param.id = entity.entityData.id;
                OnUnitEnterRange(param, BattleDefine.Event.unit_enter_range);
            }
        }


        protected override bool OnExecute()
        {
            isBegin = true;
            return true;
        }


        /// <summary>
        /// Shared by real enter events and the OnAwake seeding. A unit qualifies if it exists,
        /// matches targetEntityGroup unless that is ignore, shares groupIndex outside cooperate
        /// battles, is a hero for 英雄 or a monster for 怪物, is not yet tracked, and lies in the
        /// range. Any other 单位类型 value admits nobody. Returns 1 once the filters pass, even when
        /// the unit is out of range.
        /// </summary>
        protected long OnUnitEnterRange(BattleEventCallParam _param, int eventType)
        {
            var id = ((BattleEventUnitEnterRangeCallParam)_param).id;
            var entity = battleEntityProxy.GetEntity(id);
            if (entity == null)
                return 0;
            if (targetEntityGroup != BattleDefine.EntityGroup.ignore && entity.entityData.group != targetEntityGroup)
                return 0;

            if (!isCooperate && entity.entityData.groupIndex != groupIndex)
                return 0;

            var entityType = entity.entityData.entityType;
            if (!((unitType == "英雄" && entityType == BattleDefine.EntityType.hero) || (unitType == "怪物" && entityType == BattleDefine.EntityType.monster)))
                return 0;

            if (inRangeEntityList.Contains(id))
                return 0;

            if (GeometryFindEntity.IsInRange(entity.GetPos(), GetGeometryRange(), rangeTransInfo))
            {
                // The unit is tracked before its children are created, and the map value records
                // entityId.
                inRangeEntityList.PushBack(id, entityId);

                // Unlike the dynamic variant, no targetEffectId is passed to these children.
                var param = new Dictionary<string, object>();
                param.Add("entityId", entityId);
                param.Add("targetId", id);
                param.Add("centerTransInfo", rangeTransInfo);
                InAddBuff(entity, param);
            }

            return 1;
        }

        /// <summary>
        /// A tracked unit is dropped and stripped only when its position is outside the range. If
        /// its entity can no longer be found, it stays tracked.
        /// </summary>
        protected long OnUnitExitRange(BattleEventCallParam _param, int eventType)
        {
            var id = ((BattleEventUnitExitRangeCallParam)_param).id;
            if (!inRangeEntityList.Contains(id))
            {
                return 0;
            }
            var entity = battleEntityProxy.GetEntity(id);
            if (entity == null)
            {
                return 0;
            }
            if (!GeometryFindEntity.IsInRange(entity.GetPos(), GetGeometryRange(), rangeTransInfo))
            {
                inRangeEntityList.Remove(id);
                RemoveAddBuff(entity);
            }

            return 1;
        }

        protected void InAddBuff(BattleBaseEntity entity,Dictionary<string, object> param)
        {
            var buffIds = ConfigUtils.GetParamIntArray(configParam, "BUFFID");
            foreach (var buffId in buffIds)
            {
                BuffBase.Create(buffId, entity, param);
            }
        }

        //范围结束也会检测目标单位上之前添加的buff并移除
        protected void RemoveAddBuff(BattleBaseEntity entity)
        {
            if (entity == null)
                return;
            var buffIds = ConfigUtils.GetParamIntArray(configParam, "BUFFID");
            foreach (var buffId in buffIds)
            {
                var childBuff = entity.GetBuffById(buffId);
                if (childBuff != null)
                {
                    childBuff.SetRemove(true);
                }
            }
        }

        /// <summary>
        /// The listeners are always removed. Children are stripped from tracked units only when
        /// 移除不删除 is not 是.
        /// </summary>
        protected override void OnDestroy()
        {
            if (enterEventParam != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.unit_enter_range, enterEventParam);
                enterEventParam = null;
            }
            if (exitEventParam != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.unit_exit_range, exitEventParam);
                exitEventParam = null;
            }

            if (!isNotRemove)
            {
                foreach (var node in inRangeEntityList.Items())
                {
                    var id = node.Key;
                    var entity = battleEntityProxy.GetEntity(id);
                    RemoveAddBuff(entity);
                }
            }
        }
    }

    // --------------------------------------------------------------------------------
    // 格子内增加其他buff
    public class InGridAddBuffBuff : BuffBase
    {
        /// <summary>
        /// Tracked unit ids. Key and value are both the unit id, and OnUpdate and OnDestroy read
        /// the value.
        /// </summary>
        private PrimitiveFifoMap<int, int> inRangeEntityList = new PrimitiveFifoMap<int, int>();
        /// <summary>
        /// Grid set handed to both listeners. OnUpdate replaces it with a new set and reassigns it
        /// to both params, so the empty set from OnAwake stays until the first rebuild.
        /// </summary>
        private System.Collections.Generic.HashSet<int> listenGrids;
        /// <summary>
        /// Grid the area was last built around; 0 until the first rebuild.
        /// </summary>
        private int curGrid;
        BattleEventParam enterEventParam;
        BattleEventParam exitEventParam;
        /// <summary>
        /// Fixed center grid from the params. A value of 0 means the area follows the bound
        /// entity's grid.
        /// </summary>
        private int centerGrid;
        /// <summary>
        /// Set in OnExecute. OnUpdate does nothing before that.
        /// </summary>
        private bool isBegin;

        public override void OnAwake()
        {
            centerGrid = ConfigUtils.GetParamInt(param, "centerGrid", 0);

            listenGrids = new System.Collections.Generic.HashSet<int>();

            //--------------------------监听单位进入指定的格子事件---------------------
            enterEventParam = new BattleEventParam();
            enterEventParam.listenGrids = listenGrids;
            enterEventParam.callParam = OnUnitEnterGrid;
            battleEventCtrl.AddListener(BattleDefine.Event.unit_enter_grid, enterEventParam);

            //--------------------------监听单位离开指定的格子事件---------------------
            exitEventParam = new BattleEventParam();
            exitEventParam.listenGrids = listenGrids;
            exitEventParam.callParam = OnUnitExitGird;
            battleEventCtrl.AddListener(BattleDefine.Event.unit_exit_grid, exitEventParam);
        }

        protected override bool OnExecute()
        {
            isBegin = true;
            return true;
        }

        /// <summary>
        /// Rebuilds the area when needed: only once when centerGrid is fixed, otherwise whenever
        /// the bound entity's nonzero grid differs from curGrid. Example: with centerGrid 0, an
        /// entity stepping from grid 12 to 13 triggers a rebuild around 13. With centerGrid 5, the
        /// first update with a nonzero entity grid builds around 5 and sets curGrid to 5, and every
        /// later update returns at the first check.
        /// </summary>
        protected override void OnUpdate(int delta)
        {
            if (isBegin == false)
                return;

            if (centerGrid > 0 && curGrid > 0)
                return;

            if (curGrid == bindEntity.curGrid || bindEntity.curGrid == 0)
                return;

            var grid = centerGrid == 0 ? bindEntity.curGrid : centerGrid;
            // listenGrids comes from GetRangeGridsByDict, while the scan below uses GetRangeGrids.
            // Both are built from the same geometry_range.range data.
            listenGrids = BattleUtils.GetRangeGridsByDict(grid, config.geometry_range.range.ToArrayArrayInt());

            //之前格子对象还在范围内
            if (grid != 0)
            {
                // Tracked units whose current grid is outside the new set lose their children, and
                // ids whose entity no longer exists are dropped. Removals are collected and
                // applied after the loop, since the map is being enumerated.
                System.Collections.Generic.List<int> removeEntityId = new List<int>();
                foreach (var node in inRangeEntityList.Items())
                {
                    var id = node.Value;
                    var entity = battleEntityProxy.GetEntity(id);
                    if (entity != null)
                    {
                        var nowGrid = entity.curGrid;
                        if (!listenGrids.Contains(nowGrid))
                        {
                            RemoveAddBuff(entity);
                            removeEntityId.Add(id);

                        }
                    }
                    else
                    {
                        removeEntityId.Add(id);
                    }
                }
                foreach (var removeId in removeEntityId)
                {
                    inRangeEntityList.Remove(removeId);
                }
            }

            enterEventParam.listenGrids = listenGrids;
            exitEventParam.listenGrids = listenGrids;

            // Picks up units already standing in the new area. Only monster and hero_summon units
            // from the bound entity's groupIndex that are not yet tracked are added.
            var grids = BattleUtils.GetRangeGrids(grid, config.geometry_range.range.ToArrayArrayInt());
            
            foreach (var _grid in grids)
            {
                var entitys = battleMonsterGridCtrl.GetGridEntitys(this.bindEntity.entityData.groupIndex, _grid);
                foreach (var entity in entitys)
                {
                    var id = entity.entityData.id;
                    if (!inRangeEntityList.Contains(id))
                    {
                        if (entity.entityData.entityType == BattleDefine.EntityType.monster ||
                            entity.entityData.entityType == BattleDefine.EntityType.hero_summon)
                        {
                            inRangeEntityList.PushBack(id, id);
                            InAddBuff(entity);

                        }
                    }
                }
            }

            // Stored last, so the next update compares against the grid just used.
            curGrid = grid;
        }


        /// <summary>
        /// Admits monster and hero_summon units that are not yet tracked. No group or groupIndex
        /// check is made here. Returns 1 when children were created.
        /// </summary>
        protected long OnUnitEnterGrid(BattleEventCallParam _param, int eventType)
        {
            var id = ((BattleEventUnitEnterGridCallParam)_param).id;
            var entity = battleEntityProxy.GetEntity(id);
            if (entity.entityData.entityType != BattleDefine.EntityType.monster &&
                entity.entityData.entityType != BattleDefine.EntityType.hero_summon)
            {
                return 0;
            }
            if (inRangeEntityList.Contains(id))
                return 0;

            inRangeEntityList.PushBack(id, id);
            InAddBuff(entity);

            return 1;
        }

        /// <summary>
        /// Any exit event for a tracked unit removes it, without the position re-check the range
        /// variants make.
        /// </summary>
        protected long OnUnitExitGird(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventUnitExitGridCallParam)_param;
            RemoveEntity(param.id);
            return 1;
        }

        /// <summary>
        /// Untracked ids are ignored. The id is dropped before its children are stripped, and a
        /// unit whose entity is gone only loses its tracking.
        /// </summary>
        protected void RemoveEntity(int entityId)
        {
            if (!inRangeEntityList.Contains(entityId))
                return;
            inRangeEntityList.Remove(entityId);

            var entity = battleEntityProxy.GetEntity(entityId);
            RemoveAddBuff(entity);
        }

        /// <summary>
        /// Children receive this buff's own param dictionary rather than a per-target one.
        /// </summary>
        protected void InAddBuff(BattleBaseEntity entity)
        {
            var buffIds = ConfigUtils.GetParamIntArray(configParam, "BUFFID");
            foreach (var buffId in buffIds)
            {
                BuffBase.Create(buffId, entity, param);
            }
        }

        //格子范围结束也会检测目标单位移除添加的buff
        protected void RemoveAddBuff(BattleBaseEntity entity)
        {
            if (entity == null)
                return;
            var buffIds = ConfigUtils.GetParamIntArray(configParam, "BUFFID");
            foreach (var buffId in buffIds)
            {
                var childBuff = entity.GetBuffById(buffId);
                if (childBuff != null)
                {
                    childBuff.SetRemove(true);
                }
            }
        }

        /// <summary>
        /// Unregisters both grid listeners, then strips the children from every tracked unit.
        /// </summary>
        protected override void OnDestroy()
        {
            if (enterEventParam != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.unit_enter_grid, enterEventParam);
                enterEventParam = null;
            }
            if (exitEventParam != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.unit_exit_grid, exitEventParam);
                exitEventParam = null;
            }

            foreach (var node in inRangeEntityList.Items())
            {
                var id = node.Value;
                var entity = Facade.GetProxy<BattleEntityProxy>().GetEntity(id);
                RemoveAddBuff(entity);
            }
        }
    }
}
