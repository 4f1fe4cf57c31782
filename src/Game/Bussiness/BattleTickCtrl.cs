/*
 * Drives battle work from Unity's per-frame update. The constructor registers Update with
 * CSUpdater. Each frame records the frame count, and while a battle runs it advances the lockstep
 * controller and the effect manager. A sticky error flag hands any failed frame on to
 * BattleErrorCtrl.
 */
using System;
using Game.Bussiness;
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleTickCtrl : Controller
    {
        private BattleProxy         battleProxy;
        private BattleLockStepCtrl  battleLockStepCtrl;
        public bool runError;
        private int logicFrameCounter;
        
        public BattleTickCtrl(Facade facade) : base(facade)
        {
            CSUpdater.Instance.AddUpdate(CSUpdateType.Update,Update);
        }
        
        public override void OnLuaReload()
        {
            battleProxy = Facade.GetProxy<BattleProxy>();
            battleLockStepCtrl = Facade.GetCtrl<BattleLockStepCtrl>();
        }

        public override void ResetData()
        {
            runError = false;
            logicFrameCounter = 0;
        }

        public override void OnInitialize()
        {
            OnLuaReload();
        }

        /// <summary>
        /// Every frame after a failed one reports a fatal error and returns, until ResetData clears
        /// runError and the proxy's own error flag is also clear.
        /// </summary>
        public void Update(float delta)
        {
            KvData.frameCount = Time.frameCount;
            if (battleProxy.isBattle == false)
                return;

            if (this.runError || battleProxy.GetRunError())
            {
                Facade.GetCtrl<BattleErrorCtrl>().BattleFatalError(null, BattleDefine.ErrorReson.Exception);
                return;
            }
            else
            {
                // runError is set before the frame and cleared after it completes. If the frame
                // throws, the flag stays true and the next frame reports a fatal error.
                this.runError = true;
                try
                {
                    if (!BattleDefine.isSeparateFrame)
                    {
                        EffectManager.Instance.Update();
                    }

                    bool isRun = battleLockStepCtrl.Update();
                    if (isRun)
                    {
                        logicFrameCounter++;
                    }
                    else
                    {
                        logicFrameCounter = 0;
                    }

                    // In separate-frame mode, effects update only on a frame with no logic step,
                    // or after two logic steps in a row. For example, run then run updates effects
                    // on the second frame and resets the counter, while idle frames update effects
                    // every time.
                    if (BattleDefine.isSeparateFrame)
                    {
                        if (!isRun || logicFrameCounter >= 2)
                        {
                            EffectManager.Instance.Update();
                            logicFrameCounter = 0;
                        }
                    }
                }
                catch (System.Exception e)
                {
                    PrintUtils.LogError("战斗运行报错[" + e.Message + "]");

                    Debug.LogException(e);
                    return;
                }

                this.runError = false;
                return;
            }
        }
    }
}
