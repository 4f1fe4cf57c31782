/*
 * Holds the parameters for a simple tip and a shared TipsManager instance whose ShowText forwards
 * a Lua table of tip data to the Lua TipsManager.
 */
using UnityEngine;
using Game.Bussiness;
using UnityEngine.UI;
using System;
using Game.Logic;
using LuaInterface;

namespace Game.Bussiness
{
    public class SimpleTipsParam
    {
        public string desc;
        public Vector3 pos;
        public Vector3 offsetLocalPos;
        public bool noButton; // 是否有按钮
        public Action closeCallback; // 关闭的回调
        public int maxWidth;
        /// <summary>
        /// Nullable, so leaving it unset can be told apart from choosing an alignment.
        /// </summary>
        public TextAnchor? alignment;
    }

    public class TipsManager
    {

        public static TipsManager Instance = new TipsManager();

        private GameContext ctx = GameContext.GetInstance();

        private TipsManager()
        {
        }

        public void ShowSimpleTips(SimpleTipsParam param)
        {
        }

        public void CloseTips()
        {
        }

        /// <summary>
        /// Looks up the Lua TipsManager global and its Instance on every call and does nothing when
        /// either is nil; ShowText gets the instance as its first argument.
        /// </summary>
        public void ShowText(LuaTable info)
        {
            LuaTable c =  (LuaTable)ctx.LuaState["TipsManager"];
            if (c != null)
            {
                LuaTable ins = (LuaTable)c["Instance"];
                if (ins != null)
                {
                    LuaFunction luaFun = (LuaFunction)ins["ShowText"];
                    luaFun.Call(ins, info);
                }
            }
        }
    }
}
