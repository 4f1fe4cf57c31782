/*
 * Drives a chain of laser hops in the same way as the cry-link manager, with a different target
 * choice. Create rolls the hop count only from linkNumMin and linkNumMax, places the entity at the
 * caster or the skill begin position without a Z offset, and spawns hop 0. Each elapsed
 * attackInterval searches around the last hit for up to 30 entities. From the first two usable
 * results that are not the current target, it picks one at random and spawns a
 * BattleLaserCryLinkAtkEntity toward it. attackTargets and attackBeginPos grow in step and are
 * read at index attackCount, and the chain ends when attackCount exceeds linkNum or no candidate
 * remains.
 */
namespace Game.Bussiness
{
    using System;
    using System.Collections.Generic;

    using Game.BussinessData;
    using Game.Logic;

    using UnityEngine;

    public class BattleLaserMineAtkMgrEntity : BattleBaseAtkEntity
    {
        /// <summary>
        /// Parallel to attackBeginPos; CreateLaser reads both at attackCount.
        /// </summary>
        private List<BattleBaseEntity> attackTargets = new List<BattleBaseEntity>();

        private int linkNum;

        /// <summary>
        /// Index of the current hop; 0 is the laser created in Create.
        /// </summary>
        private int attackCount;

        /// <summary>
        /// Id of the previous target, excluded from the next pick.
        /// </summary>
        private int curTargetId;

        private int linkAudioId;

        /// <summary>
        /// Where the previous target stood when chosen; it is both the next hop's start and the
        /// next search centre.
        /// </summary>
        private VInt3 lastAtkPos;

        /// <summary>
        /// Scratch candidate list, cleared at the start of each search result pass.
        /// </summary>
        private List<BattleBaseEntity> tempEntitys = new List<BattleBaseEntity>();

        private List<VInt3> attackBeginPos = new List<VInt3>();

        private int attackInterval;

        private BattleBaseEntity relEntity;

