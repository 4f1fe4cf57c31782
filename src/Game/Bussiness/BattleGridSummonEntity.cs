/*
 * A battle entity for a unit summoned onto a grid cell. The constructor reads the unit config and
 * can take the model, skin and animation ids from the summoning owner's skill parameters. It also
 * picks a random scale ratio for small monsters. InitGridSummon places the unit at given
 * coordinates, or at a random offset around the target grid. It then makes the unit immovable and
 * attaches the skills, AI and buffs listed in the unit config. Logic ticks do nothing, and render
 * ticks only update scale.
 */
using Game.BussinessData;
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class BattleGridSummonEntity : BattleNpcEntity
    {
        private GridSummonEntityData gridSummonEntityData;
        private UnitInfo config;
        private float randomScaleRatio;

        /// <summary>
        /// 渲染点上下会有一定的偏移,补正
        /// </summary>
        public int renderHeightOffset;

        public BattleGridSummonEntity(EntityData entityData) : base(entityData)
        {
            // The passed data must be a GridSummonEntityData, otherwise this cast throws.
            gridSummonEntityData = (GridSummonEntityData)entityData;
            boundPoolKey = "unit_bound";
            config = battleConfigProxy.Get_UnitData_data_unit_data(entityData.baseId);
            /*特效的效果需要受到放缩*/
            effectScale = 1.0f;
            /*	tpose放置高度偏移*/
            tposeOffsetZ = 0;

            CalMoveAnimSpeed();

            // If the owner, its skill or the summonResourceParam array is missing, modelId, skinId
            // and animId keep whatever values they already had.
            var ownerEnt = battleEntityProxy.GetEntity(gridSummonEntityData.relId);
            if (ownerEnt != null)
            {
                var skill = ownerEnt.GetSkillById(gridSummonEntityData.skillId);
                if (skill != null)
                {
                    var paramArr = skill.GetSkillParamsArrayInt("summonResourceParam");
                    if (paramArr != null)
                    {
                        //固定召唤时格子召唤物的类型按2形状来
                        if (gridSummonEntityData.fixSummon)
                        {
                            paramArr[0] = 2;
                        }
                        var providerSummonResElem = BattleUtils.GetHeroSummonResourceByParam(entityData.heroBaseId, paramArr);
                        if (providerSummonResElem != null)
                        {
                            modelId = providerSummonResElem.modelId;
                            skinId = providerSummonResElem.skinId;
                            animId = providerSummonResElem.animId;
                        }
                    }
                }
            }
            // Only small monsters get a random ratio, e.g. Random returning 90 gives 0.9; every
            // other unit stays at 1.
            randomScaleRatio = 1f;
            if (FindEntityUtils.IsSmallMonster(this))
                randomScaleRatio = BattleHelper.Random(80, 100) * 0.01f;
            renderHeightOffset = config.render_height_offset;
        }

        protected override void __delete()
        {
            base.__delete();
        }

        /// <summary>
        /// 客户端收到delete消息后，如果有些东西没能立即回收，先清理entity引用之类的
        /// </summary>
        public override void OnCompleteClean()
        {
            base.OnCompleteClean();
            // Dropped after the base cleanup so the entity no longer refers to its data.
            currentEntityData = null;
        }

        public override int GetTposeOffsetY()
        {
            // Every grid summon uses the same fixed tpose Y offset, whatever its unit config.
            return BattleDefine.EntityTposeOffsetY.mushroom;
        }

        protected override void InitGridSummon()
        {
            var summonerEntity = battleEntityProxy.GetEntity(gridSummonEntityData.relId);
            var gridPos = battleLevelProxy.GetGridPos(gridSummonEntityData.targetGrid);
            int randomPosX = gridPos.x;
            int randomPosZ = gridPos.z;

            // Both coordinates must be nonzero to count as explicit; if either is 0, the random
            // scatter below is used instead.
            if (gridSummonEntityData.posX != 0 && gridSummonEntityData.posZ != 0)
            {
                randomPosX = gridSummonEntityData.posX;
                randomPosZ = gridSummonEntityData.posZ;
            }
            else
            {
                // Each axis gets an offset of about -300 to +300 around the grid point, e.g. a
                // roll of 450 shifts it by +150.
                int randomX = BattleHelper.Random(0, 600) - 300;
                int randomZ = BattleHelper.Random(0, 600) - 300;
                randomPosX += randomX;
                randomPosZ += randomZ;
            }
            // The height comes from the summoner; if the summoner no longer exists, the current
            // height of this unit is kept.
            InitPos(randomPosX, summonerEntity != null ? summonerEntity.posY : posY, randomPosZ);
            SetEntityPos(randomPosX, randomPosZ);
            // The grid is the target grid even when the position was scattered or given
            // explicitly.
            curGrid = gridSummonEntityData.targetGrid;
            SetMovable(false);
            HandleAddSkill();
        }

        /// <summary>
        /// Grid summons run no logic on ticks here.
        /// </summary>
        public override void UpdateLogic(int delta)
        {
        }

        /// <summary>
        /// Rendering only updates scale; no movement is drawn for this immovable unit.
        /// </summary>
        public override void UpdateMoveRender(float delta, float frameLerp, int intDelta = 0, bool immediate = false)
        {
            UpdateScale(delta);
        }

        /// <summary>
        /// Each skill_list entry's first element is a skill id, and all skills get the summon's
        /// skillLev. Skills with rel_type 1 become passive skills and all others become active
        /// skills.
        /// </summary>
        void HandleAddSkill()
        {
            var unitData = battleConfigProxy.Get_UnitData_data_unit_data(gridSummonEntityData.baseId);
            int skillLv = gridSummonEntityData.skillLev;
            Dictionary<int, int> tempNormalSkillDic = new Dictionary<int, int>();
            for (int i = 0, cnt = unitData.skill_list.Length; i < cnt; ++i)
            {
                var skillId = unitData.skill_list[i][0];
                var configSkillBase = battleConfigProxy.Get_SkillData_data_skill_base(skillId);
                if (configSkillBase.rel_type == 1)
                {
                    var passiveSkill = new GeometryPassiveSkill(skillId, skillLv, this);
                    AddPassiveSkill(passiveSkill);
                }
                else
                {
                    tempNormalSkillDic[configSkillBase.priority] = skillId;
                    var skill = new GeometryEntitySkill(skillId, skillLv, this);
                    AddSkill(skill);
                }
            }

            // 排序技能列表
            if (unitData.skill_list.Length > 0)
            {
                // Sorting and AI creation happen whenever any skill is listed, even if every
                // listed skill is passive.
                SortSkills();
                AIBase.Create(AIDefine.NameToId.FloorUnitAttackAi, this, null, null);
            }

            #region 添加BUFF
            // Buffs are attached whether or not the unit has any skills.
            foreach (var buffId in unitData.buff_list)
            {
                //加载Buff
                BuffBase.Create(buffId, this, null, false);
            }
            #endregion

        }
    }
}
