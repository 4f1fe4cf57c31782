namespace Game.Logic
{
	/// <summary>
	/// Debug switches the battle reads, set by CSBattleEntrance from the Lua side, and the stack
	/// trace helper the logs and the views' leak checks use.
	/// </summary>
	public class DebugUtils
	{
		public static bool IS_DEBUG = false;
		/// <summary>When set, views and loaders keep the stack that created them.</summary>
		public static bool SAVE_DEBUG_STACK = false;

		/// <summary>The caller's stack, with file names and line numbers where they are known.</summary>
		public static System.Diagnostics.StackTrace GetStackTrace()
		{
			return new System.Diagnostics.StackTrace(1, true);
		}

		public static void LogErrorFormat(string msg, params object[] args)
		{
			UnityEngine.Debug.LogErrorFormat(msg, args);
		}
	}
}
