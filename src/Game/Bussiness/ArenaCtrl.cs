/*
 * Arena controller that passes the result-exit animation request into Lua: it gets the arena
 * facade instance from Lua globals and notifies it by event name.
 */
using Game.Logic;
using LuaInterface;

namespace Game.Bussiness
{
	public class ArenaCtrl : Controller
	{
		GameContext ctx = GameContext.GetInstance();

		public ArenaCtrl(Facade facade):base(facade){}
		
		public void CheckArenaLevelUp(object infoData)
		{
			
		}
		
		public override void OnLuaReload()
		{
			
		}
		
		public override void OnInitialize()
		{
			OnLuaReload();
		}

		public void PlayResultExitAnim()
		{
			LuaFunction getFacadeFunc = ((LuaTable)ctx.LuaState["Facade"]).GetLuaFunction("GetFacade");
			LuaTable arenaFacade = (LuaTable)ctx.LuaState["ArenaFacade"];
			LuaTable facade = getFacadeFunc.Invoke<LuaTable,LuaTable>(arenaFacade);

			// NotifyEvent takes the instance returned by GetFacade as its first argument, the same
			// shape as a colon call in Lua, followed by the event string.
			LuaFunction notifyEvent = arenaFacade.GetLuaFunction("NotifyEvent");
			notifyEvent.Call<LuaTable, string>(facade, "PlayResultExitAnim");
		}
	}
}
