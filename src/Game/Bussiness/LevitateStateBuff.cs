/*
 * Lifts the bound entity by a height read from "数值", reduced by resistance, and passes the
 * "BUFFID" list to ChangeHeight. Bosses and elites ignore repeat hits from the same source within
 * 22 logic frames. In the single gold dungeon a carriage is not lifted; instead, execute rolls a
 * per-mille chance from a battle constant and may create buff 210000.
 */
using System.Collections.Generic;
using static Game.BussinessData.DT;

namespace Game.Bussiness
{
    public class LevitateStateBuff : BuffBase
    {
        int height;
        bool isKill;
        public override void OnAwake()
        {
            // isKill skips the height and resistance steps entirely.
            this.isKill = BuffBase.battleProxy.IsSingleGoldDungeon() && FindEntityUtils.IsCarriage(this.bindEntity);
            if (this.isKill)
            {
                return;
            }
            this.height = GetInt("数值");
            if (FindEntityUtils.IsBossOrElite(this.bindEntity))
            {
                BattleNpcEntity npc = (BattleNpcEntity)this.bindEntity;
                // Stores the last hit frame per source entity id on the entity data; for example,
                // a last hit at frame 100 rejects a new hit at 115 and accepts one at 125, which
                // becomes the new entry.
                Dictionary<int, int> dicHitInfo = npc.GetEntityData().dicHitInfo ?? new Dictionary<int, int>();
                int skillEntityId = ConfigUtils.GetParamInt(this.param, "entityId", 0);
                int lastTime = 0;
                if (dicHitInfo.TryGetValue(skillEntityId, out lastTime) && BattleDefine.logicFrame - lastTime < 22)
                {
                    this.SetRemove();
                    return;
                }
                dicHitInfo[skillEntityId] = BattleDefine.logicFrame;
                npc.GetEntityData().dicHitInfo = dicHitInfo;
            }
            this.ComputeControlRatio();
        }

        /// <summary>
        /// Two reductions apply in order. First, real_all_resist scales the height, and 1000 or
        /// more removes the buff. Then, when "控制率" is set, levitate plus all resist, lowered by the
        /// ignore ratio, scales it again, and over 1000 removes it; for example, resists 400 and
        /// 200 with ignore 500 give 300, so height 1000 becomes 700.
        /// </summary>
        public bool ComputeControlRatio()
        {
            int var = (int)bindEntity.GetTotalAttr(BattleDefine.Attr.real_all_resist, config.defense_id);
            if (var != 0)
            {
                if (var >= 1000)
                {
                    this.SetRemove();
                    return false;
                }
                else if (var > 0)
                {
                    this.height = IntMath.Divide(this.height * (1000 - var), 1000);
                }
            }

            if (this.GetInt("控制率") != 0)
            {
                BattleBaseEntity skillEntity = battleEntityProxy.GetEntity(ConfigUtils.GetParamInt(param, "entityId", 0));

                // The ignore ratio starts from a hero source's ignore_resist_ratio and adds
                // "忽视抗控率"; in cross PvP a value of 950 adds 800 instead.
                int ignoreRatio = skillEntity != null && skillEntity.IsHero() ? ((BattleHeroEntity)skillEntity).GetConfigData().ignore_resist_ratio : 0;

                if (this.GetInt("忽视抗控率") != 0)
                {
                    if (battleProxy.IsCrossPvp() && this.GetInt("忽视抗控率") == 950)
                    {
                        ignoreRatio += 800;
                    }
                    else
                    {
                        ignoreRatio += this.GetInt("忽视抗控率");
                    }
                }

                int levitateResist = (int)bindEntity.GetTotalAttr(BattleDefine.Attr.levitate_resist, config.defense_id);
                int allResist = (int)bindEntity.GetTotalAttr(BattleDefine.Attr.all_resist, config.defense_id);

                var = IntMath.Divide((levitateResist + allResist) * (1000 - ignoreRatio), 1000);

                // 如果大于1，移除
                if (var > 1000)
                {
                    this.SetRemove();
                    return false;
                }
                else if (var > 0)
                {
                    this.height = IntMath.Divide(this.height * (1000 - var), 1000);
                }
            }
            return true;
        }


        protected override bool OnExecute()
        {
            if (isKill)
            {
                if (BattleHelper.ProbPerMilValue(Game.BussinessData.DT.BattleData.data_chess_const[503].GetArrayInt()[0]))
                {
                    BuffBase.Create(210000, bindEntity, null, true);
                }
                return true;
            }
            // The reduced height, the "BUFFID" list and the original param go to ChangeHeight.
            bindEntity.ChangeHeight(height, GetIntList("BUFFID"), param);
            return true;
        }
        protected override void OnDestroy()
        {

        }

    }
}
