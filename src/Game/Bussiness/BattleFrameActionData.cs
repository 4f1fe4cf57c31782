/*
 * Describes how each battle frame action is laid out and builds the typed action objects for those
 * actions. Field maps FrameAction keys to ordered lists of named elements, and each element is
 * tagged with a BinaryType. Every list starts with an Integer element named frameAction. The
 * Get... builders do not use that table. Each one fills a single action object, sets its
 * frameAction to the matching FrameAction value and copies its arguments into it, and a few of
 * them adjust values along the way. Field is built once when the class's static state initializes,
 * and no builder reads or changes it, so callers need no particular call order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace Game.Bussiness
{
    /// <summary>
    /// Holds no instance fields. Every member except GetMakeMainSkillAvailable is static, so only
    /// that builder needs an instance of this class.
    /// </summary>
    public class BattleFrameActionData
    {
        /// <summary>
        /// This table is public, static and mutable, so any code can add, replace or remove entries
        /// at run time, and every later reader sees the change. The collection initializer calls
        /// Add once per key. Listing the same FrameAction twice therefore throws ArgumentException
        /// during static initialization, which appears as a TypeInitializationException the first
        /// time the class is used. Element names are plain strings, so the compiler does not check
        /// them against the members the builders assign.
        /// </summary>
        public static Dictionary<BattleDefine.FrameAction, List<FrameActionElement>> Field = new Dictionary<BattleDefine.FrameAction, List<FrameActionElement>>
        {
            {
                BattleDefine.FrameAction.click_use_item,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // click_use_item has five Integer elements: frameAction, groupIndex,
                        // propId, selectGrid and propIndex. A List keeps insertion order, so each
                        // element's position in a list is fixed. Inserting or moving an element
                        // shifts the position of every element after it.
                        name = "frameAction",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "propId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "selectGrid",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "propIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                }
            },
            {
                BattleDefine.FrameAction.get_pvp_box,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // get_pvp_box has three Integers: frameAction, itemId and groupIndex.
                        // GetObatinPvpBoxData sets the same three members.
                        name = "frameAction",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "itemId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                }
            },
            {
                BattleDefine.FrameAction.use_pvp_box,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // use_pvp_box has three Integer identifiers followed by three Float
                        // coordinates. GetUsePvpBoxData fills the coordinates through an int cast,
                        // so the values it produces for them never have a fractional part. For
                        // example, a drag x of 3.7 arrives as 3.
                        name = "frameAction",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "itemId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "dragPosX",
                        type = BattleDefine.BinaryType.Float
                    },
                    new FrameActionElement()
                    {
                        name = "dragPosY",
                        type = BattleDefine.BinaryType.Float
                    },
                    new FrameActionElement()
                    {
                        name = "dragPosZ",
                        type = BattleDefine.BinaryType.Float
                    },
                }
            },
            {
                BattleDefine.FrameAction.use_pvp_face,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // use_pvp_face has three Integers: frameAction, faceId and groupIndex,
                        // which are the three members GetUsePvpFaceData assigns.
                        name = "frameAction",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "faceId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                }
            },
            {
                BattleDefine.FrameAction.draw_item,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // draw_item has the same names, types and order as get_pvp_box. Only the
                        // key tells the two apart.
                        name = "frameAction",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "itemId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                }
            },
            {
                BattleDefine.FrameAction.place_prop,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // place_prop has nine elements, identical in name, type and order to the
                        // place_role_integrate list below. Its two Booleans are in fifth and ninth
                        // position: isPlaceBattleing and isSuitableHeroStar.
                        name = "frameAction",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "grid",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "heroId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "isPlaceBattleing",
                        type = BattleDefine.BinaryType.Boolean
                    },
                    new FrameActionElement()
                    {
                        name = "drawSource",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "heroItemIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "step",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "isSuitableHeroStar",
                        type = BattleDefine.BinaryType.Boolean
                    },
                }
            },
            {
                BattleDefine.FrameAction.place_role_integrate,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // The op every draw sends (PlaceHeroById): the fields of place_role and its
                        // own heroItemIndex and isSuitableHeroStar.
                        name = "frameAction",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "grid",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "heroId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "isPlaceBattleing",
                        type = BattleDefine.BinaryType.Boolean
                    },
                    new FrameActionElement()
                    {
                        name = "drawSource",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "heroItemIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "step",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "isSuitableHeroStar",
                        type = BattleDefine.BinaryType.Boolean
                    },
                }
            },
            {
                BattleDefine.FrameAction.place_role,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // place_role is the place_role_integrate list without heroItemIndex and
                        // isSuitableHeroStar. Because heroItemIndex is absent, step moves up to
                        // seventh position here, compared with eighth in the integrate list.
                        // GetPlaceRoleData fills these seven.
                        name = "frameAction",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "grid",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "heroId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "isPlaceBattleing",
                        type = BattleDefine.BinaryType.Boolean
                    },
                    new FrameActionElement()
                    {
                        name = "drawSource",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "step",
                        type = BattleDefine.BinaryType.Integer
                    },
                }
            },
            {
                BattleDefine.FrameAction.place_pk_role,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // place_pk_role has six elements: place_role's list with step removed.
                        // GetPlacePkRoleData likewise assigns no step.
                        name = "frameAction",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "grid",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "heroId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "isPlaceBattleing",
                        type = BattleDefine.BinaryType.Boolean
                    },
                    new FrameActionElement()
                    {
                        name = "drawSource",
                        type = BattleDefine.BinaryType.Integer
                    },
                }
            },
            {
                BattleDefine.FrameAction.upgrade_skill_level,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // upgrade_skill_level has five Integers, with groupIndex last, matching
                        // the last parameter of GetUpgradeSkillLevelData.
                        name = "frameAction",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "heroId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "skillId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "skillLevel",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                }
            },
            {
                BattleDefine.FrameAction.upgrade_hero,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // upgrade_hero has four Integers: frameAction, heroId, step and
                        // groupIndex. Its builder copies step without the 0-to-1 change the place
                        // builders apply.
                        name = "frameAction",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "heroId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "step",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                }
            },
            {
                BattleDefine.FrameAction.fall_step_hero,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // fall_step_hero has the same names, types and order as upgrade_hero. The
                        // two lists differ only in key, just as GetFallStepHeroData and
                        // GetUpgradeHeroData differ only in the FrameAction they set.
                        name = "frameAction",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "heroId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "step",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                }
            },
            {
                BattleDefine.FrameAction.create_opposite_unit,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // create_opposite_unit is the longest list at 24 elements. Only isMount
                        // and isSmallSummon are Boolean. isWoodenPile, finalDeltaX and finalDeltaZ
                        // are Integer, like the rest. GetCreateOppositeUnitData receives an object
                        // the caller has already filled and only sets frameAction on it.
                        name = "frameAction",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "round",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "gateId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "grid",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "baseId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "lineId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "gridIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "level",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "parentEntityId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "heroBaseId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "skillId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "skillLevel",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "step",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "finalDeltaX",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "finalDeltaZ",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "cloneMultValue",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "isMount",
                        type = BattleDefine.BinaryType.Boolean
                    },
                    new FrameActionElement()
                    {
                        name = "isSmallSummon",
                        type = BattleDefine.BinaryType.Boolean
                    },
                    new FrameActionElement()
                    {
                        name = "buffId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "buffValue",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "isWoodenPile",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "addCrystalGolemHp",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "addCrystalGolemAtk",
                        type = BattleDefine.BinaryType.Integer
                    },
                }
            },
            {
                BattleDefine.FrameAction.place_hero_moved,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // place_hero_moved has nine elements. heroId and the lastGrid pair
                        // describe the hero being moved, the selectGrid triple describes the
                        // destination and any hero on it, and the list ends with the Boolean
                        // allowExchange. Both step values are captured from BattleChessProxy when
                        // GetPlaceHeroMovedData runs.
                        name = "frameAction",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "heroId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "lastGrid",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "lastGridStep",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "selectGrid",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "selectGridHeroId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "selectGridStep",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "allowExchange",
                        type = BattleDefine.BinaryType.Boolean
                    },
                }
            },
            {
                BattleDefine.FrameAction.recall_hero,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // recall_hero has four Integers followed by three Booleans: isSell,
                        // notShowEffect and isRightRow. The builder defaults the last two to
                        // false.
                        name = "frameAction",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "heroId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "grid",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "isSell",
                        type = BattleDefine.BinaryType.Boolean
                    },
                    new FrameActionElement()
                    {
                        name = "notShowEffect",
                        type = BattleDefine.BinaryType.Boolean
                    },
                    new FrameActionElement()
                    {
                        name = "isRightRow",
                        type = BattleDefine.BinaryType.Boolean
                    },
                }
            },
            {
                BattleDefine.FrameAction.remove_hero_skill,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // remove_hero_skill has four Integers, ordered heroId, skillId, groupIndex
                        // after frameAction. The builder takes its parameters in a different
                        // order.
                        name = "frameAction",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "heroId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "skillId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                }
            },
            {
                BattleDefine.FrameAction.add_hero_skill,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // add_hero_skill spells its level element skillLev, while
                        // upgrade_skill_level uses skillLevel. Code that matches elements by name
                        // needs the exact string from each list.
                        name = "frameAction",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "heroId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "skillId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "skillLev",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                }
            },
            {
                BattleDefine.FrameAction.open_grid,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // open_grid has seven elements. isSpec is its only Boolean. rogueId and
                        // rogueIndex are filled with 0 when GetOpenGridData is called without
                        // them.
                        name = "frameAction",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "grid",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "gridOpenSp",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "isSpec",
                        type = BattleDefine.BinaryType.Boolean
                    },
                    new FrameActionElement()
                    {
                        name = "rogueId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "rogueIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                }
            },
            {
                BattleDefine.FrameAction.random_change_hero,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // random_change_hero has twelve elements. buffSpecialValue is Float and
                        // isIgnoreSelf is Boolean; all the others are Integer. Here unionId comes
                        // before heroId, while GetRandomChangeHero takes heroId as its
                        // second-to-last parameter.
                        name = "frameAction",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "unionId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "heroId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "grid",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "step",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "buffId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "buffSpecialType",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "buffSpecialValue",
                        type = BattleDefine.BinaryType.Float
                    },
                    new FrameActionElement()
                    {
                        name = "buffId2",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "drawSource",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "isIgnoreSelf",
                        type = BattleDefine.BinaryType.Boolean
                    },
                }
            },
            {
                BattleDefine.FrameAction.summon_monster,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // summon_monster has five Integers: frameAction, categoryType, groupIndex,
                        // baseId and num, all set by GetSummonMonsterData.
                        name = "frameAction",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "categoryType",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "baseId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "num",
                        type = BattleDefine.BinaryType.Integer
                    },
                }
            },
            {
                BattleDefine.FrameAction.change_sprint,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // change_sprint has four elements: an Integer categoryType and a Boolean
                        // isSprint after the usual two. GetSprintClickedData does not assign
                        // categoryType.
                        name = "frameAction",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "categoryType",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "isSprint",
                        type = BattleDefine.BinaryType.Boolean
                    },
                }
            },
            {
                BattleDefine.FrameAction.replace_hero_global,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // replace_hero_global has four Integers. The two role indexes identify the
                        // role being replaced and its replacement.
                        name = "frameAction",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "lastRoleIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "newRoleIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                }
            },
            {
                BattleDefine.FrameAction.manual_create_monster,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // manual_create_monster has four Integers, and its level element is named
                        // lev, as is the builder's member.
                        name = "frameAction",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "baseId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "lev",
                        type = BattleDefine.BinaryType.Integer
                    },
                }
            },
            {
                BattleDefine.FrameAction.end_single_prepare,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // end_single_prepare carries only frameAction, so the action's type is its
                        // whole content.
                        name = "frameAction",
                        type = BattleDefine.BinaryType.Integer
                    },
                }
            },
            {
                BattleDefine.FrameAction.assign_change_hero,
                new List<FrameActionElement>()
                {
                    new FrameActionElement()
                    {
                        // assign_change_hero has ten elements. buffSpecialValue is Float,
                        // isPlaceBattleing is the trailing Boolean, and the rest are Integer.
                        name = "frameAction",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "lastHeroUnitId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "targetHeroId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "targetStep",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "buffId",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "buffSpecialType",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "buffSpecialValue",
                        type = BattleDefine.BinaryType.Float
                    },
                    new FrameActionElement()
                    {
                        name = "buffId2",
                        type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "isPlaceBattleing",
                        type = BattleDefine.BinaryType.Boolean
                    }
                }
            },
            {
                BattleDefine.FrameAction.use_rogue,
                new List<FrameActionElement> {
                    new FrameActionElement()
                    {
                        // use_rogue has eight Integers. One element is named type, a plain string
                        // that is unrelated to the BattleDefine.BinaryType assigned beside it.
                        name = "frameAction", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "rogueId", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "rogueIndex", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "type", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "multipleSelectNum", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "selectIndex", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "useOldTreasureSelectRogue", type = BattleDefine.BinaryType.Integer
                    },
                }
            },
            {
                BattleDefine.FrameAction.use_strategy,
                new List<FrameActionElement> {
                    new FrameActionElement()
                    {
                        // use_strategy has three Integers: frameAction, defenseId and groupIndex.
                        name = "frameAction", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "defenseId", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex", type = BattleDefine.BinaryType.Integer
                    }
                }
            },
            {
                BattleDefine.FrameAction.refresh_rogue,
                new List<FrameActionElement> {
                    new FrameActionElement()
                    {
                        // refresh_rogue carries only frameAction. Unlike most lists, it has no
                        // groupIndex, and GetRefreshRogue sets none.
                        name = "frameAction", type = BattleDefine.BinaryType.Integer
                    }
                }
            },
            {
                BattleDefine.FrameAction.create_event,
                new List<FrameActionElement> {
                    new FrameActionElement()
                    {
                        // create_event has three Integers, with groupIndex placed before eventId.
                        name = "frameAction", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "eventId", type = BattleDefine.BinaryType.Integer
                    },
                }
            },
            {
                BattleDefine.FrameAction.next_multiple_rogue,
                new List<FrameActionElement> {
                    new FrameActionElement()
                    {
                        // next_multiple_rogue has three Integers. GetNextMultipleRogue defaults
                        // assignHeroId to 0.
                        name = "frameAction", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "assignHeroId", type = BattleDefine.BinaryType.Integer
                    },
                }
            },
            {
                BattleDefine.FrameAction.single_rogue,
                new List<FrameActionElement> {
                    new FrameActionElement()
                    {
                        // single_rogue has seven elements and is the only list here with a String
                        // element, desc. isMultiple is its Boolean. GetSingleRogue passes null for
                        // desc unless the caller supplies one.
                        name = "frameAction", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "heroId", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "num", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "star", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "isMultiple", type = BattleDefine.BinaryType.Boolean
                    },
                    new FrameActionElement()
                    {
                        name = "desc", type = BattleDefine.BinaryType.String
                    },
                }
            },
            {
                BattleDefine.FrameAction.draw_fetch_hero,
                new List<FrameActionElement> {
                    new FrameActionElement()
                    {
                        // draw_fetch_hero has two Integers: frameAction and groupIndex.
                        name = "frameAction", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex", type = BattleDefine.BinaryType.Integer
                    },
                }
            },
            {
                BattleDefine.FrameAction.sync_rogue_refresh_num,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // sync_rogue_refresh_num has three Integers, ending with num, which
                        // GetSyncRogueRefreshNum copies unchanged.
                        name = "frameAction", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "num", type = BattleDefine.BinaryType.Integer
                    },
                }
            },
            {
                BattleDefine.FrameAction.big_lottery,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // big_lottery has three Integers, ending with entityId.
                        name = "frameAction", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "entityId", type = BattleDefine.BinaryType.Integer
                    },
                }
            },
            {
                BattleDefine.FrameAction.use_pvp_rogue,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // use_pvp_rogue has four Integers: frameAction, groupIndex, round and
                        // rogueId.
                        name = "frameAction", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "round", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "rogueId", type = BattleDefine.BinaryType.Integer
                    },
                }
            },
            {
                BattleDefine.FrameAction.skill_random_change_hero,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // skill_random_change_hero has six Integers that reference entities and a
                        // skill by id.
                        name = "frameAction", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "relId", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "targetId", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "skillId", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "targetBuffId", type = BattleDefine.BinaryType.Integer
                    },
                }
            },
            {
                BattleDefine.FrameAction.use_mount,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // use_mount has three Integers: frameAction, groupIndex and mountId.
                        name = "frameAction", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "mountId", type = BattleDefine.BinaryType.Integer
                    },
                }
            },
            {
                BattleDefine.FrameAction.skill_select_target,
                new List<FrameActionElement>
                {
                    new FrameActionElement()
                    {
                        // skill_select_target has five Integers: the skill id, then two entity
                        // ids.
                        name = "frameAction", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "groupIndex", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "skillId", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "relEntityId", type = BattleDefine.BinaryType.Integer
                    },
                    new FrameActionElement()
                    {
                        name = "targetEntityId", type = BattleDefine.BinaryType.Integer
                    },
                }
            },
        };

        /// <summary>
        /// Builds a use_pvp_box action from an item id, the acting group and a drag position. This
        /// is the only builder that converts a Vector3.
        /// </summary>
        public static UseBoxFrameAction GetUsePvpBoxData(int itemId, int groupIndex, Vector3 _dragPos)
        {
            // The identifiers go in the initializer. The drag coordinates are filled in
            // afterwards, once the fallback point has been chosen.
            var data = new UseBoxFrameAction()
            {
                frameAction = BattleDefine.FrameAction.use_pvp_box,
                itemId = itemId,
                groupIndex = groupIndex,
            };
            // Unity's Vector3 == compares approximately, so a drag point extremely close to the
            // origin also takes the fallback. With Vector3.zero as input, the result is dragPos 0,
            // 0, 1 rather than all zeros.
            var pos = _dragPos == Vector3.zero ? new Vector3(0, 0, 1) : _dragPos;

            // The int cast truncates toward zero. A value of 2.9 becomes 2 and -2.9 becomes -2, so
            // any coordinate strictly between -1 and 1 ends up as 0.
            data.dragPosX = (int)pos.x;
            // y gets the same truncation. For example, a drag point of (4.6, -0.3, 7.2) yields 4,
            // 0 and 7 across the three lines.
            data.dragPosY = (int)pos.y;
            // z is truncated as well. With the fallback point it is the only coordinate that stays
            // nonzero, giving 1.
            data.dragPosZ = (int)pos.z;

            // A new object is created on every call, so callers can change the result without
            // affecting other actions.
            return data;
        }

        /// <summary>
        /// Builds a use_pvp_face action by copying faceId and groupIndex unchanged.
        /// </summary>
        public static UsePvpFaceFrameAction GetUsePvpFaceData(int faceId, int groupIndex)
        {
            return new UsePvpFaceFrameAction()
            {
                frameAction = BattleDefine.FrameAction.use_pvp_face,
                faceId = faceId,
                groupIndex = groupIndex
            };
        }

        /// <summary>
        /// Builds the action keyed get_pvp_box. The method's name and the FrameAction value it sets
        /// differ in wording.
        /// </summary>
        public static ObatinPvpBoxFrameAction GetObatinPvpBoxData(int itemId, int groupIndex)
        {
            return new ObatinPvpBoxFrameAction()
            {
                frameAction = BattleDefine.FrameAction.get_pvp_box,
                itemId = itemId,
                groupIndex = groupIndex
            };
        }

        /// <summary>
        /// Builds a place_role_integrate action covering all nine elements of its schema.
        /// drawSource is stored as the int value of the HeroSource enum. step and
        /// isSuitableHeroStar are optional and default to 0 and false.
        /// </summary>
        public static PlaceRoleIntegrateFrameAction GetPlaceRoleIntegrateData(int grid, int heroId,
            int groupIndex, bool isPlaceBattleing, BattleDefine.HeroSource drawSource, int heroItemIndex,
            int step = 0, bool isSuitableHeroStar = false)
        {
            // step 0 becomes 1, so omitting step produces 1. Any other value, including a negative
            // one, passes through: 3 stays 3 and -1 stays -1.
            return new PlaceRoleIntegrateFrameAction
            {
                frameAction = BattleDefine.FrameAction.place_role_integrate,
                grid = grid,
                heroId = heroId,
                groupIndex = groupIndex,
                isPlaceBattleing = isPlaceBattleing,
                drawSource = (int)drawSource,
                heroItemIndex = heroItemIndex,
                step = step == 0 ? 1 : step,
                isSuitableHeroStar = isSuitableHeroStar
            };
        }

        /// <summary>
        /// Returns a PlaceRoleIntegrateFrameAction keyed place_role, so the place builders share
        /// one class and differ only in frameAction and the members they fill. heroItemIndex and
        /// isSuitableHeroStar are not assigned, in line with the place_role list.
        /// </summary>
        public static PlaceRoleIntegrateFrameAction GetPlaceRoleData(int grid, int heroId,
            int groupIndex, bool isPlaceBattleing, BattleDefine.HeroSource drawSource, int step)
        {
            // step is required here but still normalized the same way: a 0 argument becomes 1.
            return new PlaceRoleIntegrateFrameAction
            {
                frameAction = BattleDefine.FrameAction.place_role,
                grid = grid,
                heroId = heroId,
                groupIndex = groupIndex,
                isPlaceBattleing = isPlaceBattleing,
                drawSource = (int)drawSource,
                step = step == 0 ? 1 : step
            };
        }

        /// <summary>
        /// Same class again, keyed place_pk_role. step is not assigned, so it keeps whatever value
        /// the class gives it when constructed.
        /// </summary>
        public static PlaceRoleIntegrateFrameAction GetPlacePkRoleData(int grid, int heroId,
            int groupIndex, bool isPlaceBattleing, BattleDefine.HeroSource drawSource)
        {
            return new PlaceRoleIntegrateFrameAction
            {
                frameAction = BattleDefine.FrameAction.place_pk_role,
                grid = grid,
                heroId = heroId,
                groupIndex = groupIndex,
                isPlaceBattleing = isPlaceBattleing,
                drawSource = (int)drawSource,
            };
        }

        /// <summary>
        /// Builds an upgrade_skill_level action. All four arguments are copied without checks.
        /// </summary>
        public static UpgradeSkillLevelFrameAction GetUpgradeSkillLevelData(int heroId, int skillId,
            int skillLevel, int groupIndex)
        {
            return new UpgradeSkillLevelFrameAction()
            {
                frameAction = BattleDefine.FrameAction.upgrade_skill_level,
                heroId = heroId,
                skillId = skillId,
                skillLevel = skillLevel,
                groupIndex = groupIndex,
            };
        }

        /// <summary>
        /// Builds upgrade_hero. step is copied as given, so 0 stays 0, unlike in
        /// GetPlaceRoleIntegrateData and GetPlaceRoleData.
        /// </summary>
        public static UpgradeHeroFrameAction GetUpgradeHeroData(int heroId, int step, int groupIndex)
        {
            return new UpgradeHeroFrameAction()
            {
                frameAction = BattleDefine.FrameAction.upgrade_hero,
                heroId = heroId,
                step = step,
                groupIndex = groupIndex
            };
        }

        /// <summary>
        /// Builds fall_step_hero with exactly the same parameters and members as
        /// GetUpgradeHeroData. Only the FrameAction differs.
        /// </summary>
        public static FallStepHeroFrameAction GetFallStepHeroData(int heroId, int step, int groupIndex)
        {
            return new FallStepHeroFrameAction()
            {
                frameAction = BattleDefine.FrameAction.fall_step_hero,
                heroId = heroId,
                step = step,
                groupIndex = groupIndex
            };
        }

        /// <summary>
        /// Does not create an object. It overwrites frameAction on the caller's instance and
        /// returns that same reference, so the caller's object is changed. A null argument throws
        /// NullReferenceException at the assignment.
        /// </summary>
        public static CreateOppositeUnitFrameAction GetCreateOppositeUnitData(CreateOppositeUnitFrameAction data)
        {
            data.frameAction = BattleDefine.FrameAction.create_opposite_unit;
            // Returning the argument lets calls be chained. The result and the input are the same
            // object.
            return data;
        }

        /// <summary>
        /// Builds create_mainui_manual_unit from an order, a base id, and start and end positions
        /// given only on X and Z as integers.
        /// </summary>
        public static CreateMainuiManualUnitFrameAction GetCreateMainUIManualUnit(int order, int baseId, int initPosX,
            int initPosZ, int endPosX, int endPosZ)
        {
            return new CreateMainuiManualUnitFrameAction
            {
                frameAction = BattleDefine.FrameAction.create_mainui_manual_unit,
                order = order,
                baseId = baseId,
                initPosX = initPosX,
                initPosZ = initPosZ,
                endPosX = endPosX,
                endPosZ = endPosZ,
            };
        }

        /// <summary>
        /// This is the only builder that reads game state. It asks BattleChessProxy for the current
        /// step of the hero being moved and of any hero on the target grid, so the result reflects
        /// the board at the moment of the call.
        /// </summary>
        public static PlaceHeroMovedFrameAction GetPlaceHeroMovedData(int lastGrid, int selectGrid, int lastGridHeroUnionId, int selectGridUnionHeroId, int groupIndex, bool allowExchange = false)
        {
            // Starts at 0 and stays 0 when the target grid has no hero to look up.
            int selectGridStep = 0;
            // The moved hero's step is always queried, with no check on lastGridHeroUnionId. What
            // GetHeroAttr does for an unknown id is up to the proxy.
            int lastGridStep = Facade.GetProxy<BattleChessProxy>().GetHeroAttr(lastGridHeroUnionId).step;
            // Only a positive id counts as a hero on the target grid. Passing 0 or a negative id
            // skips the lookup and leaves selectGridStep at 0.
            if (selectGridUnionHeroId > 0)
            {
                // The proxy is fetched through Facade again here instead of being reused from the
                // line above, so two calls to GetProxy may occur.
                selectGridStep = Facade.GetProxy<BattleChessProxy>().GetHeroAttr(selectGridUnionHeroId).step;
            }

            // Parameter names map onto differently named members. lastGridHeroUnionId goes into
            // heroId and selectGridUnionHeroId goes into selectGridHeroId.
            return new PlaceHeroMovedFrameAction()
            {
                frameAction = BattleDefine.FrameAction.place_hero_moved,
                heroId = lastGridHeroUnionId,
                lastGrid = lastGrid,
                lastGridStep = lastGridStep,
                selectGrid = selectGrid,
                selectGridHeroId = selectGridUnionHeroId,
                selectGridStep = selectGridStep,
                groupIndex = groupIndex,
                allowExchange = allowExchange
            };
        }

        /// <summary>
        /// Builds recall_hero. notShowEffect and isRightRow are optional and default to false,
        /// while isSell must be given.
        /// </summary>
        public static RecallHeroFrameAction GetRecallHeroData(int heroId, int grid, int groupIndex, bool isSell, bool notShowEffect = false, bool isRightRow = false)
        {
            return new RecallHeroFrameAction()
            {
                frameAction = BattleDefine.FrameAction.recall_hero,
                heroId = heroId,
                grid = grid,
                groupIndex = groupIndex,
                isSell = isSell,
                notShowEffect = notShowEffect,
                isRightRow = isRightRow
            };
        }

        /// <summary>
        /// Builds remove_hero_skill. The parameters come as heroId, groupIndex, skillId, but object
        /// initializers assign by member name, so parameter order does not affect the result.
        /// </summary>
        public static RemoveHeroSkillFrameAction GetRemoveSkillIntegrateData(int heroId, int groupIndex, int skillId)
        {
            return new RemoveHeroSkillFrameAction()
            {
                frameAction = BattleDefine.FrameAction.remove_hero_skill,
                heroId = heroId,
                skillId = skillId,
                groupIndex = groupIndex,
            };
        }

        /// <summary>
        /// Builds add_hero_skill, storing the level under skillLev. Callers must pass groupIndex
        /// second and skillId third. Since all four parameters are int, swapped arguments still
        /// compile.
        /// </summary>
        public static AddSkillIntegrateFrameAction GetAddSkillIntegrateData(int heroId, int groupIndex, int skillId, int skillLev)
        {
            return new AddSkillIntegrateFrameAction()
            {
                frameAction = BattleDefine.FrameAction.add_hero_skill,
                heroId = heroId,
                skillId = skillId,
                skillLev = skillLev,
                groupIndex = groupIndex,
            };
        }

        /// <summary>
        /// Builds open_grid. The rogue fields default to 0 when the grid is opened without a rogue.
        /// </summary>
        public static OpenGridFrameAction GetOpenGridData(int grid, int gridOpenSp, int groupIndex, bool isSpec, int rogueId = 0, int rogueIndex = 0)
        {
            return new OpenGridFrameAction()
            {
                frameAction = BattleDefine.FrameAction.open_grid,
                grid = grid,
                gridOpenSp = gridOpenSp,
                groupIndex = groupIndex,
                isSpec = isSpec,
                rogueId = rogueId,
                rogueIndex = rogueIndex
            };
        }

        /// <summary>
        /// Instance method, unlike every other builder here, so it can be called only on a
        /// BattleFrameActionData object. It sets heroId, groupIndex and a Boolean flag under
        /// make_main_skill_available.
        /// </summary>
        public MakeMainSkillAvailableFrameAction GetMakeMainSkillAvailable(int heroId, int groupIndex, bool flag)
        {
            return new MakeMainSkillAvailableFrameAction()
            {
                frameAction = BattleDefine.FrameAction.make_main_skill_available,
                heroId = heroId,
                flag = flag,
                groupIndex = groupIndex
            };
        }

        /// <summary>
        /// Builds random_change_hero. Its parameter list mixes ten value parameters, mostly ints,
        /// in an order different from the schema, with heroId near the end, so ints passed in the
        /// wrong position still compile. buffSpecialValue is taken as an int, so this builder only
        /// passes whole numbers for it.
        /// </summary>
        public static RandomChangeHeroFrameAction GetRandomChangeHero(int unionId, int step, int grid, int groupIndex,
            BattleDefine.HeroSource drawSource, int buffId, int buffSpecialType, int buffSpecialValue, int buffId2, int heroId, bool isIgnoreSelf)
        {
            return new RandomChangeHeroFrameAction()
            {
                frameAction = BattleDefine.FrameAction.random_change_hero,
                unionId = unionId,
                heroId = heroId,
                grid = grid,
                step = step,
                groupIndex = groupIndex,
                drawSource = (int)drawSource,
                buffId = buffId,
                buffSpecialType = buffSpecialType,
                buffSpecialValue = buffSpecialValue,
                buffId2 = buffId2,
                isIgnoreSelf = isIgnoreSelf
            };
        }

        /// <summary>
        /// Builds summon_monster from the group, a category type, a base id and a count, all copied
        /// unchanged.
        /// </summary>
        public static SummonMonsterFrameAction GetSummonMonsterData(int groupIndex, int categoryType, int baseId, int num)
        {
            return new SummonMonsterFrameAction()
            {
                frameAction = BattleDefine.FrameAction.summon_monster,
                categoryType = categoryType,
                groupIndex = groupIndex,
                baseId = baseId,
                num = num
            };
        }

        /// <summary>
        /// Builds change_sprint from groupIndex and the isSprint toggle. categoryType is left
        /// unassigned.
        /// </summary>
        public static SprintClickedFrameAction GetSprintClickedData(int groupIndex, bool isSprint)
        {
            return new SprintClickedFrameAction()
            {
                frameAction = BattleDefine.FrameAction.change_sprint,
                groupIndex = groupIndex,
                isSprint = isSprint
            };
        }

        /// <summary>
        /// Builds replace_hero_global from the group and the old and new role indexes.
        /// </summary>
        public static ReplaceHeroGlobalFrameAction GetReplaceHeroGlobalData(int groupIndex, int lastRoleIndex,
            int newRoleIndex)
        {
            return new ReplaceHeroGlobalFrameAction
            {
                frameAction = BattleDefine.FrameAction.replace_hero_global,
                groupIndex = groupIndex,
                lastRoleIndex = lastRoleIndex,
                newRoleIndex = newRoleIndex,
            };
        }

        /// <summary>
        /// Builds manual_create_monster. The level goes into lev unchanged.
        /// </summary>
        public static ManualCreateMonsterFrameAction GetManualCreateMonsterData(int groupIndex, int baseId, int lev)
        {
            return new ManualCreateMonsterFrameAction
            {
                frameAction = BattleDefine.FrameAction.manual_create_monster,
                groupIndex = groupIndex,
                baseId = baseId,
                lev = lev,
            };
        }

        /// <summary>
        /// Builds end_single_prepare, which needs no arguments because the action carries only its
        /// own type.
        /// </summary>
        public static EndSinglePrepareFrameAction GetEndSinglePrepareData()
        {
            return new EndSinglePrepareFrameAction
            {
                frameAction = BattleDefine.FrameAction.end_single_prepare
            };
        }

        /// <summary>
        /// Builds assign_change_hero. Like GetRandomChangeHero, it takes buffSpecialValue as an
        /// int, and it has several consecutive int parameters whose order callers must keep.
        /// </summary>
        public static AssignChangeHeroFrameAction GetAssignChangeHero(int groupIndex, int lastHeroUnitId,
            int targetHeroId, int targetStep, int buffId, int buffSpecialType, int buffSpecialValue, int buffId2,
           bool isPlaceBattleing)
        {
            return new AssignChangeHeroFrameAction
            {
                frameAction = BattleDefine.FrameAction.assign_change_hero,
                groupIndex = groupIndex,
                lastHeroUnitId = lastHeroUnitId,
                targetHeroId = targetHeroId,
                targetStep = targetStep,
                buffId = buffId,
                buffSpecialType = buffSpecialType,
                buffSpecialValue = buffSpecialValue,
                buffId2 = buffId2,
                isPlaceBattleing = isPlaceBattleing
            };
        }

        /// <summary>
        /// Builds use_rogue. Every parameter after groupIndex is optional and defaults to 0.
        /// </summary>
        public static UseRogueFrameAction GetUseRogue(int rogueId, int rogueIndex, int groupIndex,
            int type = 0, int multipleSelectNum = 0, int selectIndex = 0, int useOldTreasureSelectRogue = 0)
        {
            // type 0 becomes 1, so omitting type gives 1, while type 2 stays 2. The other optional
            // values stay 0 when omitted.
            return new UseRogueFrameAction
            {
                frameAction = BattleDefine.FrameAction.use_rogue,
                rogueId = rogueId,
                rogueIndex = rogueIndex,
                groupIndex = groupIndex,
                type = type == 0 ? 1 : type,
                multipleSelectNum = multipleSelectNum,
                selectIndex = selectIndex,
                useOldTreasureSelectRogue = useOldTreasureSelectRogue
            };
        }

        /// <summary>
        /// Builds use_strategy from a defense id and the group.
        /// </summary>
        public static UseStrategyFrameAction GetUseStrategy(int defenseId, int groupIndex)
        {
            return new UseStrategyFrameAction
            {
                frameAction = BattleDefine.FrameAction.use_strategy,
                defenseId = defenseId,
                groupIndex = groupIndex
            };
        }

        /// <summary>
        /// Builds refresh_rogue with only frameAction set, which matches its one-element schema.
        /// </summary>
        public static RefreshRogueFrameAction GetRefreshRogue()
        {
            return new RefreshRogueFrameAction
            {
                frameAction = BattleDefine.FrameAction.refresh_rogue,
            };
        }

        /// <summary>
        /// Builds create_event. The parameters come as eventId then groupIndex, and both are copied
        /// unchanged.
        /// </summary>
        public static CreateEventFrameAction GetCreateEvent(int eventId, int groupIndex)
        {
            return new CreateEventFrameAction
            {
                frameAction = BattleDefine.FrameAction.create_event,
                eventId = eventId,
                groupIndex = groupIndex
            };
        }

        /// <summary>
        /// Builds single_rogue. groupIndex is required and checked. heroId, num and star default to
        /// 0, isMultiple to false and desc to null.
        /// </summary>
        public static SingleRogueFrameAction GetSingleRogue(int groupIndex, int heroId = 0, int num = 0, int star = 0, bool isMultiple = false, string desc = null)
        {
            // Requires groupIndex to be greater than 0, so 0, the usual "not set" value, and
            // negative values fail the check. The message says groupIndex must be passed and be
            // greater than 0. What a failed check does depends on AssertExUtils.
            AssertExUtils.IsTrue(groupIndex > 0, "必须要传入groupIndex且大于0");

            // desc is stored as given, null included.
            return new SingleRogueFrameAction
            {
                frameAction = BattleDefine.FrameAction.single_rogue,
                groupIndex = groupIndex,
                heroId = heroId,
                num = num,
                star = star,
                isMultiple = isMultiple,
                desc = desc
            };
        }

        /// <summary>
        /// Builds next_multiple_rogue. assignHeroId defaults to 0 when no hero is assigned.
        /// </summary>
        public static NextMultipleRogueFrameAction GetNextMultipleRogue(int groupIndex, int assignHeroId = 0)
        {
            // Same groupIndex check as in GetSingleRogue, so the group must be positive here too.
            AssertExUtils.IsTrue(groupIndex > 0, "必须要传入groupIndex且大于0");

            return new NextMultipleRogueFrameAction
            {
                frameAction = BattleDefine.FrameAction.next_multiple_rogue,
                groupIndex = groupIndex,
                assignHeroId = assignHeroId

            };
        }

        /// <summary>
        /// Builds draw_fetch_hero, which carries only the group besides its type.
        /// </summary>
        public static DrawFetchHeroFrameAction GetDrawFetchHero(int groupIndex)
        {
            return new DrawFetchHeroFrameAction
            {
                frameAction = BattleDefine.FrameAction.draw_fetch_hero,
                groupIndex = groupIndex
            };
        }

        /// <summary>
        /// Builds sync_rogue_refresh_num, copying num unchanged.
        /// </summary>
        public static SyncRogueRefreshNumFrameAction GetSyncRogueRefreshNum(int groupIndex, int num)
        {
            return new SyncRogueRefreshNumFrameAction
            {
                frameAction = BattleDefine.FrameAction.sync_rogue_refresh_num,
                groupIndex = groupIndex,
                num = num
            };
        }

        /// <summary>
        /// Builds big_lottery from the group and an entity id.
        /// </summary>
        public static BigLotteryFrameAction GetBigLottery(int groupIndex, int entityId)
        {
            return new BigLotteryFrameAction
            {
                frameAction = BattleDefine.FrameAction.big_lottery,
                groupIndex = groupIndex,
                entityId = entityId
            };
        }

        /// <summary>
        /// Builds use_pvp_rogue from the group, a round number and a rogue id, all copied as given.
        /// </summary>
        public static UsePvpRogueFrameAction GetUsePvpRogue(int groupIndex, int round, int rogueId)
        {
            return new UsePvpRogueFrameAction
            {
                frameAction = BattleDefine.FrameAction.use_pvp_rogue,
                groupIndex = groupIndex,
                round = round,
                rogueId = rogueId
            };
        }

        /// <summary>
        /// Builds skill_random_change_hero. Five int parameters are copied by name into members of
        /// the same names.
        /// </summary>
        public static SkillRandomChangeHeroFrameAction GetSkillRandomChangeHero(int groupIndex, int relId, int targetId, int skillId, int targetBuffId)
        {
            return new SkillRandomChangeHeroFrameAction
            {
                frameAction = BattleDefine.FrameAction.skill_random_change_hero,
                groupIndex = groupIndex,
                relId = relId,
                targetId = targetId,
                skillId = skillId,
                targetBuffId = targetBuffId
            };
        }

        /// <summary>
        /// Builds use_mount from the group and a mount id.
        /// </summary>
        public static UseMountFrameAction GetUseMount(int groupIndex, int mountId)
        {
            return new UseMountFrameAction
            {
                frameAction = BattleDefine.FrameAction.use_mount,
                groupIndex = groupIndex,
                mountId = mountId
            };
        }
    }
}
