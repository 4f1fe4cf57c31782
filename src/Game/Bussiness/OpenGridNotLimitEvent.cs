/*
 * Lifts the grid-opening limit while the event exists. OnAwake sets the global
 * BattleDefine.openGridNotLimit flag and notifies the UI, and __delete clears the flag again.
 */
using LitJson;

namespace Game.Bussiness
{
    public class OpenGridNotLimitEvent : EventBase
    {
        protected override void __delete()
        {
			BattleDefine.openGridNotLimit = false;
            base.__delete();
        }

        public override void OnAwake()
        {
            BattleDefine.openGridNotLimit = true;
            battleFacade.NotifyEvent("OnUnlockGridChange", 0);
        }

        protected override OptResult OnExecute()
        {
            return OptResult.True;
        }
    }
}
