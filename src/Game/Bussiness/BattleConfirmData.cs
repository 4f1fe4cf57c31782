namespace Game.Bussiness
{
    /// <summary>
    /// Argument of the battle confirm events (Facade.BindEvent/NotifyEvent, BaseView.BindLastingEvent);
    /// the handlers only pass it on.
    /// </summary>
    public class BattleConfirmData
    {
    }
}
