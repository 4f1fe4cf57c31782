/*
 * A C# front for the Lua BackpackProxy instance, together with enums for storage, item and expiry
 * codes. InitLua caches the Lua class table, the instance fetched through Facade.GetProxy, and its
 * SendMsg function. It runs on initialize and again on every Lua reload, so the cached references
 * follow reloaded scripts. The getters look up their Lua function by name on each call, while
 * SendMsg10304 uses the cached function.
 */
using LuaInterface;
using Game.Logic;

namespace Game.Bussiness {
    public class BackpackProxy : Proxy
    {
        private GameContext ctx = GameContext.GetInstance();
        
        /// <summary>
        /// These three fields are null until InitLua runs. Any call made before OnInitialize would
        /// dereference null.
        /// </summary>
        private LuaFunction sendMsgFunc;
        private LuaTable instanceTable;
        private LuaTable proxyTable;
        
        public BackpackProxy(Facade facade) : base(facade) { }

        /// <summary>
        /// Requires the Lua globals Facade and BackpackProxy to exist, because each is cast and
        /// used without a check.
        /// </summary>
        private void InitLua()
        {
            var getFun = ((LuaTable)ctx.LuaState["Facade"]).GetLuaFunction("GetProxy");
            this.proxyTable = (LuaTable)ctx.LuaState["BackpackProxy"];
            this.instanceTable =  getFun.Invoke<LuaTable, LuaTable>(this.proxyTable);
            this.sendMsgFunc = proxyTable.GetLuaFunction("SendMsg");
        }
        
        public override void OnLuaReload()
        {
            InitLua();
        }

        public override void OnInitialize()
        {
            OnLuaReload();
        }
                
        public LuaTable GetItemsByBaseId(int baseId) {
            // The instance is passed as the first argument, which acts as the Lua method's self.
            return this.proxyTable.GetLuaFunction("GetItemsByBaseId").Invoke<LuaTable, int, LuaTable>(this.instanceTable, baseId);
        }

        public int GetItemCount(int itemId)
        {
            return this.proxyTable.GetLuaFunction("GetItemCount").Invoke<LuaTable, int, int>(this.instanceTable, itemId);
        }
        
        public void SendMsg10304(int storage, object id, int quantity, LuaTable args) {
            // The fixed message code goes in first, followed by storage, id, quantity and args, in
            // that order.
            sendMsgFunc.Call<LuaTable, int, int, object, int, LuaTable>(this.instanceTable, 10304, storage, id, quantity, args);
        }
    }


    /// <summary>
    /// Only groups the enums below. Their numeric values are the codes passed to and from the Lua
    /// side.
    /// </summary>
    public class BackpackEumn {
        public BackpackEumn() { }
        
        public enum StorageType {
            Backpack = 1,
            Equipment = 2,
            Piece = 3,
            All = 4,
            Statue = 5,
        }

        public enum ItemCategory {
            Asset = 0,
            Backpack = 1,
            Equipment = 2,
            Piece = 3,
        }

        public enum ItemType {
            Consume = 0,
            Equip = 1,
            Box = 2,
            Gift = 3,
            Asset = 4,
            HeroPiece = 5,
            RandomHeroCard = 6,
            EqmStone = 7,
            AssetsBag = 8,
        }

        public enum ExpireType {
            None = 0,
            EndTime = 1,
            EndDate = 2,
            StartTime = 3,
            StartDate = 4,
            PutonEndTime = 5,
            PutonEndDate = 6,
        }
        
        /// <summary>
        /// Numbered from 1 and not aligned with ItemType (for example, RandomHeroCard is 5 here but
        /// 6 there), so converting between the two needs an explicit mapping.
        /// </summary>
        public enum ItemClientType
        {
            Consume = 1,
            Box = 2,
            StrengthStone = 3, //元素魔法石
            Hero = 4,
            RandomHeroCard = 5, //随机英雄卡片
            EqmStone = 6, //保存灵石
            Decoration = 7, //展示装饰品
            HeroPiece = 8, //碎片
            Collection = 9, //藏品
            WeaponSkin = 10, //武器皮肤
            HeroSkin = 11 //英雄皮肤
        }
    }
}
