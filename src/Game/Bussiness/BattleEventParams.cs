#pragma warning disable 1591
namespace Game.Bussiness
{
    /// <summary>
    /// Holds a relId and a targetId. Unlike every other class here it does not override Clear, so a
    /// call to Clear on it resolves to the implementation in BattleEventCallParam.
    /// </summary>
    public class BattleEventPreDieCallParam : BattleEventCallParam
    {
        /// <summary>
        /// Backing fields start at 0 on construction, so a fresh instance reports relId 0 and
        /// targetId 0 rather than null.
        /// </summary>
        private int _relId;
        private int _targetId;

        /// <summary>
        /// relId is a plain int in the base signature, so it has no null case and needs no
        /// unwrapping.
        /// </summary>
        public override int relId
        {
            get { return _relId; }
            set { _relId = value; }
        }
        /// <summary>
        /// The base declares targetId as int? while the value is stored as int. Reading wraps the
        /// field, so HasValue is always true; writing null throws from value.Value and leaves
        /// _targetId unchanged. For example, targetId = 7 reads back as 7, and targetId = null
        /// throws.
        /// </summary>
        public override int? targetId
        {
            get { return _targetId; }
            set { _targetId = value.Value; }
        }
    }
    /// <summary>
    /// Has the same two members as BattleEventPreDieCallParam, plus a Clear override that zeroes
    /// both.
    /// </summary>
    public class BattleEventSummonNormalDisappearCallParam : BattleEventCallParam
    {
        private int _relId;
        private int _targetId;

        public override int relId
        {
            get { return _relId; }
            set { _relId = value; }
        }
        public override int? targetId
        {
            get { return _targetId; }
            set { _targetId = value.Value; }
        }

        /// <summary>
        /// Assigning the literal 0 to targetId converts it to a non-null int?, so value.Value
        /// succeeds in the setter and stores 0.
        /// </summary>
        public override void Clear()
        {
            relId = 0;
            targetId = 0;
        }
    }
    /// <summary>
    /// Describes a created unit with id, baseId, groupIndex, entity type and grid. Only entityType
    /// is nullable in the base signature.
    /// </summary>
    public class BattleEventCreateUnitCallParam : BattleEventCallParam
    {
        private int _id;
        private int _baseId;
        private int _groupIndex;
        /// <summary>
        /// Held as the plain enum, so before any set it holds the enum's zero value, not null.
        /// </summary>
        private BattleDefine.EntityType _entityType;
        private int _grid;

        public override int id
        {
            get { return _id; }
            set { _id = value; }
        }
        public override int baseId
        {
            get { return _baseId; }
            set { _baseId = value; }
        }
        public override int groupIndex
        {
            get { return _groupIndex; }
            set { _groupIndex = value; }
        }
        /// <summary>
        /// Reading entityType never yields null. Writing null throws, so callers that mean "no
        /// type" must use a real enum value.
        /// </summary>
        public override BattleDefine.EntityType? entityType
        {
            get { return _entityType; }
            set { _entityType = value.Value; }
        }
        public override int grid
        {
            get { return _grid; }
            set { _grid = value; }
        }

        public override void Clear()
        {
            id = default(int);
            baseId = default(int);
            groupIndex = default(int);
            // default(BattleDefine.EntityType) is the enum's zero value. It converts implicitly to
            // a non-null EntityType? before the setter unwraps it.
            entityType = default(BattleDefine.EntityType);
            grid = default(int);
        }
    }
    /// <summary>
    /// Carries the crit damage of a skill hit. critDmgValue is an int here, unlike the long damage
    /// values used by the hit classes below, so it holds at most int.MaxValue (2147483647).
    /// </summary>
    public class BattleEventSkillCritDmgCallParam : BattleEventCallParam
    {
        private int _relId;
        private int _targetId;
        private int _critDmgValue;
        /// <summary>
        /// DmgType is stored as the plain enum behind a nullable override, so its zero value stands
        /// in until set.
        /// </summary>
        private BattleDefine.DmgType _dmgType;
        private int _skillId;

        public override int relId
        {
            get { return _relId; }
            set { _relId = value; }
        }
        public override int? targetId
        {
            get { return _targetId; }
            set { _targetId = value.Value; }
        }
        /// <summary>
        /// A long passed by a caller has to be cast to int before it reaches this setter, because
        /// the property type is int?.
        /// </summary>
        public override int? critDmgValue
        {
            get { return _critDmgValue; }
            set { _critDmgValue = value.Value; }
        }
        public override BattleDefine.DmgType? dmgType
        {
            get { return _dmgType; }
            set { _dmgType = value.Value; }
        }
        public override int skillId
        {
            get { return _skillId; }
            set { _skillId = value; }
        }

