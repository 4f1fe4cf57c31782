/*
 * Sweeps an ordered row of grids one at a time, applying a configured buff to the entities found
 * on each grid. OnAwake captures the hero named by the "heroId" parameter and builds the grid
 * list. OnUpdate advances one grid per elapsed "间隔时间", plays an effect there and creates the
 * "BuffID" buff on each entity returned for that grid and the hero's group. Once the list is
 * finished and overlayList is null, the buff marks itself for removal.
 */
namespace Game.Bussiness
{
    using System.Collections.Generic;
    using Game.Logic;

    //自动锁定一线格子攻击
    public class TurnGridAttackBuff : BuffBase
    {
        private bool isAttacking;

        private int attackGroupIndex;
        private int relEntityId;
        private int relAtk;
        private List<int> attackGrids;
        private int attackIndex;
        private int attackTime;

        private int valueMul;
        public override void OnAwake()
        {
            isAttacking = true;

            // Snapshots the hero's group, id, total phy_atk and base id here. Later changes to the
            // hero do not reach buffs created during the sweep.
            var heroEntity = battleEntityProxy.GetEntity(ConfigUtils.GetParamInt(param, "heroId", 0));
            attackGroupIndex = heroEntity.entityData.groupIndex;
            relEntityId = heroEntity.entityData.id;
            relAtk = (int)heroEntity.GetTotalAttr(BattleDefine.Attr.phy_atk);//通用属性计算
            relBaseId = heroEntity.entityData.baseId;

            if (battleProxy.IsPve())
            {
                // In PvE the grid list is a fixed list in reversed order. In PvP it is the
                // reversed grid list of a line chosen from the hero's group.
                attackGrids = new List<int> { 13, 21, 29, 37, 45, 53, 61, 69, 77, 85, 93, 101 };
                attackGrids = AlgoUtils.ReverseTable(attackGrids);
            }
            else
            {
                if (attackGroupIndex == 1)
                {
                    int lineIndex = battlePvpProxy.GetChangeLine(1, 2);
                    attackGrids = battleLevelProxy.GetLineGrids(lineIndex).ToReverseArray();
                }
                else
                {
                    int lineIndex = battlePvpProxy.GetChangeLine(2, 9);
                    attackGrids = battleLevelProxy.GetLineGrids(lineIndex).ToReverseArray();
                }
            }

            attackIndex = 1;
            attackTime = 0;

            // Every created buff receives the total number of grids as valueMul.
            valueMul = attackGrids.Count;
        }

        protected override void OnUpdate(int delta)
        {
            if (isAttacking && attackIndex <= attackGrids.Count)
            {
                attackTime += delta;
                // At most one grid is hit per update, and leftover time carries over. For example,
                // interval 300 and delta 500 hit one grid and keep 200.
                if (attackTime >= GetInt("间隔时间", 0))
                {
                    attackTime -= GetInt("间隔时间", 0);

                    var curGrid = attackGrids[attackIndex - 1];
                    var entitys = battleMonsterGridCtrl.GetGridEntitys(attackGroupIndex, curGrid);
                    var createPos = bindEntity.GetRenderPos();
                    var curGridPos = battleLevelProxy.GetGridPos(curGrid);
                    SceneEffect effectSceneEffect = new SceneEffect(bindEntity.entityData.groupIndex);
                    effectSceneEffect.Play(new UnityEngine.Vector3(curGridPos.x * 0.001f, createPos.y, curGridPos.z * 0.001f), GetInt("特效ID", 0), 0);
                    EffectManager.Instance.AddHostingEffect(effectSceneEffect);

                    foreach (var entity in entitys)
                    {
                        var overlayParam = new Dictionary<string, object>();
                        overlayParam.Add("entityId", relEntityId);
                        overlayParam.Add("relGroupIndex", attackGroupIndex);
                        overlayParam.Add("relBaseId", relBaseId);
                        overlayParam.Add("relAtk", relAtk);
                        overlayParam.Add("valueMul", valueMul);

                        Create(GetInt("BuffID", 0), entity, overlayParam, false);
                    }

                    attackIndex++;
                }
            }

            if (attackIndex > attackGrids.Count && overlayList == null)
            {
                SetRemove(true);
            }
        }

        protected override void OnDestroy()
        {

        }
    }
}
