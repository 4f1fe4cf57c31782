/*
 * Wraps a hero item view that lives in Lua. The constructor looks up the global Lua class table,
 * calls its create function to build an instance table, and caches that instance's transform.
 * Every later call looks up a function by name on the class table and passes it the instance table
 * plus any arguments. Hero data crosses to Lua as a JSON string made by Json.NET, and the display
 * type goes as its integer value. Destroy clears all three references, so any later call except
 * the transform getter dereferences null.
 */
using UnityEngine;
using LuaInterface;
using Game.Logic;
using Game.BussinessData;
using Newtonsoft.Json;

namespace Game.Bussiness
{

    public class HeroItem
    {
        /// <summary>
        /// Lua instance returned by the class's create function, passed as the first argument to
        /// every forwarded call.
        /// </summary>
        LuaTable luaHeroItem;

        RectTransform _transform;

        /// <summary>
        /// Global Lua class table named HeroItem; functions are fetched from it by name on each
        /// call and are not cached.
        /// </summary>
        LuaTable clsTable;

        public RectTransform transform
        {
            get
            {
                return _transform;
            }
        }

        public static HeroItem Create()
        {
            return new HeroItem();
        }

        public HeroItem()
        {
            clsTable = GameContext.GetInstance().LuaState["HeroItem"] as LuaTable;
            LuaFunction func = clsTable.GetLuaFunction("create");
            // The instance must exist before OnCacheObject reads its transform field, so these two
            // steps cannot be swapped.
            luaHeroItem = func.Invoke<LuaTable>();
            OnCacheObject();
        }

        void OnCacheObject()
        {
            // If the Lua field is missing or is not a RectTransform, the as-cast leaves _transform
            // null and SetActive then fails.
            _transform = luaHeroItem["transform"] as RectTransform;
        }

        public void Destroy()
        {
            (clsTable["Destroy"] as LuaFunction).Call<LuaTable>(luaHeroItem);

            _transform = null;
            clsTable = null;
            luaHeroItem = null;
        }

        public void ChangeLevelActive(bool active)
        {
            (clsTable["ChangeLevelActive"] as LuaFunction).Call<LuaTable, bool>(luaHeroItem, active);
        }

        public void UpdateData(HeroInfo heroStaticData, HeroEnum.DetailsShowType type)
        {
            // The whole HeroInfo is serialized so Lua receives one string; this overload also
            // sends the enum as an int, while the ScArenaHeroInfo overload calls the same Lua
            // function with only the JSON.
            string json = JsonConvert.SerializeObject(heroStaticData);
            (clsTable["UpdateFromCS"] as LuaFunction).Call<LuaTable, string, int>(luaHeroItem, json, (int)type);
        }

        public void UpdateData(ScArenaHeroInfo heroStaticData)
        {
            string json = JsonConvert.SerializeObject(heroStaticData);
            (clsTable["UpdateFromCS"] as LuaFunction).Call<LuaTable, string>(luaHeroItem, json);
        }

        public void ChangeButtonActive(bool flag)
        {
            (clsTable["ChangeButtonActive"] as LuaFunction).Call<LuaTable, bool>(luaHeroItem, flag);
        }

        public void SetLevelSize(int size)
        {
            (clsTable["SetLevelSize"] as LuaFunction).Call<LuaTable, int>(luaHeroItem, size);
        }


        public void SetActive(bool flag)
        {
            // Toggles the GameObject directly in C# without going through Lua.
            transform.gameObject.SetActive(flag);
        }
    }
}
