/*
 * Gives entities typed read access to nodeParam, a string-keyed table of DynamicValueInfo entries
 * inherited from BattleBaseEntity. Every getter makes one TryGetValue lookup and converts the
 * found entry with the matching DynamicValueInfo accessor; what happens when the stored type
 * differs from the one requested is up to that accessor. A missing key never throws: list and
 * string getters return null, GetInt returns its default, GetBool returns false and GetVInt3
 * returns VInt3.Pop(). Attack entities call these from Create, UpdateLogic and effect setup to
 * read timings, ids and flags.
 */
using System;
using UnityEngine;
using Game.BussinessData;
using Game;
using System.Collections.Generic;

namespace Game.Bussiness
{
    /// <summary>
    /// 位点管理类的单位实体
    /// </summary>
    public class BattleBaseActionEntity : BattleBaseEntity
    {
        public BattleBaseActionEntity(EntityData entityData) : base(entityData)
        {
        }
        
        /// <summary>
        /// 原始数据
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        protected string GetString(string key)
        {
            // A missing key yields null rather than an empty string, so callers must null-check
            // before using the text.
            if (this.nodeParam.TryGetValue(key, out DynamicValueInfo result) == false)
            {
                return null;
            }
            return result.GetString();
        }
        
        /// <summary>
        /// 原始数据
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        protected IntMixArray GetIntMixArray(string key)
        {
            // Absent keys give null, so a caller can tell "not configured" apart from an empty
            // array.
            if (this.nodeParam.TryGetValue(key, out DynamicValueInfo result) == false)
            {
                return null;
            }
            return result.GetIntMixArray();
        }

        /// <summary>
        /// 原始数据
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        protected List<IntMixArray> GetListIntMixArray(string key)
        {
            if (this.nodeParam.TryGetValue(key, out DynamicValueInfo result) == false)
            {
                return null;
            }
            return result.GetListIntMixArray();
        }
        
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        protected List<int> GetIntArray(string key)
        {
            // Returns null, not an empty list, when the key is absent; loops over the result need
            // a null guard.
            if (this.nodeParam.TryGetValue(key, out DynamicValueInfo result) == false)
            {
                return null;
            }
            return result.GetArrayInt();
        }
        
        /// <summary>
        /// 获取二位列表
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        protected List<List<int>> GetInt2DArray(string key)
        {
            if (this.nodeParam.TryGetValue(key, out DynamicValueInfo result) == false)
            {
                return null;
            }
            return result.GetArrayArrayInt();
        }
        /// <summary>
        /// 获取3位列表
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        protected List<List<List<int>>> GetInt3DArray(string key)
        {
            if (this.nodeParam.TryGetValue(key, out DynamicValueInfo result) == false)
            {
                return null;
            }
            return result.GetArrayArrayArrayInt();
        }
        
        /// <summary>
        /// Same lookup pattern as the other getters: null when the key is absent, otherwise the
        /// entry's list of dictionaries.
        /// </summary>
        protected List<Dictionary<string, object>> GetListDictionary(string key)
        {
            if (this.nodeParam.TryGetValue(key, out DynamicValueInfo result) == false)
            {
                return null;
            }
            return result.GetListDictionary();
        }


        /// <summary>
        /// Performs exactly the same lookup and conversion as GetInt2DArray; a missing key also
        /// gives null.
        /// </summary>
        protected List<List<int>> TryGetInt2DArray(string key)
        {
            if (this.nodeParam.TryGetValue(key, out DynamicValueInfo result) == false)
            {
                return null;
            }
            return result.GetArrayArrayInt();
        }
        
        /// <summary>
        /// 获取字符串
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string TryGetString(string key)
        {
            // Unlike GetString, this also requires the stored entry to be of type String; any
            // other stored type is treated like a missing key and gives null instead of being
            // converted.
            if (nodeParam.TryGetValue(key, out DynamicValueInfo result) == true && result.type == DynamicValueType.String)
            {
                return result.GetString();
            }
            return null;
        }
        
        
        
        /// <summary>
        /// 获取int
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        protected int GetInt(string key, int defaultValue = 0)
        {
            // A present key always wins, even when its stored value is 0.
            if (this.nodeParam.TryGetValue(key, out DynamicValueInfo result))
            {
                return result.GetInt();
            }
            // A missing key gives defaultValue in every case: default 5 gives 5, and the default 0
            // gives 0.
            if (defaultValue != 0)
            {
                return defaultValue;
            }
            return 0;
        }
        
        /// <summary>
        /// 获取bool
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        protected bool GetBool(string key)
        {
            if (this.nodeParam.TryGetValue(key, out DynamicValueInfo result))
            {
                return result.GetBool();
            }
            // Absent flags read as false, so a switch left out of the config counts as off.
            return false;
        }

        /// <summary>
        /// 获取VInt3
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        protected VInt3 GetVInt3(string key)
        {
            if (this.nodeParam.TryGetValue(key, out DynamicValueInfo result))
            {
                return result.GetVInt3();
            }

            // A missing key gives the vector from VInt3.Pop() instead of null, so offset code can
            // read x, y and z without a null check.
            return VInt3.Pop();
        }
    }
}
