/*
 * Owns the player's SettingData, created and LoadAll'd in the constructor. IsAdaptSettingOn reads
 * it, UpdateSettingInfo overwrites it from a flat int array, and UpdateAllSetting hands work to
 * the Lua SettingCtrl instance.
 */
using UnityEngine;
using Game.Logic;
using LitJson;
using LuaInterface;

namespace Game.Bussiness
{
    public class SettingCtrl : Controller
    {
        public SettingData data;
        private GameContext ctx = GameContext.GetInstance();
        
        public SettingCtrl(Facade facade) : base(facade)
        {
            data = new SettingData();
            data.LoadAll();
        }

        public override void OnLuaReload()  { return; }
        public override void OnInitialize() { OnLuaReload(); }


        public void RequestData()
        {
        }

        /// <summary>
        /// 是否适配
        /// </summary>
        public bool IsAdaptSettingOn()
        {
            // Only exactly 1 counts as on; any other value reads as off.
            return data.adaptScreenOn == 1;
        }

        public void UpdateAllSetting()
        {
            LuaFunction luaFunc = ((LuaTable) ctx.LuaState["Facade"]).GetLuaFunction("GetCtrl");
            LuaTable ctrlClassTbl = (LuaTable) ctx.LuaState["SettingCtrl"];
            LuaTable ctrlInstance = luaFunc.Invoke<LuaTable, LuaTable>(ctrlClassTbl);
            // Class function called with the Lua instance as self.
            ctrlClassTbl.GetLuaFunction("UpdateAllSetting").Call(ctrlInstance);
        }

        public void UpdateFrame()
        {

        }

        
        /// <summary>
        /// 高帧率开关
        /// </summary>
        public bool IsHighFPS()
        {
            return false;
        }

        /// <summary>
        /// Layout: indexes 0 to 7 are on-flag and level pairs for all volume, audio, music and
        /// voice, then 8 is fps and 9 is quality. Fewer than 10 elements throw
        /// IndexOutOfRangeException, and with exactly 10, areaCode keeps its old value.
        /// </summary>
        public void UpdateSettingInfo(int[] setting)
        {
            data.allVolumeOn = setting[0];
            data.allVolume = setting[1];

            data.audioOn = setting[2];
            data.audio = setting[3];

            data.musicOn = setting[4];
            data.music = setting[5];

            data.voiceOn = setting[6];
            data.voice = setting[7];

            data.fps = setting[8];
            data.quality = setting[9];
            if (setting.Length > 10)
            {
                data.areaCode = setting[10];
            }
        }
    }
}
