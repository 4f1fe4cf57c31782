/*
 * On execution, takes the bound entity out of the entity proxy and sets its die state; awake and
 * destroy do nothing.
 */
using static Game.BussinessData.DT;
using Game.Bussiness;
using static Game.Bussiness.BattleDefine;

namespace Game.Bussiness
{
    public class RemoveMonsterBuff : BuffBase
    {
        public override void OnAwake()
        {
        }

        protected override bool OnExecute()
        {
            battleEntityProxy.RemoveEntity(bindEntity);
            bindEntity.SetState(EntityState.die);
            return true;
        }


        protected override void OnDestroy()
        {

        }
    }

}
