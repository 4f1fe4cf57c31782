/*
 * Turns a battle value change into a floating combat number. AddFlyText picks a PoolKey from the
 * sign of the value, the text type and the damage display kind, builds the text, and hands it to
 * one of the static FlyTextManager instances on BattleDefine. CreateCommonNewText and
 * CreateCritNewText both give the text a random drift direction on a circle and clamp the scale
 * level to the manager's hudSettings. They differ only in the circle's radius and the constant
 * they pass on. ClearFlyTextMgr clears every manager AddFlyText can reach, plus the level-life
 * managers.
 */
namespace Game.Bussiness
{
    using System;
    using Game.Logic;
    using UnityEngine;
    public class FlyTextUtils
    {
        /// <summary>
        /// Internal routing key: each branch of AddFlyText's first if-chain sets exactly one, and
        /// the second chain maps it to a manager; the numeric values themselves are not used in
        /// this file.
        /// </summary>
        public enum PoolKey
        {
            heal_item = 0,
            base_item = 1,
            poison_item = 2,
            crit_item = 3,
            red_item = 4,
            poison_crit_item = 5,
            scale_base_item = 6,
            kill_item = 7,
            ice_item = 8,
            ice_crit_item = 9,
            dodge_item = 10,
            immune_dmg = 11,
            fire_item = 12,
            fire_crit_item = 13,
            absorb = 20,
        }

        /// <summary>
        /// Fixed text for dodge, kill and immune results, so those show this string instead of the
        /// amount.
        /// </summary>
        const string FLYTEXT_ONE = "1";
        const string FLYTEXT_P = "p";
        const string FLYTEXT_ADD = "+";
        /// <summary>
        /// Prefix for absorb text; the trailing spaces are part of the string that is shown.
        /// </summary>
        const string FLYTEXT_CRIT = "c   ";

