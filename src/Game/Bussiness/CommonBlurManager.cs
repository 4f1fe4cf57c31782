/*
 * Passes a camera to the Lua-side CommonBlurManager.Instance AddIgnoreCamera function, looked up
 * through the shared GameContext Lua state. It finds the Lua global table, then its Instance
 * field, then the function, and skips the call if any of the three is null.
 */
using UnityEngine;
using LuaInterface;
using Game.Logic;

namespace Game.Bussiness
{
    public class CommonBlurManager
    {
        public static CommonBlurManager Instance = new CommonBlurManager();
        
        GameContext ctx = GameContext.GetInstance();

        #region 构造方法

        private CommonBlurManager()
        {
        }


        public void AddIgnoreCamera(Camera camera)
        {
            var cls = (LuaTable)ctx.LuaState["CommonBlurManager"];
            if (cls != null)
            {
                var instance = (LuaTable)cls["Instance"];
                if (instance != null)
                {
                    LuaFunction func = (LuaFunction)instance["AddIgnoreCamera"];
                    if (func != null)
                    {
                        // The instance goes first so the Lua function receives it as self.
                        func.Call(instance, camera);
                    }
                }
            }
        }

        #endregion
    }
}