        public BattleLaserMineAtkMgrEntity(SkillEntityData entityData) : base(entityData)
        {
            this.isRemove = false;
        }
        protected override void __delete()
        {
            // Both hop lists are emptied before base teardown.
            attackTargets.Clear();
            attackBeginPos.Clear();
            base.__delete();
        }
        public override void OnCompleteClean()
        {
            base.OnCompleteClean();
        }
        public override void Create()
        {
            GeometryEntitySkill skill = entityData.skill;
            int linkNumMin = this.GetInt("linkNumMin", 0);
            int linkNumMax = this.GetInt("linkNumMax", 0);
            // No extra-count or skill-param adjustment is applied here.
            this.linkNum = BattleHelper.Random(linkNumMin, linkNumMax);
            this.CreateObject();
            this.relEntity = BattleBaseAtkEntity.battleEntityProxy.GetEntity(this.entityData.relId);
            // Unlike the cry-link manager, no 800 is added to Z.
            VInt3 pos = this.relEntity.GetPos();
            if (ConfigUtils.GetParamString(skill.GetBaseConfig().extra_param, "类型") == "攻击衍生")
            {
                VInt3 beginPos = skill.GetBeginPos();
                if (beginPos != null)
                {
                    pos = beginPos;
                }
            }
            this.InitPos(pos.x, pos.y, pos.z);
            this.curTargetId = this.entityData.targetId;
            // The first target is dereferenced directly, so targetId must resolve to an entity.
            BattleBaseEntity firstTarget = BattleBaseAtkEntity.battleEntityProxy.GetEntity(this.curTargetId);
            this.attackTargets.Add(firstTarget);
            this.attackBeginPos.Add(VInt3.Pop(pos.x, pos.y, pos.z));
            this.linkAudioId = this.GetInt("linkAudioId", 0);
            this.lastAtkPos = firstTarget.GetPos();
            this.attackCount = 0;
            // Hop 0 uses index 0 of both lists.
            this.CreateLaser();
            this.attackInterval = this.GetInt("attackInterval", 0);
        }
        private void CreateObject()
        {
            BattleUtils.GetEmptyBound(entityData.groupIndex, out this.gameObject, out this.transform, out this.tposeTransform);
            if (DebugUtils.IS_DEBUG)
            {
                this.gameObject.name = string.Format("激光地雷攻击管理实体.[释放ID.{0}][id.{1}]", this.entityData.relId, this.entityData.id);
            }
        }
        public override void UpdateLogic(int delta)
        {
            if (this.isRemove)
            {
                // The last argument to OnAtkEntityEnd is always false here.
                battleEventCtrl.OnAtkEntityEnd(null, this.entityData.relId, this.entityData.skill.skillId, this.lastAtkPos, false, false);
                BattleBaseAtkEntity.battleEntityProxy.RemoveAtkEntity(this, true);
                return;
            }
            this.attackInterval -= delta;
            if (this.attackInterval < 0)
            {
                attackCount++;
                // For example, with linkNum 3, counts 1 to 3 search and count 4 ends the chain, at
                // most four lasers in total.
                if (attackCount > this.linkNum)
                {
                    this.isRemove = true;
                    return;
                }
                this.FindTarget();
                // The interval resets after every search, even one that found nothing.
                this.attackInterval = GetInt("attackInterval", 0);
            }
        }
        private void FindTarget()
        {
            if (this.isRemove)
            {
                return;
            }
            GeometryEntitySkill skill = this.entityData.skill;
            SkillInfo skillConfig = BattleBaseAtkEntity.battleConfigProxy.Get_SkillData_data_skill_base(this.entityData.skillId);
            SkillLevInfo skillLevConfig = BattleBaseAtkEntity.battleConfigProxy.Get_SkillData_data_skill_lev(Define.ConfigKey(this.entityData.skillId, this.entityData.skillLev));

            // Places this entity at the last hit so the search built from SetEntity(this) and
            // GetForward starts there.
            this.InitPos(lastAtkPos.x, lastAtkPos.y, lastAtkPos.z);
            // A new parameter object is allocated per search rather than pooled.
            FindEntityParam findEntityParam = new FindEntityParam();
            findEntityParam.targetType = (BattleDefine.TargetType)skillLevConfig.target_type;
            // Asks for up to 30 entities, although at most two are kept below.
            findEntityParam.targetNum = 30;
            findEntityParam.targetFilter = skill.GetTargetFilter();
            findEntityParam.SetEntity(this);
            findEntityParam.group = entityData.group;
            findEntityParam.skillId = entityData.skillId;
            findEntityParam.skillLev = entityData.skillLev;
            findEntityParam.atkType = (BattleDefine.AtkType)skillConfig.atk_type;
            findEntityParam.isBallistic = skillConfig.is_ballistic;
            findEntityParam.attrDmgType = skillConfig.dmg_type;
            findEntityParam.specSign = skillLevConfig.spec_sign;
            // Priority always comes from the level config's priority_type.
            findEntityParam.targetPriorityType = (BattleDefine.TargetPriorityType)skillLevConfig.priority_type;
            findEntityParam.centerGrid = battleLevelProxy.PosToGrid(this.lastAtkPos.x, this.lastAtkPos.z);
            VInt3 forward = GetForward();
            findEntityParam.transInfo = new SkillRelTransInfo();
            findEntityParam.transInfo.posX = lastAtkPos.x;
            findEntityParam.transInfo.posY = lastAtkPos.y;
            findEntityParam.transInfo.posZ = lastAtkPos.z;
            findEntityParam.transInfo.dirX = forward.x;
            findEntityParam.transInfo.dirZ = forward.z;
            RangeInfo range = TryGetRange("range");
            List<int> res = GeometryFindEntity.GetEntityByRange(findEntityParam, range, FindEntityDefine.OperateType.atk);
            this.tempEntitys.Clear();
            // Caps the candidates at two: the first two resolvable results, in result order, that
            // differ from curTargetId.
            int randomNum = 2;
            foreach (int target_id in res)
            {
                // Only the immediately previous target is excluded and no hit history is kept, so
                // a chain like A, B, A is possible.
                if (this.curTargetId == 0 || this.curTargetId != target_id)
                {
                    BattleBaseEntity target = BattleBaseAtkEntity.battleEntityProxy.GetEntity(target_id);
                    if (target != null)
                    {
                        this.tempEntitys.Add(target);
                        randomNum--;
                        if (randomNum <= 0)
                        {
                            break;
                        }
                    }
                }
            }
            // Ends the chain unless at least one candidate was collected.
            this.isRemove = true;
            if (tempEntitys.Count > 0)
            {
                // The random value from 1 to Count is shifted down by one to index tempEntitys.
                // With a single candidate the call is Random(1, 1).
                int randomIndex = BattleHelper.Random(1, tempEntitys.Count);
                BattleBaseEntity targetEntity = this.tempEntitys[randomIndex - 1];
                this.curTargetId = targetEntity.entityData.id;
                this.isRemove = false;
                // Appends to both lists together so index attackCount is filled before CreateLaser
                // reads it.
                this.attackTargets.Add(targetEntity);
                this.attackBeginPos.Add(VInt3.Pop(this.lastAtkPos.x, this.lastAtkPos.y, this.lastAtkPos.z));
                this.lastAtkPos = targetEntity.GetPos();
                this.CreateLaser();
            }
        }
        private void CreateLaser()
        {
            LaserCryLinkAtkEntityData atkEntityData = new LaserCryLinkAtkEntityData();
            atkEntityData.entityType = BattleDefine.EntityType.btree;
            atkEntityData.id = BattleBaseAtkEntity.battleEntityProxy.GetEntityUniqueId(this.entityData.groupIndex);
            atkEntityData.group = this.entityData.group;
            atkEntityData.groupIndex = this.entityData.groupIndex;
            atkEntityData.relId = this.entityData.relId;
            atkEntityData.skill = this.entityData.skill;
            atkEntityData.skillId = this.entityData.skillId;
            atkEntityData.skillLev = this.entityData.skillLev;
            atkEntityData.relStep = this.relEntity.entityData.step;
            atkEntityData.attr = EntityData.CreateAtkEntityAttr();
            // Valid because each successful search appends exactly one entry to both lists,
            // matching the just-incremented attackCount.
            atkEntityData.targetEntity = this.attackTargets[this.attackCount];
            atkEntityData.beginPos = this.attackBeginPos[this.attackCount];
            atkEntityData.linkNum = this.linkNum;
            atkEntityData.attackCount = this.attackCount;

            BattleLaserCryLinkAtkEntity atkEntity = new BattleLaserCryLinkAtkEntity(atkEntityData);
            atkEntity.nodeParam = this.nodeParam;
            atkEntity.Create();
            BattleBaseAtkEntity.battleEntityProxy.AddAtkEntityNextFrame(atkEntityData.id, atkEntity);
            if (this.linkAudioId != 0)
            {
                // The link sound plays per hop only when the PvP proxy permits it.
                if (battlePvpProxy.IsPlaySound(atkEntityData.groupIndex, this.linkAudioId))
                {
                    CSSoundManager.Instance.PlaySkill(this.linkAudioId, false, false, false);
                }
            }
        }
    }
}
