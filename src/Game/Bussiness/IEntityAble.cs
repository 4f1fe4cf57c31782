/*
 * Abstract contract every battle entity answers to: role and type queries, position and facing,
 * ids and group, state checks, bones and effects. Public fields hold shared runtime state such as
 * the current grid, several target and attacker ids, the initial position and a lasting time. Only
 * CanBeAttack has a default body, and it returns false, so an entity is untargetable unless a
 * subclass overrides it. effectScale starts at 1 and isValid at true; every other member is left
 * for subclasses to implement.
 */
namespace Game.Bussiness
{
    public abstract class IEntityAble : BaseClass
    {
        public int specHpLowEntityId;
        public int curGrid;
        public int firstAtkEntityId;
        public int mainTargetId;
        public int lastAtkEntityId;
        public int lastingTime;
        public int entityId;
        public int baseId;
        public int groupIndex;
        public BattleDefine.EntityType entityType;
        public BattleDefine.EntitySubType entitySubType;
        public VInt3 initPos;
        public int rampartLength;

        public float effectScale = 1f;
        public bool isValid = true;

        /// <summary>
        /// Subclasses must override this to become valid targets.
        /// </summary>
        public virtual bool CanBeAttack()
        {
            return false;
        }

        public abstract void OnCompleteClean();

        public abstract bool IsSupport();

        public abstract bool IsMage();

        public abstract bool IsWarlock();

        public abstract bool IsController();

        public abstract bool IsWarrior();

        public abstract bool IsSummon();

        public abstract bool IsArcher();

        public abstract bool IsHero();

        public abstract bool IsHeroSummonMonster();

        public abstract bool IsMonster();

        public abstract bool IsRoleStrategy();

        public abstract bool IsSummonUnit();

        public abstract bool IsStrategyUnit();

        public abstract bool IsConfigSummonMonster();

        public abstract bool IsSkillTree();

        public abstract bool IsRampartStrategyUnit();

        public abstract BattleDefine.EntityGroup GetGroup();

        public abstract VInt3 GetPos();

        public abstract VInt3 GetForward();

        public abstract void SetForward(int x, int y, int z);

        public abstract void SetForwardNormalize(int x, int y, int z);

        public abstract BattleDefine.EntityType GetEntityType();

        public abstract BattleDefine.EntitySubType GetEntitySubType();

        public abstract int GetEntityId();

        public abstract int GetBaseId();

        public abstract int GetGroupIndex();

        public abstract EntityData GetBaseEntityData();

        public abstract int GetStateInt(BattleDefine.EntityState state);

        public abstract UnityEngine.Vector3 GetForwardEulerAngles();

        public abstract void AddEffect(EffectBase effect);

        public abstract UnityEngine.Transform GetBone(BattleDefine.BoneNameToType boneType);

        public abstract bool IsState(BattleDefine.EntityState state);
    }
}