        public override void Clear()
        {
            relId = 0;
            targetId = 0;
            critDmgValue = 0;
            // The enum is reset to its zero value rather than to null, since the setter would
            // throw on null.
            dmgType = default(BattleDefine.DmgType);
            skillId = 0;
        }
    }
    /// <summary>
    /// atkId, targetId and dmgValue are all nullable on the base but stored plain, so each is 0
    /// until set and none of them can be set to null.
    /// </summary>
    public class BattleEventSkillHitDmgCallParam : BattleEventCallParam
    {
        private int _atkId;
        private int _targetId;
        private long _dmgValue;

        public override int? atkId
        {
            get { return _atkId; }
            set { _atkId = value.Value; }
        }
        public override int? targetId
        {
            get { return _targetId; }
            set { _targetId = value.Value; }
        }
        /// <summary>
        /// dmgValue is a long, so a value such as 3,000,000,000, above int.MaxValue, is stored
        /// without truncation.
        /// </summary>
        public override long? dmgValue
        {
            get { return _dmgValue; }
            set { _dmgValue = value.Value; }
        }

        public override void Clear()
        {
            atkId = 0;
            targetId = 0;
            // The int literal 0 widens to long and then to a non-null long? before it reaches the
            // setter.
            dmgValue = 0;
        }
    }
    /// <summary>
    /// The widest of the hit parameters. It holds attacker and target ids, damage, attack type, a
    /// HeroDmgType stored under the name factionDmgType, ballistic and directRelId.
    /// </summary>
    public class BattleEventEntityBeHitCallParam : BattleEventCallParam
    {
        private int _atkId;
        private int _targetId;
        private long _dmgValue;
        private BattleDefine.AtkType _atkType;
        /// <summary>
        /// The field and property are named factionDmgType, but the stored type is
        /// BattleDefine.HeroDmgType. Callers use the name; comparisons must use HeroDmgType values.
        /// </summary>
        private BattleDefine.HeroDmgType _factionDmgType;
        private int _ballistic;
        private int _directRelId;

        public override int? atkId
        {
            get { return _atkId; }
            set { _atkId = value.Value; }
        }
        public override int? targetId
        {
            get { return _targetId; }
            set { _targetId = value.Value; }
        }
        public override long? dmgValue
        {
            get { return _dmgValue; }
            set { _dmgValue = value.Value; }
        }
        public override BattleDefine.AtkType? atkType
        {
            get { return _atkType; }
            set { _atkType = value.Value; }
        }
        public override BattleDefine.HeroDmgType? factionDmgType
        {
            get { return _factionDmgType; }
            set { _factionDmgType = value.Value; }
        }
        /// <summary>
        /// ballistic is nullable in the base signature like the ids above it, so assigning null
        /// throws here as well.
        /// </summary>
        public override int? ballistic
        {
            get { return _ballistic; }
            set { _ballistic = value.Value; }
        }
        /// <summary>
        /// directRelId overrides as a plain int. Because an override must match its base type, the
        /// base declares this one non-nullable, unlike atkId and targetId.
        /// </summary>
        public override int directRelId
        {
            get { return _directRelId; }
            set { _directRelId = value; }
        }

        /// <summary>
        /// Resets all seven properties. Both enums go back to their zero value instead of null,
        /// since null would throw in their setters.
        /// </summary>
        public override void Clear()
        {
            atkId = 0;
            targetId = 0;
            dmgValue = 0;
            atkType = default(BattleDefine.AtkType);
            factionDmgType = default(BattleDefine.HeroDmgType);
            ballistic = 0;
            directRelId = default(int);
        }
    }
    /// <summary>
    /// Records a hero placed on a grid with id, baseId, grid and groupIndex, together with
    /// oldBaseId, oldHeroId and drawSource.
    /// </summary>
    public class BattleEventPlaceHeroCallParam : BattleEventCallParam
    {
        private int _id;
        private int _baseId;
        private int _grid;
        private int _groupIndex;
        private int _oldBaseId;
        private int _oldHeroId;
        /// <summary>
        /// drawSource is held as a plain HeroSource behind a nullable override.
        /// </summary>
        private BattleDefine.HeroSource _drawSource;

