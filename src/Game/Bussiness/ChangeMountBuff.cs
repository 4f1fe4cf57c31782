/*
 * Refreshes the mount state of a role-strategy entity. If its group has a mount ID, it calls
 * ChangeTpose with zeros; otherwise it dismounts. Either way it then updates the shadow. For any
 * other kind of entity, OnAwake flags the buff for removal.
 */
using static Game.BussinessData.DT;
using Game.Bussiness;
using static Game.Bussiness.BattleDefine;

namespace Game.Bussiness
{
    public class ChangeMountBuff : BuffBase
    {
        public override void OnAwake()
        {
            if (!bindEntity.IsRoleStrategy())
            {
                SetRemove(true);
                return;
            }
        }

        protected override bool OnExecute()
        {
            BattleRoleStrategyEntity entity = bindEntity as BattleRoleStrategyEntity;

            // groupIndex comes from the buff base, and a mount ID of 0 is treated as having no
            // mount.
            if (battlePvpProxy.GetRoleMountId(groupIndex) != 0)
            {
                entity.ChangeTpose(0, 0, 0, 0);
            }
            else
            {
                entity.UnMount();
            }
            entity.UpdateShadow();
            return true;
        }

        protected override void OnDestroy()
        {

        }
    }
}
