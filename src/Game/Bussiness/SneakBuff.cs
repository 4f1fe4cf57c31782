/*
 * Makes the bound entity invisible on execute and cancels invisibility when the buff is destroyed.
 */
namespace Game.Bussiness
{
	public class SneakBuff : BuffBase
    {
        public override void OnAwake()
        {
        }
        protected override bool OnExecute()
        {
            bindEntity.SetInvisible();
            return true;
        }

        protected override void OnDestroy()
        {
            bindEntity.CancelInvisible();
        }
    }
}