        public override int id
        {
            get { return _id; }
            set { _id = value; }
        }
        public override int baseId
        {
            get { return _baseId; }
            set { _baseId = value; }
        }
        public override int grid
        {
            get { return _grid; }
            set { _grid = value; }
        }
        public override int groupIndex
        {
            get { return _groupIndex; }
            set { _groupIndex = value; }
        }
        /// <summary>
        /// oldBaseId and oldHeroId read as 0 rather than null when never set. A caller therefore
        /// cannot tell "not set" from an explicit 0 by checking HasValue.
        /// </summary>
        public override int? oldBaseId
        {
            get { return _oldBaseId; }
            set { _oldBaseId = value.Value; }
        }
        public override int? oldHeroId
        {
            get { return _oldHeroId; }
            set { _oldHeroId = value.Value; }
        }
        public override BattleDefine.HeroSource? drawSource
        {
            get { return _drawSource; }
            set { _drawSource = value.Value; }
        }

        /// <summary>
        /// drawSource returns to the HeroSource zero value. The two old ids return to 0 as non-null
        /// values.
        /// </summary>
        public override void Clear()
        {
            id = 0;
            baseId = 0;
            grid = 0;
            groupIndex = 0;
            oldBaseId = 0;
            oldHeroId = 0;
            drawSource = default(BattleDefine.HeroSource);
        }
    }
    /// <summary>
    /// Has the same id, baseId, grid and groupIndex members as BattleEventPlaceHeroCallParam,
    /// without the old ids or drawSource. All four are plain ints.
    /// </summary>
    public class BattleEventDrawHeroCallParam : BattleEventCallParam
    {
        private int _id;
        private int _baseId;
        private int _grid;
        private int _groupIndex;

        public override int id
        {
            get { return _id; }
            set { _id = value; }
        }
        public override int baseId
        {
            get { return _baseId; }
            set { _baseId = value; }
        }
        public override int grid
        {
            get { return _grid; }
            set { _grid = value; }
        }
        public override int groupIndex
        {
            get { return _groupIndex; }
            set { _groupIndex = value; }
        }

        public override void Clear()
        {
            id = 0;
            baseId = 0;
            grid = 0;
            groupIndex = 0;
        }
    }
    /// <summary>
    /// Carries only attacker and target ids. Both are nullable on the base and stored as int.
    /// </summary>
    public class BattleEventStrategyBeHitCallParam : BattleEventCallParam
    {
        private int _atkId;
        private int _targetId;

        public override int? atkId
        {
            get { return _atkId; }
            set { _atkId = value.Value; }
        }
        public override int? targetId
        {
            get { return _targetId; }
            set { _targetId = value.Value; }
        }

        public override void Clear()
        {
            atkId = 0;
            targetId = 0;
        }
    }
    /// <summary>
    /// Holds id and grid only. It has the same shape as BattleEventDeleteStrategyUnitCallParam
    /// below but is a separate type.
    /// </summary>
    public class BattleEventPlaceStrategyUnitCallParam : BattleEventCallParam
    {
        private int _id;
        private int _grid;

        public override int id
        {
            get { return _id; }
            set { _id = value; }
        }
        public override int grid
        {
            get { return _grid; }
            set { _grid = value; }
        }

        public override void Clear()
        {
            id = 0;
            grid = 0;
        }
    }
    /// <summary>
    /// Has the same two plain int members, id and grid, as BattleEventPlaceStrategyUnitCallParam.
    /// </summary>
    public class BattleEventDeleteStrategyUnitCallParam : BattleEventCallParam
    {
        private int _id;
        private int _grid;

        public override int id
        {
            get { return _id; }
            set { _id = value; }
        }
        public override int grid
        {
            get { return _grid; }
            set { _grid = value; }
        }

        public override void Clear()
        {
            id = 0;
            grid = 0;
        }
    }
    /// <summary>
    /// Carries a single grid value; Clear sets it back to 0.
    /// </summary>
    public class BattleEventGridBeStrategyBlockCallParam : BattleEventCallParam
    {
        private int _grid;

        public override int grid
        {
            get { return _grid; }
            set { _grid = value; }
        }

        public override void Clear()
        {
            grid = 0;
        }
    }
    /// <summary>
    /// Adds step to the id, grid, baseId and groupIndex members carried by the place and draw
    /// parameters. Every member is a plain int with no null case.
    /// </summary>
    public class BattleEventRemoveHeroCallParam : BattleEventCallParam
    {
        private int _id;
        private int _grid;
        private int _baseId;
        private int _groupIndex;
        private int _step;

