/*
 * Builds resource paths for effect prefabs, item icons and message frames from numeric ids, and
 * holds string constants for effect and sound roots. Each effect category and each item icon size
 * has its own static dictionary. The first request for an id caches the formatted path, and later
 * requests return the cached string. The caches are never cleared and grow by one entry per
 * distinct id. GetEffectPath picks the category by matching an int against EffectType and passes
 * the request to that category's getter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    public class UtilsPath
    {
        public const string EffectRoot = "Effect";
        public const string EffectUIRoot = "Effect";
        public const string SoundRoot = "Sound";
        
       
        //---声音 
        public const string uiPath = "soundmini$ui.folder"; //ui相关
        public const string skillPath = "soundmini$skill.folder"; //技能相关
        public const string voicePath = "sound$voice.folder"; //声音相关
        /// <summary>
        /// Order matters here: GetEffectPath compares its int with these values, so buff is 0,
        /// scene 1, skill 2, ui 3 and unit 4.
        /// </summary>
        public enum EffectType
        {
            buff,
            scene,
            skill,
            ui,
            unit
        }

        /// <summary>
        /// Path caches keyed by id, one per category. They are static, so every caller shares them,
        /// and the small and big item caches are also shared by every UtilsPath instance.
        /// </summary>
        private static Dictionary<int, string> skillEffectPathDic = new Dictionary<int, string>();
        private static Dictionary<int, string> buffEffectPathDic = new Dictionary<int, string>();
        private static Dictionary<int, string> sceneEffectPathDic = new Dictionary<int, string>();
        private static Dictionary<int, string> uiEffectPathDic = new Dictionary<int, string>();
        private static Dictionary<int, string> unitEffectPathDic = new Dictionary<int, string>();
        private static Dictionary<int, string> itemPathDic = new Dictionary<int, string>();
        private static Dictionary<int, string> smallItemPathDic = new Dictionary<int, string>();
        private static Dictionary<int, string> bigItemPathDic = new Dictionary<int, string>();

        /// <summary>
        /// For example, id 1201 yields "Effect/Skill/1201.prefab"; later calls with 1201 return
        /// that same stored string.
        /// </summary>
        public static string GetSkillEffect(int effectId)
        {
            if (skillEffectPathDic.ContainsKey(effectId))
            {
                return skillEffectPathDic[effectId];
            }
            
            string resPath = $"{UtilsPath.EffectRoot}/Skill/{effectId}.prefab"; 
            skillEffectPathDic[effectId] = resPath;
            return resPath;
        }
        public static string GetBuffEffect(int effectId)
        {
            if (buffEffectPathDic.ContainsKey(effectId))
            {
                return buffEffectPathDic[effectId];
            }
            string resPath = $"{UtilsPath.EffectRoot}/Buff/{effectId}.prefab";
            buffEffectPathDic[effectId] = resPath;
            return resPath;
        }
        public static string GetSceneEffect(int effectId)
        {
            if (sceneEffectPathDic.ContainsKey(effectId))
            {
                return sceneEffectPathDic[effectId];
            }
            string resPath = $"{UtilsPath.EffectRoot}/Scene/{effectId}.prefab";
            sceneEffectPathDic[effectId] = resPath;
            return resPath;
        }
        public static string GetUIEffect(int effectId)
        {
            if (uiEffectPathDic.ContainsKey(effectId))
            {
                return uiEffectPathDic[effectId];
            }
            string resPath = $"{UtilsPath.EffectRoot}/UI/{effectId}.prefab";
            uiEffectPathDic[effectId] = resPath;
            return resPath;
        }
        public static string GetUnitEffect(int effectId)
        {
            if (unitEffectPathDic.ContainsKey(effectId))
            {
                return unitEffectPathDic[effectId];
            }
            string resPath = $"{UtilsPath.EffectRoot}/Unit/{effectId}.prefab";
            unitEffectPathDic[effectId] = resPath;
            return resPath;
        }
        /// <summary>
        /// 获取物品图标路径
        /// </summary>
        /// <param name="iconId">图片Id</param>
        /// <returns></returns>
        public static string GetItemPath(int iconId)
        {
            // Ids 10002 and 10004 log an error that includes the id, then still return a normal
            // path.
            if (iconId == 10002 || iconId == 10004)
            {
                PrintUtils.LogErrorFormat("赶紧叫技术看一下[iconId:{0}]是在那里调用的", iconId);
            }
            if (itemPathDic.ContainsKey(iconId))
            {
                return itemPathDic[iconId];
            }
            string resPath = $"Textures/Icon/Single/ItemIcon/{iconId}.png";
            itemPathDic[iconId] = resPath;
            return resPath;
        }
        /// <summary>
        /// This is an instance method, so it needs a UtilsPath object even though the cache it uses
        /// is static.
        /// </summary>
        public string GetSmallItemPath(int iconId) {
            if (smallItemPathDic.ContainsKey(iconId))
            {
                return smallItemPathDic[iconId];
            }
            string resPath = string.Format("Textures/Icon/Single/ItemSmallIcon/{0}.png", iconId);
            smallItemPathDic[iconId] = resPath;
            return resPath;
        }
        public string GetBigItemPath(int iconId) {
            if (bigItemPathDic.ContainsKey(iconId))
            {
                return bigItemPathDic[iconId];
            }
            string resPath = string.Format("Textures/Icon/Single/ItemBigIcon/{0}.png", iconId);
            bigItemPathDic[iconId] = resPath;
            return resPath;
        }
        /// <summary>
        /// path is a composite format string whose {0} placeholder receives the id; a path without
        /// a placeholder comes back unchanged.
        /// </summary>
        public static string GetSingleIcon(string path,int id){
            return string.Format(path,id);
        }
        /// <summary>
        /// Not cached: a new string is formatted on every call.
        /// </summary>
        public static string GetMsgFrameBgPath(int id)
        {
            return string.Format("Textures/Icon/Single/msg_frame/{0}.png", id);
        }
        
        /// <summary>
        /// Returns the cached path for the matching category. Any effectType outside 0 to 4 throws
        /// an Exception whose message includes both numbers.
        /// </summary>
        public static string GetEffectPath(int effectId, int effectType)
        {
            if ((int) UtilsPath.EffectType.buff == effectType)
            {
                return UtilsPath.GetBuffEffect(effectId);
            }

            if ((int) UtilsPath.EffectType.scene == effectType)
            {
                return UtilsPath.GetSceneEffect(effectId);
            }

            if ((int) UtilsPath.EffectType.skill == effectType)
            {
                return UtilsPath.GetSkillEffect(effectId);
            }

            if ((int) UtilsPath.EffectType.ui == effectType)
            {
                return UtilsPath.GetUIEffect(effectId);
            }

            if ((int) UtilsPath.EffectType.unit == effectType)
            {
                return UtilsPath.GetUnitEffect(effectId);
            }
            throw new Exception($"无法找到[EffectId:{effectId}][EffectType:{effectType}]对应的路径");

        }
        
    }

    public static class VerifyUtils
    {
        /// <summary>
        /// Starts as false, and nothing in this file sets it.
        /// </summary>
        public static bool IsVerify = false;

        public static void Initialize()
        {
        }
    }
}
