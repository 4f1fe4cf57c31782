/*
 * Runs the battle speed toggle and the effect loading shared by single-battle views. Each speed
 * level is a float that selects a default rate and icon from dicGameSpeed, and a per-mode table
 * can override that rate. OnInitSpeedUp must run first: it builds the preference key from the
 * player id plus the subclass suffix and reads whether 2x is unlocked. SwitchSpeedUp then advances
 * the level on each press and saves it, while SetDefualtSpeedUpInner restores the saved level at
 * battle start. Both write the rate to BattleDefine and then refresh the label, the icon and
 * battleCtrl.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using Game.Logic;

namespace Game.Bussiness
{
    public abstract class BattleBaseSingleViewExtend : BaseViewExtend
    {
        /// <summary>
        /// The levels are dictionary keys, label text and the saved preference value all at once,
        /// so lookups compare exact float constants; any other value would miss every table.
        /// </summary>
        protected class GameSpeedLevel
        {
            public const float One = 1.0f;
            public const float OneHalf = 1.5f;
            public const float Two = 2f;
        }

        protected class GameSpeedInfo
        {
            public float speedUpRate;//变速倍率
            /// <summary>
            /// Sprite name passed to SetSpriteSameAtlas for the speed button.
            /// </summary>
            public string image;
        }

        /// <summary>
        /// Inputs for CreateEffectLoader; a sortingOrder of -1 leaves the effect's sorting alone,
        /// and addRectTransform switches from local positioning to centred anchored positioning.
        /// </summary>
        protected class CreateUIEffectLoaderArgs
        {
            public int effectId;
            public RectTransform parent;
            public int sortingOrder;
            public OptResult active;
            public bool customLayer;
            public bool addRectTransform;
            public Vector3 pos;
        }

        /// <summary>
        /// Default rate and icon per level, used unchanged for single missions; the icon is used in
        /// every mode.
        /// </summary>
        protected Dictionary<float, GameSpeedInfo> dicGameSpeed;
        /// <summary>
        /// Non-mine PvP rates: level One maps to 1.5, and OneHalf and Two map to 1.
        /// </summary>
        protected Dictionary<float, float> dicPvpSpeedUpRate;
        /// <summary>
        /// Tower rates: One 1, OneHalf 1.3, Two 1.5; e.g. tower at OneHalf runs at 1.3 instead of
        /// the default 1.4.
        /// </summary>
        protected Dictionary<float, float> dicTowerSpeedUpRate;
        protected Dictionary<float, float> dicOtherSpeedUpRate;
        /// <summary>
        /// Mine PvP rates: One 1, OneHalf 1.2, Two 1.4.
        /// </summary>
        protected Dictionary<float, float> dicMineSpeedUpRate;
        protected bool isAllowSpeedUp15x;
        protected bool isAllowSpeedUp20x;
        protected float gameSpeed;
        /// <summary>
        /// Per-player preference key; null until OnInitSpeedUp runs.
        /// </summary>
        protected string localSpeedUpKey;

        protected BattleBaseSingleViewExtend(BaseView baseView) : base(baseView)
        {
            // Every table holds all three levels, because the speed methods index them with
            // gameSpeed directly and have no fallback.
            dicGameSpeed = new Dictionary<float, GameSpeedInfo>()
            {
                {GameSpeedLevel.One,new GameSpeedInfo(){speedUpRate = 1f,image = "battle_43"} },
                { GameSpeedLevel.OneHalf,new GameSpeedInfo(){speedUpRate = 1.4f,image = "battle_44"}},
                {GameSpeedLevel.Two,new GameSpeedInfo(){speedUpRate = 1.7f,image = "battle_45"}},
            };
            dicPvpSpeedUpRate = new Dictionary<float, float>()
            {
                {GameSpeedLevel.Two,1f},
                {GameSpeedLevel.OneHalf ,1f},
                {GameSpeedLevel.One,1.5f},
            };
            dicTowerSpeedUpRate = new Dictionary<float, float>()
            {
                {GameSpeedLevel.One ,1f},
                {GameSpeedLevel.OneHalf ,1.3f},
                {GameSpeedLevel.Two,1.5f},
            };
            dicOtherSpeedUpRate = new Dictionary<float, float>()
            {
                {GameSpeedLevel.Two,1f},
                 {GameSpeedLevel.OneHalf ,1f},
                 {GameSpeedLevel.One,1.5f},
            };
            dicMineSpeedUpRate = new Dictionary<float, float>()
            {
                {GameSpeedLevel.One ,1f},
                {GameSpeedLevel.OneHalf ,1.2f},
                {GameSpeedLevel.Two,1.4f},
            };

            isAllowSpeedUp15x = true;
            gameSpeed = GameSpeedLevel.One;

            isAllowSpeedUp15x = true;
            isAllowSpeedUp20x = false;
        }

        /// <summary>
        /// Suffix that subclasses supply; it is appended to the player id to form the preference
        /// key.
        /// </summary>
        protected abstract string GetLocalSpeedUpKey();

        protected void OnInitSpeedUp()
        {
            // Prefixing the self id keeps saved speeds separate for each player on one device.
            localSpeedUpKey = BaseUtils.GetSelfId() + GetLocalSpeedUpKey();
            gameSpeed = GameSpeedLevel.One;
            // Only SetDefualtSpeedUpInner's restore and the three-step cycle in SwitchSpeedUp
            // consult this flag before choosing level Two.
            isAllowSpeedUp20x = Facade.GetProxy<ChargeProxy>().IsOpenSpeed2X();
        }

        /// <summary>
        /// Clears 2x permission; it comes back only when OnInitSpeedUp runs again.
        /// </summary>
        protected void OnResetSpeedUp()
        {
            this.gameSpeed = GameSpeedLevel.One;
            this.isAllowSpeedUp15x = true;
            this.isAllowSpeedUp20x = false;
        }

        protected void SwitchSpeedUp(Text lblSpeedup, Image imgSpeedup)
        {
            // Single mission, single tower and mine PvP cycle One → OneHalf → Two → One; without
            // 2x permission, OneHalf goes straight back to One.
            if (battleProxy.IsSingleMission() || battleProxy.IsSingleTower() || battleProxy.IsMinePvp())
            {
                if (gameSpeed == GameSpeedLevel.One)
                {
                    gameSpeed = GameSpeedLevel.OneHalf;
                }
                else if (gameSpeed == GameSpeedLevel.OneHalf)
                {
                    if (isAllowSpeedUp20x)
                    {
                        gameSpeed = GameSpeedLevel.Two;
                    }
                    else
                    {
                        gameSpeed = GameSpeedLevel.One;
                    }
                }
                else
                {
                    gameSpeed = GameSpeedLevel.One;
                }
            }
            else
            {
                // All other modes toggle between One and Two and do not read isAllowSpeedUp20x.
                if (gameSpeed == GameSpeedLevel.One)
                {
                    gameSpeed = GameSpeedLevel.Two;
                }
                else
                {
                    gameSpeed = GameSpeedLevel.One;
                }
            }


            // The rate starts from dicGameSpeed and is replaced by a mode table for anything but a
            // single mission, while the icon always comes from dicGameSpeed.
            var speedInfo = dicGameSpeed[gameSpeed];
            var speedUpRate = speedInfo.speedUpRate;
            var image = speedInfo.image;
            if (!battleProxy.IsSingleMission())
            {
                if (battleProxy.IsPvp())
                {
                    // Mine PvP is reached only when IsPvp is also true, and then the mine table
                    // takes precedence over the generic PvP table.
                    if (battleProxy.IsMinePvp())
                    {
                        speedUpRate = dicMineSpeedUpRate[gameSpeed];
                    }
                    else
                    {
                        speedUpRate = dicPvpSpeedUpRate[gameSpeed];
                    }
                }
                else if (battleProxy.IsSingleTower())
                {
                    speedUpRate = dicTowerSpeedUpRate[gameSpeed];
                }
                else
                {
                    speedUpRate = dicOtherSpeedUpRate[gameSpeed];
                }
            }
            // The same rate drives battle time and vertex animation playback, so the two stay in
            // step.
            BattleDefine.timeScale = speedUpRate;
            BattleDefine.vertexAnimationSpeed = speedUpRate;
            // Stores the level, not the rate, so a later restore maps it back through the tables.
            WxGameHelper.SetPrefsFloat(localSpeedUpKey, gameSpeed);
            // The label shows the level, e.g. "x1.5", not the applied rate.
            lblSpeedup.text = "x" + gameSpeed.ToString();
            imgSpeedup.SetSpriteSameAtlas(image);
            // battleCtrl is told last, after both BattleDefine values hold the new rate.
            battleCtrl.UpdateGameSpeed();
        }

        protected void SetDefualtSpeedUpInner(bool isOldChapter, Text lblSpeedup, Image imgSpeedup)
        {
            gameSpeed = GameSpeedLevel.One;
            // A default of 0 means nothing was saved yet, and it is handled like level One.
            var hasSetSpeedUp = WxGameHelper.GetPrefsFloat(localSpeedUpKey, 0f);
            PrintUtils.LogColorFormat("hasSetSpeedUp:{0}", hasSetSpeedUp);
            // A saved value that matches no branch, such as Two without 2x permission, leaves
            // gameSpeed at One from above.
            if (hasSetSpeedUp == 0 || hasSetSpeedUp == GameSpeedLevel.One)
            {
                gameSpeed = GameSpeedLevel.One;
            }
            else if (hasSetSpeedUp == GameSpeedLevel.OneHalf)
            {
                gameSpeed = GameSpeedLevel.OneHalf;
            }
            else if (hasSetSpeedUp == GameSpeedLevel.Two && isAllowSpeedUp20x)
            {
                gameSpeed = GameSpeedLevel.Two;
            }

            // When isOldChapter is false, the saved level is ignored and the battle starts at One.
            if (!isOldChapter)
            {
                gameSpeed = GameSpeedLevel.One;
            }

            var speedInfo = dicGameSpeed[gameSpeed];
            var speedUpRate = speedInfo.speedUpRate;
            var image = speedInfo.image;

            // Same mode-to-table choice as in SwitchSpeedUp; change the two together.
            if (!battleProxy.IsSingleMission())
            {
                if (battleProxy.IsPvp())
                {
                    if (battleProxy.IsMinePvp())
                    {
                        speedUpRate = dicMineSpeedUpRate[gameSpeed];
                    }
                    else
                    {
                        speedUpRate = dicPvpSpeedUpRate[gameSpeed];
                    }
                }
                else if (battleProxy.IsSingleTower())
                {
                    speedUpRate = dicTowerSpeedUpRate[gameSpeed];
                }
                else
                {
                    speedUpRate = dicOtherSpeedUpRate[gameSpeed];
                }
            }

            if (DebugUtils.IS_DEBUG)
            {
                PrintUtils.LogColorFormat(
                    "SetDefualtSpeedUp,isAllowSpeedUp15x:{0},isAllowSpeedUp20x:{1},gameSpeed:{2},speedUpRate:{3}",
                    this.isAllowSpeedUp15x, this.isAllowSpeedUp20x, gameSpeed, speedUpRate);
            }

            // Unlike SwitchSpeedUp, this path does not write the preference back.
            BattleDefine.timeScale = speedUpRate;
            BattleDefine.vertexAnimationSpeed = speedUpRate;
            lblSpeedup.text = "x" + gameSpeed.ToString();
            imgSpeedup.SetSpriteSameAtlas(image);
            battleCtrl.UpdateGameSpeed();
        }

        protected UIEffectLoader CreateEffectLoader(CreateUIEffectLoaderArgs eparams)
        {
            // The fields are copied into locals, so the callback captures their values at call
            // time, not later edits to eparams.
            var effectId = eparams.effectId;
            var parent = eparams.parent;
            var sortingOrder = eparams.sortingOrder;
            var pos = eparams.pos;
            var active = eparams.active;
            var addRectTransform = eparams.addRectTransform;
            var customLayer = eparams.customLayer;
            AssertExUtils.IsTrue(parent!=null,"CreateEffectLoader时parent不存在effectId.{0}", effectId);
            System.Action<GameObject> callback = (obj) =>
            {
                // Does nothing if the loaded object is Unity-null, e.g. destroyed before the load
                // finished.
                if (!BaseUtils.IsUnityNull(obj))
                {
                    if (customLayer)
                    {
                        BaseUtils.ChangeLayers(obj, KvData.Layer.customLayer3);
                    }
                    obj.SetParticleSystemUseUnscaledTime(true);
                    if (addRectTransform)
                    {
                        // Reuses an existing RectTransform or adds one, centres it and offsets it
                        // by pos.x and pos.y; pos.z is ignored on this branch.
                        var rect = obj.transform.GetComponent<RectTransform>();
                        if (!rect)
                        {
                            rect = obj.AddComponent<RectTransform>();
                        }
                        UIUtils.SetCenter(rect);
                        rect.SetAnchoredPosition(pos.x, pos.y);
                    }
                    else
                    {
                        obj.transform.SetLocalPosition(pos.x, pos.y, pos.z);
                    }
                    // -1 is the value that skips adding to the effect's sorting order.
                    if(sortingOrder!=-1)
                    {
                        UIUtils.AddEffectSortingOrder(obj, sortingOrder);
                    }
                }
            };

            var effectArgs = new UIEffectLoaderSetting();
            effectArgs.effectId = effectId;
            effectArgs.callback = callback;
            effectArgs.active = active;
            effectArgs.parent = parent;

            // Loading starts at once, and the caller receives the loader and must keep it to
            // release it later.
            var loader = new UIEffectLoader(effectArgs);
            loader.Load();
            return loader;
        }
    }
}