        public override int id
        {
            get { return _id; }
            set { _id = value; }
        }
        public override int grid
        {
            get { return _grid; }
            set { _grid = value; }
        }
        public override int baseId
        {
            get { return _baseId; }
            set { _baseId = value; }
        }
        public override int groupIndex
        {
            get { return _groupIndex; }
            set { _groupIndex = value; }
        }
        public override int step
        {
            get { return _step; }
            set { _step = value; }
        }

        public override void Clear()
        {
            id = 0;
            grid = 0;
            baseId = 0;
            groupIndex = 0;
            step = 0;
        }
    }
    /// <summary>
    /// Carries just a grid, and so does BattleEventRemoveGridBlockCallParam below.
    /// </summary>
    public class BattleEventAddGridBlockCallParam : BattleEventCallParam
    {
        private int _grid;

        public override int grid
        {
            get { return _grid; }
            set { _grid = value; }
        }

        public override void Clear()
        {
            grid = 0;
        }
    }
    /// <summary>
    /// Same single grid member as BattleEventAddGridBlockCallParam.
    /// </summary>
    public class BattleEventRemoveGridBlockCallParam : BattleEventCallParam
    {
        private int _grid;

        public override int grid
        {
            get { return _grid; }
            set { _grid = value; }
        }

        public override void Clear()
        {
            grid = 0;
        }
    }
    /// <summary>
    /// Pairs id and grid with a GridAddType. The GridAddType is held as the plain enum behind a
    /// nullable override.
    /// </summary>
    public class BattleEventAddPlaceEntityCallParam : BattleEventCallParam
    {
        private int _id;
        private int _grid;
        private BattleDefine.GridAddType _type;

        public override int id
        {
            get { return _id; }
            set { _id = value; }
        }
        public override int grid
        {
            get { return _grid; }
            set { _grid = value; }
        }
        /// <summary>
        /// Reading type after construction gives the GridAddType zero value. Writing null throws
        /// rather than clearing it.
        /// </summary>
        public override BattleDefine.GridAddType? type
        {
            get { return _type; }
            set { _type = value.Value; }
        }

        public override void Clear()
        {
            id = 0;
            grid = 0;
            type = default(BattleDefine.GridAddType);
        }
    }
    /// <summary>
    /// Has the same id, grid and GridAddType members as BattleEventAddPlaceEntityCallParam.
    /// </summary>
    public class BattleEventRemovePlaceEntityCallParam : BattleEventCallParam
    {
        private int _id;
        private int _grid;
        private BattleDefine.GridAddType _type;

        public override int id
        {
            get { return _id; }
            set { _id = value; }
        }
        public override int grid
        {
            get { return _grid; }
            set { _grid = value; }
        }
        public override BattleDefine.GridAddType? type
        {
            get { return _type; }
            set { _type = value.Value; }
        }

        public override void Clear()
        {
            id = 0;
            grid = 0;
            type = default(BattleDefine.GridAddType);
        }
    }
    /// <summary>
    /// Has the same id, baseId and entityType as BattleEventCreateUnitCallParam, without groupIndex
    /// or grid.
    /// </summary>
    public class BattleEventRemoveEntityCallParam : BattleEventCallParam
    {
        private int _id;
        private int _baseId;
        private BattleDefine.EntityType _entityType;

        public override int id
        {
            get { return _id; }
            set { _id = value; }
        }
        public override int baseId
        {
            get { return _baseId; }
            set { _baseId = value; }
        }
        public override BattleDefine.EntityType? entityType
        {
            get { return _entityType; }
            set { _entityType = value.Value; }
        }

        public override void Clear()
        {
            // default(int) equals 0, so this resets exactly as the literal 0 does in the other
            // Clear methods.
            id = default(int);
            baseId = default(int);
            entityType = default(BattleDefine.EntityType);
        }
    }
    /// <summary>
    /// Holds two long values, srcValue and curValue, both non-nullable on the base. They are stored
    /// as given with no relation enforced, so srcValue 5 with curValue 3 is accepted as is.
    /// </summary>
    public class BattleEventChangeLevelInitLifeCallParam : BattleEventCallParam
    {
        private long _srcValue;
        private long _curValue;

        public override long srcValue
        {
            get { return _srcValue; }
            set { _srcValue = value; }
        }
        public override long curValue
        {
            get { return _curValue; }
            set { _curValue = value; }
        }

