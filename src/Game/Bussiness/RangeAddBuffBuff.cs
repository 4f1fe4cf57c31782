/*
 * Applies every buff in BUFFID to units inside a geometric range around a cast point. The point
 * comes from the transInfo param, or it is built from the bound entity's position and facing when
 * that param is absent. 单位类型 picks the pool: own-group heroes filtered by hero ID and career,
 * monsters of one or both groups excluding the caster, or summons of both groups. Each created
 * buff receives the bound entity's id as entityId.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class RangeAddBuffBuff : BuffBase
    {
        public override void OnAwake()
        {
        }

        protected override bool OnExecute()
        {
            var transInfoObj = ConfigUtils.GetParamObject(param, "transInfo");
            SkillRelTransInfo transInfo;
            if (transInfoObj != null) {
                transInfo = (SkillRelTransInfo)transInfoObj;
            }
            else {
                // Without transInfo the range is centred on the entity and faces its forward
                // direction; dirY is left at its default.
                transInfo = new SkillRelTransInfo();
                var pos = bindEntity.GetPos();
                var fwd = bindEntity.GetForward();
                transInfo.posX = pos.x;
                transInfo.posY = pos.y;
                transInfo.posZ = pos.z;
                transInfo.dirX = fwd.x;
                transInfo.dirZ = fwd.z;
            }

            int entityId = bindEntity.entityData.id;       // 光环给别人上buff的
            string type = GetString("单位类型");
            List<int> ids = GetIntList("BUFFID");
            // 数量 0 means no limit on monsters; a positive value counts the monsters visited,
            // whether in range or not.
            int num = GetInt("数量", 0);

            var entitys = new List<BattleHeroEntity>();
            // Hero branch: the filters run in the order hero ID, career, range, and any failure
            // skips the hero.
            if (type == "英雄")
            {
                var targetGroup = bindEntity.entityData.groupIndex;
                //1.获得己方场上所有活着的英雄
                foreach (var pair in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero, targetGroup).Items())
                {
                    entitys.Add((BattleHeroEntity)pair.Value);
                }

                // 职业和范围过滤
                var careers = GetStringList("职业");
                foreach (var entity in entitys) {
                    var isValid = true;
                    // 筛选英雄id
                    int heroId = GetInt("英雄ID", 0);
                    // Only a positive 英雄ID filters; 0 or a negative value lets every hero through.
                    if (heroId != 0 && heroId > 0)
                    {
                        isValid = entity.entityData.baseId == heroId;
                    }
                    // A hero passes if its career tag matches any entry of 职业; with no 职业 list
                    // there is no career filter.
                    if (isValid && careers != null) {
                        isValid = false;
                        foreach (var career in careers) {
                            if (entity.GetConfigData().career == HeroEnum.CareerNameToTag[career]) {
                                isValid = true;
                            }
                        }
                    }
                    if (isValid && GeometryFindEntity.IsInRange(entity.GetPos(), GetGeometryRange(), transInfo)) {
                        foreach (int id in ids) {
                            var paramDict = new Dictionary<string, object>();
                            paramDict.Add("entityId", entityId);
                            // Hero and monster buffs are created with true as the last argument,
                            // and summon buffs with false.
                            Create(id, entity, paramDict, true);
                        }
                    }
                }
            }
            else if (type == "怪物")
            {
                if (battleProxy.IsCooperate())//协作模式对双方的怪物加光环
                {
                    // Cooperate mode walks groups 1 and 2 and shares one 数量 budget across both.
                    for (var targetGroup = 1; targetGroup <= 2; targetGroup++)
                    {
                        foreach (var pair in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, targetGroup).Items())
                        {
                            var entity = pair.Value;
                            // The caster never receives its own aura.
                            if (entity.entityData.id != entityId && GeometryFindEntity.IsInRange(entity.GetPos(), GetGeometryRange(), transInfo))
                            {
                                foreach (int id in ids)
                                {
                                    var paramDict = new Dictionary<string, object>();
                                    paramDict.Add("entityId", entityId);
                                    Create(id, entity, paramDict, true);
                                }
                            }

                            // The budget is spent on every monster visited, so 数量 3 stops after
                            // the third monster in the iteration even if none of them were in
                            // range.
                            if (num > 0) {
                                num--;
                                if (num <= 0) {
                                    return true;
                                }
                            }
                        }
                    }
                }
                else //其他pvp模式只对自己的怪物加光环
                {
                    var targetGroup = bindEntity.entityData.groupIndex;
                    foreach (var pair in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, targetGroup).Items())
                    {
                        var entity = pair.Value;
                        if (entity.entityData.id != entityId && GeometryFindEntity.IsInRange(entity.GetPos(), GetGeometryRange(), transInfo))
                        {
                            foreach (int id in ids)
                            {
                                var paramDict = new Dictionary<string, object>();
                                paramDict.Add("entityId", entityId);
                                Create(id, entity, paramDict, true);
                            }
                        }

                        if (num > 0) {
                            num--;
                            if (num <= 0) {
                                return true;
                            }
                        }
                    }
                }
            }
            else if (type == "召唤物")
            {
                // Summons of both groups are checked in every mode, with no caster exclusion and
                // no 数量 limit.
                for (var targetGroup = 1; targetGroup <= 2; targetGroup++)
                {
                    foreach (var pair in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero_summon, targetGroup).Items())
                    {
                        var entity = pair.Value;
                        if (GeometryFindEntity.IsInRange(entity.GetPos(), GetGeometryRange(), transInfo))
                        {
                            foreach (int id in ids)
                            {
                                Create(id, entity, new Dictionary<string, object>() { { "entityId", entityId } }, false);
                            }
                        }
                    }
                }
            }

            // Returns true whether or not any unit was found.
            return true;
        }
    }
}
