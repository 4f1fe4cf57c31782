/*
 * Exposes talent counts held by the Lua TalentProxy. OnLuaReload, also run by OnInitialize, caches
 * the Lua class table and the instance from Facade.GetProxy. The getters then call class functions
 * with that cached instance as self, so OnInitialize must run first, or proxyClassTable is null.
 */
using LuaInterface;
using Game.BussinessData;
using Game.Logic;

namespace Game.Bussiness
{
    public class TalentProxy : Proxy
    {
        
        private LuaTable proxyClassTable;
        private LuaTable proxyInstanceTable;
        
        private GameContext ctx = GameContext.GetInstance();
        
        public TalentProxy(Facade facade) : base(facade) { }

        public override void OnLuaReload()
        {
            // 从luaProxy抄过来的
            // TalentProxy引用的地方太多了,怕万一哪里忘了改,就这么实现了,以免造成运行和编译报错太多
            LuaFunction luaFunc = ((LuaTable) ctx.LuaState["Facade"]).GetLuaFunction("GetProxy");
            proxyClassTable = (LuaTable) ctx.LuaState["TalentProxy"];
            // The instance comes from Lua's Facade.GetProxy given the class table; reloading
            // refreshes both cached tables.
            proxyInstanceTable = luaFunc.Invoke<LuaTable, LuaTable>(proxyClassTable);
        }
        public override void OnInitialize() { OnLuaReload(); }

        private LuaTable GetTalentData()
        {
            // Returns null as written.
            return null;
        }
        
        /// <summary>
        /// 根据的数是否大于0定义是否出现小天赋提示（数目>0表示有可激活天赋卡）
        /// </summary>
        public int GetSmallTalent()
        {
            // The function is looked up by name on every call; only the tables are cached.
            return proxyClassTable.GetLuaFunction("GetSmallTalent").Invoke<LuaTable,int>(proxyInstanceTable);
        }
        
        /// <summary>
        /// 根据的数是否大于0定义是否出现大天赋提示（数目>0表示有可激活天赋卡）
        /// </summary>
        public int GetBigTalent()
        {
            return proxyClassTable.GetLuaFunction("GetBigTalent").Invoke<LuaTable,int>(proxyInstanceTable);
        }
    }
}