        public override void Clear()
        {
            srcValue = 0;
            curValue = 0;
        }
    }
    /// <summary>
    /// Has the same long pair as BattleEventChangeLevelInitLifeCallParam, kept in a separate type.
    /// </summary>
    public class BattleEventChangeCanPlaceHeroNumCallParam : BattleEventCallParam
    {
        private long _srcValue;
        private long _curValue;

        public override long srcValue
        {
            get { return _srcValue; }
            set { _srcValue = value; }
        }
        public override long curValue
        {
            get { return _curValue; }
            set { _curValue = value; }
        }

        public override void Clear()
        {
            srcValue = 0;
            curValue = 0;
        }
    }
    /// <summary>
    /// Adds relFrame, a plain int, to the relId, targetId and skillId trio.
    /// </summary>
    public class BattleEventSkillCritCallParam : BattleEventCallParam
    {
        private int _relId;
        private int _targetId;
        private int _skillId;
        private int _relFrame;

        public override int relId
        {
            get { return _relId; }
            set { _relId = value; }
        }
        public override int? targetId
        {
            get { return _targetId; }
            set { _targetId = value.Value; }
        }
        public override int skillId
        {
            get { return _skillId; }
            set { _skillId = value; }
        }
        public override int relFrame
        {
            get { return _relFrame; }
            set { _relFrame = value; }
        }

        public override void Clear()
        {
            relId = 0;
            targetId = 0;
            skillId = 0;
            relFrame = 0;
        }
    }
    /// <summary>
    /// Has the relId, targetId and skillId trio of BattleEventSkillCritCallParam, without relFrame.
    /// </summary>
    public class BattleEventSkillAtkAfterCallParam : BattleEventCallParam
    {
        private int _relId;
        private int _targetId;
        private int _skillId;

        public override int relId
        {
            get { return _relId; }
            set { _relId = value; }
        }
        public override int? targetId
        {
            get { return _targetId; }
            set { _targetId = value.Value; }
        }
        public override int skillId
        {
            get { return _skillId; }
            set { _skillId = value; }
        }

        public override void Clear()
        {
            relId = 0;
            targetId = 0;
            skillId = 0;
        }
    }
    /// <summary>
    /// Has the same three members as BattleEventSkillAtkAfterCallParam. Only targetId among them
    /// rejects null.
    /// </summary>
    public class BattleEventSkillCritAfterCallParam : BattleEventCallParam
    {
        private int _relId;
        private int _targetId;
        private int _skillId;

        public override int relId
        {
            get { return _relId; }
            set { _relId = value; }
        }
        public override int? targetId
        {
            get { return _targetId; }
            set { _targetId = value.Value; }
        }
        public override int skillId
        {
            get { return _skillId; }
            set { _skillId = value; }
        }

        public override void Clear()
        {
            relId = 0;
            targetId = 0;
            skillId = 0;
        }
    }
    /// <summary>
    /// Holds references as well as values: a VInt3 target position and an IEntityAble attacker. The
    /// properties store and return exactly the references they are given, with no copying in this
    /// class.
    /// </summary>
    public class BattleEventSkillSameCritCallParam : BattleEventCallParam
    {
        private int _relId;
        private VInt3 _targetPos;
        private int _skillId;
        private IEntityAble _atkEntity;

        public override int relId
        {
            get { return _relId; }
            set { _relId = value; }
        }
        /// <summary>
        /// targetPos is not unwrapped like the nullable value properties, so null can be assigned;
        /// Clear relies on this.
        /// </summary>
        public override VInt3 targetPos
        {
            get { return _targetPos; }
            set { _targetPos = value; }
        }
        public override int skillId
        {
            get { return _skillId; }
            set { _skillId = value; }
        }
        public override IEntityAble atkEntity
        {
            get { return _atkEntity; }
            set { _atkEntity = value; }
        }

        /// <summary>
        /// Setting targetPos and atkEntity to null removes this object's references to them. After
        /// Clear, code reading either property must handle null.
        /// </summary>
        public override void Clear()
        {
            relId = 0;
            targetPos = null;
            skillId = 0;
            atkEntity = null;
        }
    }
    /// <summary>
    /// Has the same four members as BattleEventSkillSameCritCallParam, including the two
    /// reference-typed ones that Clear nulls.
    /// </summary>
    public class BattleEventAtkEntitySameCritCallParam : BattleEventCallParam
    {
        private int _relId;
        private VInt3 _targetPos;
        private int _skillId;
        private IEntityAble _atkEntity;

