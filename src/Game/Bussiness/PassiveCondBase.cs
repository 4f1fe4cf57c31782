/*
 * Base for passive trigger conditions. Init binds a condition to its Passive and parameter table,
 * and must run before OnAwake because the subclasses read bindPassive and param there. UpdateLogic
 * drives each tick, and CondComplete forwards success to the bound Passive. The typed getters look
 * up the param table by key and return null, false or 0 for a missing key. Service references are
 * fetched in the constructor.
 */
using System;
using System.Collections.Generic;
using Game.BussinessData;
using UniRx;
using UnityEngine;

namespace Game.Bussiness
{
    public abstract class PassiveCondBase
    {
        public Passive bindPassive;
        public Dictionary<string, DynamicValueInfo> param;
        /// <summary>
        /// Running sum of every delta passed to UpdateLogic. Timer subclasses compare against it,
        /// and some rewind it.
        /// </summary>
        public int realTime;
        /// <summary>
        /// Target count that counting subclasses load from config in OnAwake.
        /// </summary>
        public int needNum;
        /// <summary>
        /// Some subclasses declare their own private count, which hides this one.
        /// </summary>
        public int count;//计数用的
        protected BattleEntityProxy battleEntityProxy;
        protected BattleConfigProxy battleConfigProxy;
        protected BattleEventCtrl battleEventCtrl;
        protected BattleLevelProxy battleLevelProxy;
        public PassiveCondBase()
        {
            // Runs before Init, so only service references are set here; bindPassive and param are
            // still null.
            OnLuaReload();
        }

        public void Init(Passive bindPassive,Dictionary<string, DynamicValueInfo> param)
        {
            this.bindPassive = bindPassive;
            this.param = param;
        }

        protected virtual void OnLuaReload()
        {
            // The ?? keeps references already held, so a later OnLuaReload call only fills in the
            // ones still null.
            battleEntityProxy = battleEntityProxy??Facade.GetProxy<BattleEntityProxy>();
            battleConfigProxy = battleConfigProxy??Facade.GetProxy<BattleConfigProxy>();
            battleEventCtrl = battleEventCtrl??Facade.GetCtrl<BattleEventCtrl>();
            battleLevelProxy = battleLevelProxy??Facade.GetProxy<BattleLevelProxy>();
        }
        public abstract void OnAwake();
        public void UpdateLogic(int delta)
        {
            // realTime is updated before OnUpdate, so overrides see the new time. Example:
            // realTime 900 plus delta 100 means OnUpdate sees 1000.
            realTime += delta;
            OnUpdate(delta);
        }
        public abstract void OnDestroy();

        public virtual void OnUpdate(int delta)
        {

        }
        public virtual void OnReset() {

        }
        /// <summary>
        /// Reset is a separate hook from OnReset; neither does anything here.
        /// </summary>
        public virtual void Reset()
        {
        }
        public void CondComplete(BattleEventCallParam param)
        {
            // Needs Init to have set bindPassive.
            bindPassive.CondComplete(param);
        }

        public bool ExistsParam(string key)
        {
            // Tests key presence only. Callers such as GetInt need param to be set by Init first.
            return param.ContainsKey(key);
        }

        /// <summary>
        /// A missing key gives false; a present value is converted by DynamicValueInfo.
        /// </summary>
        public bool GetBool(string key)
        {
            if (!param.TryGetValue(key, out var dynamicVal))
            {
                return false;
            }
            return dynamicVal.GetBool();
        }
        /// <summary>
        /// Returns null for a missing key, so a subclass comparing the result with a literal just
        /// gets false.
        /// </summary>
        public string GetString(string key)
        {
            if (!param.TryGetValue(key, out var dynamicVal))
            {
                return null;
            }
            return dynamicVal.GetString();
        }

        /// <summary>
        /// The array and dictionary getters below follow the same pattern: null for a missing key,
        /// otherwise the DynamicValueInfo conversion.
        /// </summary>
        protected IntMixArray GetIntMixArray(string key)
        {
            if (!param.TryGetValue(key, out var dynamicVal))
            {
                return null;
            }
            return dynamicVal.GetIntMixArray();
        }

        protected List<IntMixArray> GetListIntMixArray(string key)
        {
            if (!param.TryGetValue(key, out var dynamicVal))
            {
                return null;
            }
            return dynamicVal.GetListIntMixArray();
        }

        public List<int> GetIntArray(string key)
        {
            if (!param.TryGetValue(key, out var dynamicVal))
            {
                return null;
            }
            return dynamicVal.GetArrayInt();
        }
        protected List<List<int>> GetInt2DArray(string key)
        {
            if (!param.TryGetValue(key, out var dynamicVal))
            {
                return null;
            }
            return dynamicVal.GetArrayArrayInt();
        }
        protected List<List<List<int>>> GetInt3DArray(string key)
        {
            if (!param.TryGetValue(key, out var dynamicVal))
            {
                return null;
            }
            return dynamicVal.GetArrayArrayArrayInt();
        }
        protected List<Dictionary<string, object>> GetListDictionary(string key)
        {
            if (!param.TryGetValue(key, out var dynamicVal))
            {
                return null;
            }
            return dynamicVal.GetListDictionary();
        }

        /// <summary>
        /// Behaves exactly like GetInt2DArray.
        /// </summary>
        protected List<List<int>> TryGetInt2DArray(string key)
        {
            if (!param.TryGetValue(key, out var dynamicVal))
            {
                return null;
            }
            return dynamicVal.GetArrayArrayInt();
        }

        /// <summary>
        /// Unlike GetString, it also returns null when the stored value isn't of type String,
        /// instead of converting it.
        /// </summary>
        public string TryGetString(string key)
        {
            if (param.TryGetValue(key, out var dynamicVal) && dynamicVal.type == DynamicValueType.String)
            {
                return dynamicVal.GetString();
            }
            return null;
        }

        /// <summary>
        /// A missing key yields defaultValue; both inner branches return that same value. Example:
        /// GetInt("技能ID", -2) gives -2 when the key is absent, and GetInt("次数") gives 0.
        /// </summary>
        protected int GetInt(string key, int defaultValue = 0)
        {
            if (param.TryGetValue(key, out var dynamicVal))
            {
                return dynamicVal.GetInt();
            }
            else
            {
                if (defaultValue != 0)
                {
                    return defaultValue;
                }
                else
                {
                    return 0;
                }

            }
        }
    }

    /// <summary>
    /// Plain field holder for relId, targetId, centerGrid and isRel, with no logic.
    /// </summary>
    public class PassiveCondCallParam
    {
        public int relId;
        public int targetId;
        public int centerGrid;
        public bool isRel;//是否实际是产生伤害
    }
}
