/*
 * Holds plain parameter objects that carry data from the end of a battle: a jump flag, the over
 * and result state, the text and callbacks for a timeout prompt, and the full result data such as
 * level, round, side indexes, per-hero damage and summon lists, life totals and counters.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Game.Logic;
using Game.BussinessData;
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleOverParam
    {
        public bool isJump;
    }

    public class BattleOverResultParam
    {
        public bool isOver;
        public BattleDefine.BattleResult result;
    }

    public class OverTimeoutParam
    {
        public string msg;
        public string confirmText;
        /// <summary>
        /// Only stores the callbacks; nothing in these classes calls them, so the code that shows
        /// the prompt decides when each one runs.
        /// </summary>
        public Action confirmCallback;
        public Action cancelCallback;
        public bool canClose;
    }

    public class BattleResultDataParam
    {
        public int levelId;
        public BattleDefine.BattleType battleType;
        public BattleDefine.BattleResult battleResult;
        public int round;
        public int groupIndex;
        public int pkGroupIndex;
        public Dictionary<int, List<BattleResultRoundInfo>> heroAllDmgs;
        public Dictionary<int, List<BattleResultRoundInfo>> heroAllSummonHps;
        public long life;
        public long maxLife;
        public Dictionary<int, Dictionary<int, int>> dicDamageTime;
        public Dictionary<int, int> dicRogueNum;
        public long battleEggItemId;
        public long battleEggDifficult;
    }
}
