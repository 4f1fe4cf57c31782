/*
 * Queues model loads in two first-in-first-out lines, units and heroes, and starts a model from a
 * line only when that line's in-flight count is zero. The Add methods create the model with the
 * manager's own completion handler and queue it; nothing loads until the matching Load method is
 * called, which pops the head, counts it as in flight and calls its Load. The completion handler
 * decrements the count, forwards the result to the caller's callback and starts the next model.
 * CancelTpose frees the slot when a model is deleted before finishing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Asset;
using Game.Logic;

namespace Game.Bussiness
{
    class TposeWaitElement
    {
        public BaseTpose tpose;
        public Action<TposeResult> cb;
        public TposeType type;
    }

    /// <summary>
    /// Passed into the model at creation and handed back to the completion handler, which reads the
    /// caller's callback and the tpose from it.
    /// </summary>
    public class TposeCreateElement
    {
        public int id;
        public BaseTpose tpose;
        public Action<TposeResult> cb;
    }

    public class TposeSetting
    {
        public int id;
        /// <summary>
        /// NpcTpose.Load ignores this when Define.USE_BATTLESPINE_POOL is off.
        /// </summary>
        public bool isPool;
        public int modelId;
        public string modelPath;
        public string skinPath;
        public string animCtrlPath;
        public bool isme;
        public int skinId;
        public bool noShadow;

        public bool isMultiTex;

        public int gIndex;
        public int configSkinId;

        /// <summary>
        /// 战斗中的istatic tpose是否卸载
        /// </summary>
        public bool isUnMount = true;

        public BattleDefine.enum_strategy_type strategyType;

        public bool isHeroSummon;

        /// <summary>
        /// 主城是否是怪物类型
        /// </summary>
        public bool isMainuiMonster;

        /// <summary>
        /// 是否是主城站立单位
        /// </summary>
        public bool isMainUIStandUnit;

        public int groupIndex;

        public float scaleRatio;

        public int rampartId;

        public bool delayShow;

        /// <summary>
        /// NpcTpose.SetColorShadow casts this to HeroInfo.
        /// </summary>
        public object config;
    }

    public class TposeManager
    {
        public static TposeManager Instance = new TposeManager();

        /// <summary>
        /// Loads in flight per line; the Load methods start a new one only while the count is 0.
        /// </summary>
        private int unitLoadNum;
        private int heroLoadNum;
        /// <summary>
        /// 等待加载的怪物模型
        /// </summary>
        FifoMap<BaseTpose, TposeWaitElement> waitUnitTposes = new FifoMap<BaseTpose, TposeWaitElement>();
        /// <summary>
        /// 等待加载的英雄模型
        /// </summary>
        FifoMap<BaseTpose, TposeWaitElement> waitHeroTposes = new FifoMap<BaseTpose, TposeWaitElement>();
        /// <summary>
        /// 正在加载的模型
        /// </summary>
        Dictionary<BaseTpose, TposeWaitElement> tposeLoads = new Dictionary<BaseTpose, TposeWaitElement>();

        /// <summary>
        /// The model is only queued; call LoadUnitTpose to start loading.
        /// </summary>
        public UnitTpose AddUnitTpose(TposeSetting setting, Action<TposeResult> cb)
        {
            TposeCreateElement createElement = new TposeCreateElement();
            UnitTpose tpose = UnitTpose.Create(setting, OnUnitTposeLoaded, createElement);
            createElement.cb = cb;
            createElement.tpose = tpose;
            waitUnitTposes.PushBack(tpose, new TposeWaitElement() { tpose = tpose, cb = cb, type = TposeType.unit });

            return tpose;
        }

        public void LoadUnitTpose()
        {
            if (unitLoadNum > 0)
            {
                return;
            }

            if (waitUnitTposes.Count <= 0)
            {
                return;
            }

            TposeWaitElement waitEle = waitUnitTposes.PopHead();
            unitLoadNum++;
            // Recorded before Load, because Load can finish synchronously and its handler removes
            // this entry.
            tposeLoads[waitEle.tpose] = waitEle;
            waitEle.tpose.Load();
        }

        /// <summary>
        /// The caller's callback runs before the entry is removed and the next queued unit starts.
        /// </summary>
        public void OnUnitTposeLoaded(TposeResult result, TposeCreateElement info)
        {
            unitLoadNum--;
            info.cb(result);
            tposeLoads.Remove(info.tpose);
            LoadUnitTpose();
        }

        public NpcTpose AddHeroTpose(TposeSetting setting, Action<TposeResult> cb)
        {
            TposeCreateElement createElement = new TposeCreateElement();
            NpcTpose tpose = NpcTpose.Create(setting, OnHeroTposeLoaded, createElement);
            createElement.cb = cb;
            createElement.tpose = tpose;
            waitHeroTposes.PushBack(tpose, new TposeWaitElement() { tpose = tpose, cb = cb, type = TposeType.hero });

            return tpose;
        }

        public void LoadHeroTpose()
        {
            if (heroLoadNum > 0)
            {
                return;
            }

            if (waitHeroTposes.Count <= 0)
            {
                return;
            }

            TposeWaitElement waitEle = waitHeroTposes.PopHead();
            heroLoadNum++;
            tposeLoads[waitEle.tpose] = waitEle;
            waitEle.tpose.Load();
        }

        public void OnHeroTposeLoaded(TposeResult result, TposeCreateElement info)
        {
            heroLoadNum--;
            info.cb(result);
            tposeLoads.Remove(info.tpose);
            LoadHeroTpose();
        }

        /// <summary>
        /// Removes the model from whichever queue holds it; if it was in flight, its line's counter
        /// drops and the next model in that line starts.
        /// </summary>
        public void CancelTpose(BaseTpose tpose)
        {
            if (waitUnitTposes.Contains(tpose))
            {
                waitUnitTposes.Remove(tpose);
            }

            if (waitHeroTposes.Contains(tpose))
            {
                waitHeroTposes.Remove(tpose);
            }

            if (tposeLoads.TryGetValue(tpose, out TposeWaitElement waitEle))
            {
                tposeLoads.Remove(tpose);

                if (waitEle.type == TposeType.hero)
                {
                    heroLoadNum--;
                    LoadHeroTpose();
                }
                else if (waitEle.type == TposeType.unit)
                {
                    unitLoadNum--;
                    LoadUnitTpose();
                }
            }
        }

        /// <summary>
        /// Empties both queues, the in-flight map and both counters.
        /// </summary>
        public void ResetData()
        {
            waitUnitTposes.Clear();
            unitLoadNum = 0;

            waitHeroTposes.Clear();
            heroLoadNum = 0;

            tposeLoads.Clear();
        }
    }

    public class TposeResult
    {
        public GameObject tpose;
        public Animator animator;
        public Material mat;
    }

}
