namespace Game.Logic
{
    /// <summary>
    /// A timer of BattleTimerManager: a TimerAction that counts battle (scaled) time.
    /// </summary>
    public class BattleTimerAction : TimerAction
    {
    }
}
