/*
 * Wraps frame-rate and key-value storage calls so callers need not check the platform. Each method
 * asks BaseUtils.IsWeb(); when it is true, the call goes to the matching WxGameUtils method,
 * otherwise to Unity's Application or PlayerPrefs. Keys, values and defaults are passed through
 * unchanged. SavePrefs is the exception: on web it returns without calling anything.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class WxGameHelper
    {
        //设置帧率
        public static void SetFrameRate(int frame)
        {
            // On web the rate goes through WxGameUtils, and Application.targetFrameRate is left
            // untouched.
            if (BaseUtils.IsWeb())
            {
                WxGameUtils.SetFrameRate(frame);
                return;
            }

            Application.targetFrameRate = frame;
        }
        //部分数值存储 PlayerPrefs.SetInt
        public static void SetPrefsInt(string key, int value)
        {
            if (BaseUtils.IsWeb())
            {
                WxGameUtils.SetInt(key, value);
                return;
            }
            PlayerPrefs.SetInt(key, value);
        }
        //部分数值拿取 PlayerPrefs.GetInt
        public static int GetPrefsInt(string key, int defaultValue = 0)
        {
            if (BaseUtils.IsWeb())
            {
                return WxGameUtils.GetInt(key,defaultValue);
            }
            return PlayerPrefs.GetInt(key, defaultValue);
        }
        //部分文本存储 PlayerPrefs.SetString
        public static void SetPrefsString(string key, string value)
        {

            if (BaseUtils.IsWeb())
            {
                WxGameUtils.SetString(key, value);
                return;
            }
            PlayerPrefs.SetString(key, value);
        }
        //部分文本拿取 PlayerPrefs.GetString
        public static string GetPrefString(string key, string defaultValue = "")
        {
            if (BaseUtils.IsWeb()) {
                return WxGameUtils.GetString(key,defaultValue);
            }
            return PlayerPrefs.GetString(key, defaultValue);
        }
        //部分浮点数存储 PlayerPrefs.SetFloat
        public static void SetPrefsFloat(string key, float value)
        {
            if (BaseUtils.IsWeb()) {
                WxGameUtils.SetFloat(key,value);
                return;
            }
            PlayerPrefs.SetFloat(key, value);
        }
        //部分浮点数拿取 PlayerPrefs.GetFloat
        public static float GetPrefsFloat(string key, float defaultValue = 0)
        {
            if (BaseUtils.IsWeb()) {
                return WxGameUtils.GetFloat(key,defaultValue);
            }
            return PlayerPrefs.GetFloat(key, defaultValue);
        }

        //清理全部
        public static void DeletePrefsAll()
        {
            // On the PlayerPrefs path this removes every stored key, including keys not written
            // through this class.
            if (BaseUtils.IsWeb())
            {
                WxGameUtils.DeleteAll();
                return;
            }
            PlayerPrefs.DeleteAll();
        }
        //清理部分
        public static void DeletePrefsKey(string key)
        {
            if (BaseUtils.IsWeb())
            {
                WxGameUtils.DeleteKey(key);
                return;
            }
            PlayerPrefs.DeleteKey(key);
        }
        public static bool HasPrefsKey(string key)
        {
            if (BaseUtils.IsWeb())
            {
                return WxGameUtils.HasKey(key);
            }
            return PlayerPrefs.HasKey(key);


        }

        public static void SavePrefs()
        {
            // Web writes have no flush step here, so the method returns early. Elsewhere,
            // PlayerPrefs.Save writes pending changes to disk.
            if (BaseUtils.IsWeb())
            {
                return;
            }
            PlayerPrefs.Save();

        }
    }
}
