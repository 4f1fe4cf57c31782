/*
 * When bound to a hero platform, unlocks the grid cell the platform stands on for its group;
 * destroying the buff does not lock it again.
 */
namespace Game.Bussiness
{
    public class UnlockHeroPlatformBuff : BuffBase
    {
        public override void OnAwake()
        {
        }
        protected override bool OnExecute()
        {
            if (bindEntity.isHeroPlatform)
            {
                GridAttrElement gridAttr = battleLevelProxy.GetGridAttr(bindEntity.curGrid, bindEntity.entityData.groupIndex);
                // A cell with no grid entry is skipped.
                if (gridAttr != null)
                {
                    gridAttr.isLock = false;
                }
            }
            return true;
        }

        protected override void OnDestroy()
        {
        }
    }
}