        public override int relId
        {
            get { return _relId; }
            set { _relId = value; }
        }
        public override VInt3 targetPos
        {
            get { return _targetPos; }
            set { _targetPos = value; }
        }
        public override int skillId
        {
            get { return _skillId; }
            set { _skillId = value; }
        }
        public override IEntityAble atkEntity
        {
            get { return _atkEntity; }
            set { _atkEntity = value; }
        }

        public override void Clear()
        {
            relId = 0;
            targetPos = null;
            skillId = 0;
            atkEntity = null;
        }
    }
    /// <summary>
    /// Uses splitId in place of skillId. splitId is nullable on the base and stored as int, so
    /// assigning null to it throws, while targetPos and atkEntity accept null.
    /// </summary>
    public class BattleEventAtkEntitySplitCallParam : BattleEventCallParam
    {
        private int _relId;
        private VInt3 _targetPos;
        private int _splitId;
        private IEntityAble _atkEntity;

        public override int relId
        {
            get { return _relId; }
            set { _relId = value; }
        }
        public override VInt3 targetPos
        {
            get { return _targetPos; }
            set { _targetPos = value; }
        }
        public override int? splitId
        {
            get { return _splitId; }
            set { _splitId = value.Value; }
        }
        public override IEntityAble atkEntity
        {
            get { return _atkEntity; }
            set { _atkEntity = value; }
        }

        public override void Clear()
        {
            relId = 0;
            targetPos = null;
            splitId = 0;
            atkEntity = null;
        }
    }
    /// <summary>
    /// Carries relId, targetPos and atkEntity only; Clear zeroes relId and nulls the two
    /// references.
    /// </summary>
    public class BattleEventAtkEntityReboundCallParam : BattleEventCallParam
    {
        private int _relId;
        private VInt3 _targetPos;
        private IEntityAble _atkEntity;

        public override int relId
        {
            get { return _relId; }
            set { _relId = value; }
        }
        public override VInt3 targetPos
        {
            get { return _targetPos; }
            set { _targetPos = value; }
        }
        public override IEntityAble atkEntity
        {
            get { return _atkEntity; }
            set { _atkEntity = value; }
        }

        public override void Clear()
        {
            relId = 0;
            targetPos = null;
            atkEntity = null;
        }
    }
    /// <summary>
    /// transInfo is a SkillRelTransInfo reference. loopCount and loopMaxNum are nullable overrides
    /// held as int, and no check keeps loopCount within loopMaxNum: loopCount 4 with loopMaxNum 3
    /// is stored as is.
    /// </summary>
    public class BattleEventSkillTreeBeginLoopCallParam : BattleEventCallParam
    {
        private int _relId;
        private SkillRelTransInfo _transInfo;
        private int _skillId;
        private int _loopCount;
        private int _loopMaxNum;

        public override int relId
        {
            get { return _relId; }
            set { _relId = value; }
        }
        public override SkillRelTransInfo transInfo
        {
            get { return _transInfo; }
            set { _transInfo = value; }
        }
        public override int skillId
        {
            get { return _skillId; }
            set { _skillId = value; }
        }
        /// <summary>
        /// loopCount reads as 0, not null, before it is set. A null write throws from value.Value.
        /// </summary>
        public override int? loopCount
        {
            get { return _loopCount; }
            set { _loopCount = value.Value; }
        }
        public override int? loopMaxNum
        {
            get { return _loopMaxNum; }
            set { _loopMaxNum = value.Value; }
        }

        public override void Clear()
        {
            relId = 0;
            // transInfo is the only reference here and is set to null; the loop counters return to
            // non-null zeros.
            transInfo = null;
            skillId = 0;
            loopCount = 0;
            loopMaxNum = 0;
        }
    }
    /// <summary>
    /// Has the same five members as BattleEventSkillTreeBeginLoopCallParam, with the same null
    /// rules for each.
    /// </summary>
    public class BattleEventSkillTreeEndLoopCallParam : BattleEventCallParam
    {
        private int _relId;
        private SkillRelTransInfo _transInfo;
        private int _skillId;
        private int _loopCount;
        private int _loopMaxNum;

        public override int relId
        {
            get { return _relId; }
            set { _relId = value; }
        }
        public override SkillRelTransInfo transInfo
        {
            get { return _transInfo; }
            set { _transInfo = value; }
        }
        public override int skillId
        {
            get { return _skillId; }
            set { _skillId = value; }
        }
        public override int? loopCount
        {
            get { return _loopCount; }
            set { _loopCount = value.Value; }
        }
        public override int? loopMaxNum
        {
            get { return _loopMaxNum; }
            set { _loopMaxNum = value.Value; }
        }