        /// <summary>
        /// The sign of changeValue picks the path: positive is always heal whatever dmgShow says,
        /// zero shows a plain "0", and negative is split by dmgShow; the absorb text type is
        /// checked first and wins over all of them. Example: changeValue -1500 with dmgShow crit
        /// gives crit_item with text "p" plus the formatted 1500, and is drawn through
        /// CreateCritNewText on critDmgMgr. posBase plus the two offsets gives the start point;
        /// fontZ is passed through unchanged, and scaleLevel is changed only by the clamp in the
        /// create helpers.
        /// </summary>
        public static void AddFlyText(Int64 changeValue, int skillId, BattleDefine.DmgShow dmgShow, BattleDefine.FlyingTextScale flyTextScale, float offsetX, float offsetY, float fontZ, int scaleLevel, Vector3 posBase, int baseId, BattleDefine.FlyingText textType)
        {
            PoolKey poolKey;
            string text;
            bool isDontCreate = false;
            // Only blood text above normal scale sets this flag; every other text type leaves it
            // false.
            if (textType == BattleDefine.FlyingText.blood)
            {
                isDontCreate = flyTextScale > BattleDefine.FlyingTextScale.normal;
            }

            float x = posBase.x + offsetX;
            float y = posBase.y + offsetY;
            float z = 0;

            // Text is still created further down whatever this flag says; the flag only moves the
            // start point 60 units right and keeps z at 0 instead of taking the layer value.
            if (isDontCreate)
            {
                x = x + 60f;
            }
            else
            {
                z = BattleDefine.isFlyTextSpecLayer ? 3800 : 0; //调整飘字的优先级
            }

            if (textType == BattleDefine.FlyingText.absorb)
            {
                poolKey = PoolKey.absorb;
                // Uses the raw ToString rather than the thousands formatter, so a negative absorb
                // amount keeps its minus sign.
                text = FLYTEXT_CRIT + changeValue.ToString();
            }
            else if (changeValue > 0)
            {
                poolKey = PoolKey.heal_item;
                // The "+" is added here; the formatter receives the positive value as it is.
                text = "+" + StringUtils.ToNumberOfBattleFlyTextThousandEnd(changeValue);
            }
            else if (changeValue == 0)
            {
                poolKey = PoolKey.base_item;
                text = changeValue.ToString();
            }
            else
            {
                // Damage arrives negative and is shown without a sign; Math.Abs throws
                // OverflowException for Int64.MinValue.
                string str = StringUtils.ToNumberOfBattleFlyTextThousandEnd(Math.Abs(changeValue));
                if (dmgShow == BattleDefine.DmgShow.poison)
                {
                    poolKey = PoolKey.poison_item;
                    text = str;
                }
                else if (dmgShow == BattleDefine.DmgShow.ice)
                {
                    poolKey = PoolKey.ice_item;
                    text = str;
                }
                else if (dmgShow == BattleDefine.DmgShow.poisonCrit)
                {
                    poolKey = PoolKey.poison_crit_item;
                    text = "p" + str;
                }
                else if (dmgShow == BattleDefine.DmgShow.iceCrit)
                {
                    poolKey = PoolKey.ice_crit_item;
                    text = "p" + str;
                }
                else if (dmgShow == BattleDefine.DmgShow.crit)
                {
                    poolKey = PoolKey.crit_item;
                    text = "p" + str;
                }
                else if (dmgShow == BattleDefine.DmgShow.red || dmgShow == BattleDefine.DmgShow.fire)
                {
                    poolKey = PoolKey.red_item;
                    text = "p" + str;
                }
                else if (dmgShow == BattleDefine.DmgShow.fireCrit)
                {
                    poolKey = PoolKey.fire_crit_item;
                    text = "p" + str;
                }
                else if (dmgShow == BattleDefine.DmgShow.dodge)
                {
                    poolKey = PoolKey.dodge_item;
                    text = FLYTEXT_ONE;
                }
                else if (dmgShow == BattleDefine.DmgShow.kill)
                {
                    poolKey = PoolKey.kill_item;
                    text = FLYTEXT_ONE;
                }
                else if (dmgShow == BattleDefine.DmgShow.immune)
                {
                    poolKey = PoolKey.immune_dmg;
                    text = FLYTEXT_ONE;
                }
                else
                {
                    if (flyTextScale == BattleDefine.FlyingTextScale.normal)
                    {
                        poolKey = PoolKey.base_item;
                    }
                    else
                    {
                        poolKey = PoolKey.scale_base_item;
                    }
                    text = str;
                }
            }


            // Maps the key to its manager: crit, poison crit and ice crit go through
            // CreateCritNewText with its wider drift, while fire crit and all others use
            // CreateCommonNewText.
            if (poolKey == PoolKey.base_item)
            {
                CreateCommonNewText(BattleDefine.baseDmgMgr, text, x, y, z, fontZ, scaleLevel);
            }
            else if (poolKey == PoolKey.scale_base_item)
            {
                CreateCommonNewText(BattleDefine.baseDmgMgr, text, x, y, z, fontZ, scaleLevel);
            }
            else if (poolKey == PoolKey.crit_item)
            {
                CreateCritNewText(BattleDefine.critDmgMgr, text, x, y, z, fontZ, scaleLevel);
            }
            else if (poolKey == PoolKey.poison_item)
            {
                CreateCommonNewText(BattleDefine.poisonDmgMgr, text, x, y, z, fontZ, scaleLevel);
            }
            else if (poolKey == PoolKey.poison_crit_item)
            {
                CreateCritNewText(BattleDefine.poisonCritDmgMgr, text, x, y, z, fontZ, scaleLevel);
            }
            else if (poolKey == PoolKey.ice_crit_item)
            {
                CreateCritNewText(BattleDefine.iceCritDmgMgr, text, x, y, z, fontZ, scaleLevel);
            }
            else if (poolKey == PoolKey.heal_item)
            {
                CreateCommonNewText(BattleDefine.healMgr, text, x, y, z, fontZ, scaleLevel);
            }
            else if (poolKey == PoolKey.red_item || poolKey == PoolKey.fire_item)
            {
                CreateCommonNewText(BattleDefine.redDmgMgr, text, x, y, z, fontZ, scaleLevel);
            }
            else if (poolKey == PoolKey.fire_crit_item)
            {
                CreateCommonNewText(BattleDefine.fireCritDmgMgr, text, x, y, z, fontZ, scaleLevel);
            }
            else if (poolKey == PoolKey.kill_item)
            {
                CreateCommonNewText(BattleDefine.killDmgMgr, text, x, y, z, fontZ, scaleLevel);
            }
            else if (poolKey == PoolKey.ice_item)
            {
                CreateCommonNewText(BattleDefine.iceDmgMgr, text, x, y, z, fontZ, scaleLevel);
            }
            else if (poolKey == PoolKey.dodge_item)
            {
                CreateCommonNewText(BattleDefine.dodgeDmgMgr, text, x, y, z, fontZ, scaleLevel);
            }
            else if (poolKey == PoolKey.immune_dmg)
            {
                CreateCommonNewText(BattleDefine.immuneDmgMgr, text, x, y, z, fontZ, scaleLevel);
            }
            else if (poolKey == PoolKey.absorb)
            {
                CreateCommonNewText(BattleDefine.absorbMgr, text, x, y, z, fontZ, scaleLevel);
            }
            else
            {
                // A key without a branch above is logged and no text is shown.
                PrintUtils.LogErrorFormat("未知的poolKey:{0}", poolKey);
            }

        }
        /// <summary>
        /// Picks a drift vector of length 32: offsetX is an integer from 0 to 31 (Random.Range with
        /// ints excludes the maximum) and offsetY is the matching leg, e.g. offsetX 20 gives
        /// offsetY sqrt(1024 - 400) ≈ 24.98. Two independent coin flips then mirror each axis, so
        /// any of the four quadrants can occur.
        /// </summary>
        private static void CreateCommonNewText(ElteVex.FlyText.FlyTextManager dmgMgr, string text, float x, float y, float z, float fontZ, int scaleLevel)
        {
            int offsetX = UnityEngine.Random.Range(0, 32);
            float offsetY = Mathf.Sqrt(1024 - offsetX * offsetX);
            if (UnityEngine.Random.Range(0, 2) == 0) //50%的概率往左飘
            {
                offsetX = -offsetX;
            }

            if (UnityEngine.Random.Range(0, 2) == 0) //50%的概率往下飘
            {
                offsetY = -offsetY;
            }
            // A scaleLevel past the last hudSettings entry is clamped to it: with 3 entries,
            // scaleLevel 5 becomes 2. Negative values pass through unchanged.
            if (dmgMgr.hudSettings.Count <= scaleLevel)
            {
                scaleLevel = dmgMgr.hudSettings.Count - 1;
            }
            FlyTextBuilder.AddCommonFlyTextUIPos(dmgMgr, text, BattleDefine.emptyTextNode, x, y, z, offsetX, offsetY, fontZ, 0.48f, scaleLevel);
        }

