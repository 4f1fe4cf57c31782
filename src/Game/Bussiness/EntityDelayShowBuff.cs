/*
 * Hides the bound entity while the buff lives. On awake it blocks movement and attack selection,
 * deactivates the entity and hides its top view, and on destroy it reverses each of these steps.
 * OnExecute only returns true.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 实体延迟显示buff,一般为一只显示的buff
    /// </summary>
    public class EntityDelayShowBuff : BuffBase
    {
        public override void OnAwake()
        {
            this.bindEntity.SetState(BattleDefine.EntityState.disable_move);
            this.bindEntity.SetState(BattleDefine.EntityState.disable_be_atk_select);
            this.bindEntity.SetActive(false);
            this.bindEntity.HideEntityTop();
        }

        protected override bool OnExecute()
        {
            return true;
        }

        protected override void OnDestroy()
        {
            this.bindEntity.ClearState(BattleDefine.EntityState.disable_move);
            this.bindEntity.ClearState(BattleDefine.EntityState.disable_be_atk_select);
            this.bindEntity.SetActive(true);
            this.bindEntity.ShowEntityTop();
        }
    }
}