        public override void Clear()
        {
            relId = 0;
            transInfo = null;
            skillId = 0;
            loopCount = 0;
            loopMaxNum = 0;
        }
    }
    /// <summary>
    /// Carries only a target id, nullable on the base and stored as int.
    /// </summary>
    public class BattleEventDoSkillDmgCritCallParam : BattleEventCallParam
    {
        private int _targetId;

        public override int? targetId
        {
            get { return _targetId; }
            set { _targetId = value.Value; }
        }

        public override void Clear()
        {
            targetId = 0;
        }
    }
    /// <summary>
    /// Carries the hit damage and how it is shown: relId, targetId, a long dmgValue, hitType, a
    /// BattleHitParam reference, dmgShow and dmgScaleLevel.
    /// </summary>
    public class BattleEventChangeHitDmgCallParam : BattleEventCallParam
    {
        private int _relId;
        private int _targetId;
        private long _dmgValue;
        private BattleDefine.HitType _hitType;
        private BattleHitParam _hitParams;
        private BattleDefine.DmgShow _dmgShow;
        private int _dmgScaleLevel;

        public override int relId
        {
            get { return _relId; }
            set { _relId = value; }
        }
        public override int? targetId
        {
            get { return _targetId; }
            set { _targetId = value.Value; }
        }
        public override long? dmgValue
        {
            get { return _dmgValue; }
            set { _dmgValue = value.Value; }
        }
        public override BattleDefine.HitType? hitType
        {
            get { return _hitType; }
            set { _hitType = value.Value; }
        }
        /// <summary>
        /// hitParams is passed through unchanged and accepts null, unlike the nullable value
        /// properties of this class, which throw on null.
        /// </summary>
        public override BattleHitParam hitParams
        {
            get { return _hitParams; }
            set { _hitParams = value; }
        }
        public override BattleDefine.DmgShow? dmgShow
        {
            get { return _dmgShow; }
            set { _dmgShow = value.Value; }
        }
        public override int? dmgScaleLevel
        {
            get { return _dmgScaleLevel; }
            set { _dmgScaleLevel = value.Value; }
        }

        /// <summary>
        /// Both enums return to their zero value and hitParams is set to null, so a read after
        /// Clear must handle null for hitParams only.
        /// </summary>
        public override void Clear()
        {
            relId = 0;
            targetId = 0;
            dmgValue = 0;
            hitType = default(BattleDefine.HitType);
            hitParams = null;
            dmgShow = default(BattleDefine.DmgShow);
            dmgScaleLevel = 0;
        }
    }
    /// <summary>
    /// Holds relId, targetId, a long dmgValue and a HeroDmgType, the same enum that
    /// BattleEventEntityBeHitCallParam stores as factionDmgType.
    /// </summary>
    public class BattleEventChangeTotalHitDmgCallParam : BattleEventCallParam
    {
        private int _relId;
        private int _targetId;
        private long _dmgValue;
        private BattleDefine.HeroDmgType _heroDmgType;

        public override int relId
        {
            get { return _relId; }
            set { _relId = value; }
        }
        public override int? targetId
        {
            get { return _targetId; }
            set { _targetId = value.Value; }
        }
        public override long? dmgValue
        {
            get { return _dmgValue; }
            set { _dmgValue = value.Value; }
        }
        public override BattleDefine.HeroDmgType? heroDmgType
        {
            get { return _heroDmgType; }
            set { _heroDmgType = value.Value; }
        }

        public override void Clear()
        {
            relId = 0;
            targetId = 0;
            dmgValue = 0;
            heroDmgType = default(BattleDefine.HeroDmgType);
        }
    }
    /// <summary>
    /// index and num are nullable overrides stored as int, and dmgValue is a long. No relation
    /// between index and num is enforced, so index 5 with num 3 is accepted.
    /// </summary>
    public class BattleEventShareDmgCallParam : BattleEventCallParam
    {
        private int _relId;
        private int _index;
        private long _dmgValue;
        private int _num;

        public override int relId
        {
            get { return _relId; }
            set { _relId = value; }
        }
        public override int? index
        {
            get { return _index; }
            set { _index = value.Value; }
        }
        public override long? dmgValue
        {
            get { return _dmgValue; }
            set { _dmgValue = value.Value; }
        }
        public override int? num
        {
            get { return _num; }
            set { _num = value.Value; }
        }

