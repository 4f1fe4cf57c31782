/*
 * Behaviour-tree action that drops a set of bombing attack entities on fixed grid positions in a
 * single update. It looks up an entry in the pluto offset table keyed by target count and
 * cooperate mode, then calls RandPosAttack once per target. Each call builds a
 * FixPosBombingAtkEntityData that starts at the caster's position plus a per-ball offset and ends
 * at a grid position plus a per-grid delta.
 */
using UnityEngine;
using Game.BussinessData;
using static Game.BussinessData.SkinData;
using Newtonsoft.Json.Linq;

namespace Game.Bussiness
{
    public class ActionFixPosBombingAttack : BNodeAction
    {
        private GeometryEntitySkill skill;
        protected override void OnStart()
        {
            base.OnStart();
        }

        protected override BNodeState OnUpdate(int delta)
        {
            BTreeInput input = GetInput();
            skill = input.skill;
            relEntity = battleEntityProxy.GetEntity(input.relEntityId);

            VInt3 pos = relEntity.GetPos();
            
            int targetNum = skill.GetTargetNum();
            int isCooperate = battleProxy.IsCooperate() ? 1 : 0;
            // Example: targetNum 3 in cooperate mode gives key 31, and 3 outside it gives key 30.
            int key = targetNum * 10 + isCooperate;

            
            PlutoOffsetInfo plutoOffsetInfo;
            if (DT.SkinData.data_get_pluto_offset.TryGetValue(key, out plutoOffsetInfo))
            {
                int count = plutoOffsetInfo.grids.Count;
                for (int i = 1; i <= targetNum; i++)
                {
                    // Grid entries are reused cyclically: with 2 grids, i = 1, 2, 3 picks entries
                    // 0, 1, 0. Balls, by contrast, are indexed directly by i - 1.
                    int num = i % count == 0 ? count : i % count;
                    num--;
                    // Each grid entry holds the grid id, then the z delta, then the x delta, in
                    // that order.
                    int targetGrid = plutoOffsetInfo.grids[num][0];
                    int deltaZ = plutoOffsetInfo.grids[num][1];
                    int deltaX = plutoOffsetInfo.grids[num][2];

                    RandPosAttack(pos.x, pos.y, pos.z, targetGrid, deltaX, deltaZ, plutoOffsetInfo.balls[i-1]);
                }
            }
            else
            {
                // A missing table entry spawns nothing, yet the node still reports success.
                PrintUtils.LogErrorFormat("冥王星配置出错 {0} {1}", targetNum, isCooperate);
            }
            return BNodeState.success;

        }

        private void RandPosAttack(int x, int y, int z, int targetGrid, int deltaX, int deltaZ, BallOffsetInfo offset)
        {
            BTreeInput input = this.GetInput();
            int groupIndex = relEntity.entityData.groupIndex;
            
            // The offset shifts only the start point; the target keeps the caster's y and takes
            // its x and z from the grid.
            x += offset.x;
            y += offset.y;
            z += offset.z;
            FixPosBombingAtkEntityData atkEntityData = new FixPosBombingAtkEntityData();
            atkEntityData.centerGrid = input.centerGrid;
            atkEntityData.entityType = BattleDefine.EntityType.btree;
            atkEntityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
            atkEntityData.group = relEntity.entityData.group;
            atkEntityData.groupIndex = groupIndex;
            atkEntityData.relId = input.relEntityId;
            atkEntityData.skill = skill;
            atkEntityData.skillId = skill.skillId;
            atkEntityData.skillLev = skill.skillLev;
            atkEntityData.transInfo = input.transInfo;
            atkEntityData.attr = EntityData.CreateAtkEntityAttr();
            atkEntityData.flyScale = offset.flyScale;
            atkEntityData.delayFlyTime = offset.delayFlyTime;
            atkEntityData.driftMinX = offset.driftMinX;
            atkEntityData.driftMaxX = offset.driftMaxX;
            // The level proxy turns the grid id into a position before the deltas are added.
            TinyPos targetPos = battleLevelProxy.GetGridPos(targetGrid);
            int xx = targetPos.x;
            int zz = targetPos.z;
            atkEntityData.targetPos = new VInt3(xx + deltaX, y, zz + deltaZ);
            atkEntityData.beginPos = new VInt3(x, y, z);

            BattleFixPosBombingAtkEntity battleAtkEntity = new BattleFixPosBombingAtkEntity(atkEntityData);
            battleAtkEntity.nodeParam = this.param;
            battleAtkEntity.InitAttr("base_move_speed", GetInt("moveSpeed"));
            battleAtkEntity.InitAttr("add_move_speed", 0);
            battleAtkEntity.Create();
            battleEntityProxy.AddAtkEntity(atkEntityData.id, battleAtkEntity);
        }
    }
}
