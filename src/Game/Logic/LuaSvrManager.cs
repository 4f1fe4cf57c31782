namespace Game.Logic
{
    /// <summary>
    /// Tears down the script state kept in GameContext: Destroy disposes it and clears the context's
    /// reference, so that a restart builds a new one.
    /// </summary>
    public class LuaSvrManager
    {
        private static LuaSvrManager instance;

        public static LuaSvrManager GetInstance()
        {
            return instance ?? (instance = new LuaSvrManager());
        }

        public void Destroy()
        {
            GameContext ctx = GameContext.GetInstance();
            if (ctx.LuaState != null)
            {
                ctx.LuaState.Dispose();
                ctx.LuaState = null;
            }
        }
    }
}