        public override void Clear()
        {
            relId = 0;
            index = 0;
            dmgValue = 0;
            num = 0;
        }
    }
    /// <summary>
    /// Pairs a target id with a distance dis. Both are stored as int behind nullable overrides, so
    /// negative values pass and only null throws.
    /// </summary>
    public class BattleEventMoveDisCallParam : BattleEventCallParam
    {
        private int _targetId;
        private int _dis;

        public override int? targetId
        {
            get { return _targetId; }
            set { _targetId = value.Value; }
        }
        public override int? dis
        {
            get { return _dis; }
            set { _dis = value.Value; }
        }

        public override void Clear()
        {
            targetId = 0;
            dis = 0;
        }
    }
    /// <summary>
    /// overlayNum is stored as given, including 0 or negative counts; only null is rejected, when
    /// value.Value throws.
    /// </summary>
    public class BattleEventBuffOverlayChangeCallParam : BattleEventCallParam
    {
        private int _buffId;
        private int _relId;
        private int _overlayNum;

        public override int? buffId
        {
            get { return _buffId; }
            set { _buffId = value.Value; }
        }
        public override int relId
        {
            get { return _relId; }
            set { _relId = value; }
        }
        public override int? overlayNum
        {
            get { return _overlayNum; }
            set { _overlayNum = value.Value; }
        }

        public override void Clear()
        {
            buffId = 0;
            relId = 0;
            overlayNum = 0;
        }
    }
    /// <summary>
    /// skillId is a plain int here while buffId is nullable, because each override must match the
    /// type the base declares for it.
    /// </summary>
    public class BattleEventCheckImmuneDmgCallParam : BattleEventCallParam
    {
        private int _atkId;
        private int _targetId;
        private int _skillId;
        private int _buffId;
        private BattleDefine.HeroDmgType _heroDmgType;

        public override int? atkId
        {
            get { return _atkId; }
            set { _atkId = value.Value; }
        }
        public override int? targetId
        {
            get { return _targetId; }
            set { _targetId = value.Value; }
        }
        public override int skillId
        {
            get { return _skillId; }
            set { _skillId = value; }
        }
        public override int? buffId
        {
            get { return _buffId; }
            set { _buffId = value.Value; }
        }
        public override BattleDefine.HeroDmgType? heroDmgType
        {
            get { return _heroDmgType; }
            set { _heroDmgType = value.Value; }
        }

        public override void Clear()
        {
            atkId = 0;
            targetId = 0;
            skillId = 0;
            buffId = 0;
            heroDmgType = default(BattleDefine.HeroDmgType);
        }
    }
    /// <summary>
    /// Identifies the hero by heroUnionId rather than id and pairs oldStep with newStep. isPlace is
    /// the only bool property in this file; drawSource is held as a plain HeroSource behind a
    /// nullable override.
    /// </summary>
    public class BattleEventChangeHeroStepCallParam : BattleEventCallParam
    {
        private int _heroUnionId;
        private int _groupIndex;
        private int _oldStep;
        private int _newStep;
        private bool _isPlace;
        private BattleDefine.HeroSource _drawSource;

        public override int heroUnionId
        {
            get { return _heroUnionId; }
            set { _heroUnionId = value; }
        }
        public override int groupIndex
        {
            get { return _groupIndex; }
            set { _groupIndex = value; }
        }
        public override int oldStep
        {
            get { return _oldStep; }
            set { _oldStep = value; }
        }
        public override int newStep
        {
            get { return _newStep; }
            set { _newStep = value; }
        }
        /// <summary>
        /// isPlace is a plain bool that is false on construction until assigned.
        /// </summary>
        public override bool isPlace
        {
            get { return _isPlace; }
            set { _isPlace = value; }
        }
        public override BattleDefine.HeroSource? drawSource
        {
            get { return _drawSource; }
            set { _drawSource = value.Value; }
        }

        /// <summary>
        /// isPlace is reset with default(bool), which is false.
        /// </summary>
        public override void Clear()
        {
            heroUnionId = 0;
            groupIndex = 0;
            oldStep = 0;
            newStep = 0;
            isPlace = default(bool);
        }
    }
    /// <summary>
    /// Holds only an id and a groupIndex, both plain ints; Clear zeroes both.
    /// </summary>
    public class BattleEventUnitEnterRangeCallParam : BattleEventCallParam
    {
        private int _id;
        private int _groupIndex;

        public override int id
        {
            get { return _id; }
            set { _id = value; }
        }
        public override int groupIndex
        {
            get { return _groupIndex; }
            set { _groupIndex = value; }
        }

        public override void Clear()
        {
            id = 0;
            groupIndex = 0;
        }
    }
}