        /// <summary>
        /// Clears all fly text managers; the level-life managers are not fed by AddFlyText in this
        /// file.
        /// </summary>
        public static void ClearFlyTextMgr()
        {
            BattleDefine.baseDmgMgr.ClearManagers();
            BattleDefine.critDmgMgr.ClearManagers();
            BattleDefine.poisonDmgMgr.ClearManagers();
            BattleDefine.poisonCritDmgMgr.ClearManagers();
            BattleDefine.iceCritDmgMgr.ClearManagers();
            BattleDefine.healMgr.ClearManagers();
            BattleDefine.redDmgMgr.ClearManagers();
            BattleDefine.fireCritDmgMgr.ClearManagers();
            BattleDefine.killDmgMgr.ClearManagers();
            BattleDefine.iceDmgMgr.ClearManagers();
            BattleDefine.dodgeDmgMgr.ClearManagers();
            BattleDefine.immuneDmgMgr.ClearManagers();
            BattleDefine.absorbMgr.ClearManagers();
            BattleDefine.fireCritDmgMgr.ClearManagers();
            BattleDefine.levelLifeImmuneMgr.ClearManagers();
            BattleDefine.enemyLevelLifeImmuneMgr.ClearManagers();
            BattleDefine.levelLifeMgr.ClearManagers();
            BattleDefine.levelLifeMgr.ClearManagers();
            BattleDefine.levelAddLifeMgr.ClearManagers();
            BattleDefine.enemyLevelLifeMgr.ClearManagers();
            BattleDefine.enemyLevelAddLifeMgr.ClearManagers();
        }

        /// <summary>
        /// Works like CreateCommonNewText except that the radius is 48 (offsetX 0 to 47, and 2304 =
        /// 48²) and 0.68f is passed where the common path passes 0.48f; e.g. offsetX 30 gives
        /// offsetY sqrt(2304 - 900) ≈ 37.47.
        /// </summary>
        static void CreateCritNewText(ElteVex.FlyText.FlyTextManager dmgMgr, string text, float x, float y, float z, float fontZ, int scaleLevel)
        {
            //数字飘去的随机角度，和总距离
            int offsetX = UnityEngine.Random.Range(0, 48);
            float offsetY = Mathf.Sqrt(2304 - offsetX * offsetX);

            if (UnityEngine.Random.Range(0, 2) == 0) //50%的概率往左飘
            {
                offsetX = -offsetX;
            }

            if (UnityEngine.Random.Range(0, 2) == 0) //50%的概率往下飘
            {
                offsetY = -offsetY;
            }
            if (dmgMgr.hudSettings.Count <= scaleLevel)
            {
                scaleLevel = dmgMgr.hudSettings.Count - 1;
            }
            FlyTextBuilder.AddCommonFlyTextUIPos(dmgMgr, text, BattleDefine.emptyTextNode, x, y, z, offsetX, offsetY, fontZ, 0.68f, scaleLevel);

        }
    }

}
