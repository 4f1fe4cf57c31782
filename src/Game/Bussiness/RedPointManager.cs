/*
 * Bridges red-point queries and change callbacks between C# and the Lua RedPointManager.Instance
 * table. AddListener stores a C# callback under a string key and passes that key to the Lua
 * AddListenerCS function. FireRedPointCallback later runs the stored callback for such a key, and
 * HasRed asks Lua directly.
 */
using System;
using System.Collections.Generic;
using Game.Logic;
using LuaInterface;
using UnityEngine;

namespace Game.Bussiness
{
    public class RedPointManager
    {
        public static RedPointManager Instance = new RedPointManager();

        private GameContext ctx = GameContext.GetInstance();

        private Dictionary<string, Action<int>> dicCallback = new Dictionary<string, Action<int>>();

        private RedPointManager()
        {
        }

        public void AddListener(string path, string key, System.Action<int> cb)
        {
            var clsObj = (LuaTable)ctx.LuaState["RedPointManager"];
            
            if (clsObj != null)
            {
                var instance = (LuaTable)clsObj["Instance"];
                if (instance != null)
                {
                    LuaFunction func = (LuaFunction)instance["AddListenerCS"];
                    // A delegate's ToString yields its type name, so the key looks like
                    // bag%new%System.Action`1[System.Int32] and a second listener for the same
                    // path and key replaces the first; the callback is stored before the Lua call
                    // is made.
                    string cbKey = path +"%"+ key + "%"+ cb.ToString();
                    dicCallback[cbKey] = cb;
                    func.Call(instance, path, key, cbKey);
                }
            }
        }

        public void FireRedPointCallback(string cbKey,int value)
        {
            // Unknown keys are ignored without error.
            if (dicCallback.TryGetValue(cbKey, out Action<int> cb))
            {
                cb(value);
            }
        }

        public bool HasRed(string path)
        {
            // Stays false when the Lua table or its Instance is missing.
            bool hasRed = false;
            var cls = (LuaTable)ctx.LuaState["RedPointManager"];
            if (cls != null)
            {
                var instance = (LuaTable)cls["Instance"];
                if (instance != null)
                {
                    hasRed = ((LuaFunction)instance["HasRed"]).Invoke<LuaTable, string, bool>(instance, path);
                }
            }
            return hasRed;
        }
    }
}
