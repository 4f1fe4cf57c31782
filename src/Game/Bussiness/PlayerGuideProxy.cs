/*
 * Holds guide data: a record passed through merge-grid checks, and a proxy with a public
 * guideActions list. HasGuideActionRunning reports false in every case.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using Object = UnityEngine.Object;

namespace Game.Bussiness
{
    /// <summary>
    /// In-out record: grid ids are filled in before a check, and the checker writes its verdict
    /// into result.
    /// </summary>
    public class BattleCheckGuideMergeGridParam
    {
        public int lastGid;	    // 上个格子id
        public int selectGrid;	// 此格子的id
        public int wantStartGrid;
        public int wantEndGrid;
        public bool result;		// 返回是否允许此次操作
    }
    
    public class PlayerGuideProxy : Proxy
    {
        /// <summary>
        /// Public, untyped list of guide actions; any holder of the proxy can change it.
        /// </summary>
        public List<object> guideActions = new List<object>();
        
        public PlayerGuideProxy(Facade facade) : base(facade) { }
        public override void OnLuaReload() { return; }
        public override void OnInitialize() { OnLuaReload(); }


        /// <summary>是否有引导动作正在执行</summary>
        public bool HasGuideActionRunning()
        {
            return false;
        }

        public void DeleteGuideAction(int guideId)
        {

        }

        public void ClearGuideActions()
        {

        }
    }
}
