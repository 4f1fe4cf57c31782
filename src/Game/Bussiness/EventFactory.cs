/*
 * Turns an event class name into a new event object. CreateEvent walks a chain of exact string
 * comparisons, and each branch constructs its class directly. Only when no branch matches does it
 * hand the name to Build, which resolves the type by reflection from the logic assembly under the
 * Game.Bussiness namespace. Callers reach the factory through the shared Instance because the
 * constructor is private. The names it recognises match the values of EventDefine.Index, and every
 * call yields a fresh object with nothing cached between calls.
 */
using Game.BussinessData;
using Game.Logic;

namespace Game.Bussiness
{
    public class EventFactory
    {
        /// <summary>
        /// Private, so the static Instance is the only object made here; the class keeps no fields
        /// of its own, so that instance serves purely as an access point.
        /// </summary>
        private EventFactory() { }

        /// <summary>
        /// Created when the type initializes; the field is not readonly, so assigning it elsewhere
        /// would swap the factory seen by every later caller.
        /// </summary>
        public static EventFactory Instance = new EventFactory();

        /// <summary>
        /// 创建事件对象。
        /// </summary>
        /// <returns></returns>
        public EventBase CreateEvent(string className)
        {
            // Stays null until a branch matches, and the null check after the chain is what sends
            // unmatched names to reflection, so each branch has to assign it.
            EventBase eventItem = null;

            // Tests use string equality, so spelling and case must match the class name exactly. A
            // null className matches no branch and reaches Build. The 73 branches are tried in
            // order, so UnitCreateEvent, the last one, is constructed only after 72 failed
            // comparisons.
            if (className == "KillUnitSpEvent")
            {
                eventItem = new KillUnitSpEvent();
            }
            else if (className == "ChangeMonsterAttrEvent")
            {
                eventItem = new ChangeMonsterAttrEvent();
            }
            else if (className == "UnitAddBuffEvent")
            {
                eventItem = new UnitAddBuffEvent();
            }
            else if (className == "UnitAddPassiveEvent")
            {
                eventItem = new UnitAddPassiveEvent();
            }
            else if (className == "CopCrazyBuffEvent")
            {
                eventItem = new CopCrazyBuffEvent();
            }
            else if (className == "UnitSetStateEvent")
            {
                eventItem = new UnitSetStateEvent();
            }
            else if (className == "RangeAddBuffEvent")
            {
                eventItem = new RangeAddBuffEvent();
            }
            else if (className == "RangeAddPasvEvent")
            {
                eventItem = new RangeAddPasvEvent();
            }
            else if (className == "PlaceHeroAddBuffEvent")
            {
                eventItem = new PlaceHeroAddBuffEvent();
            }
            else if (className == "StrategyPvpEvent")
            {
                eventItem = new StrategyPvpEvent();
            }
            else if (className == "StrategyBarrierEvent")
            {
                eventItem = new StrategyBarrierEvent();
            }
            else if (className == "SceneObjectStrategyEvent")
            {
                eventItem = new SceneObjectStrategyEvent();
            }
            else if (className == "RampartStrategyEvent")
            {
                eventItem = new RampartStrategyEvent();
            }
            else if (className == "GridEntityAddBuffEvent")
            {
                eventItem = new GridEntityAddBuffEvent();
            }
            else if (className == "EnterGridAddBuffEvent")
            {
                eventItem = new EnterGridAddBuffEvent();
            }
            else if (className == "InRangeAddBuffEvent")
            {
                eventItem = new InRangeAddBuffEvent();
            }
            else if (className == "KillSummonEvent")
            {
                eventItem = new KillSummonEvent();
            }
            else if (className == "MonsterNoticeEvent")
            {
                eventItem = new MonsterNoticeEvent();
            }
            else if (className == "ChangePkHeroAttrEvent")
            {
                eventItem = new ChangePkHeroAttrEvent();
            }
            else if (className == "KillUnitInGuideEvent")
            {
                eventItem = new KillUnitInGuideEvent();
            }
            else if (className == "FpsAdjustEvent")
            {
                eventItem = new FpsAdjustEvent();
            }
            else if (className == "CreateMonsterEvent")
            {
                eventItem = new CreateMonsterEvent();
            }
            else if (className == "CalHeroStarEvent")
            {
                eventItem = new CalHeroStarEvent();
            }
            else if (className == "CalHeroNumEvent")
            {
                // CalMaxHeroNumEvent, listed in EventDefine.Index right after CalHeroNumEvent, has
                // no branch in this chain, so that name always falls through to Build and its
                // reflection lookup.
                eventItem = new CalHeroNumEvent();
            }
            else if (className == "SameStarAffectOppositeEvent")
            {
                eventItem = new SameStarAffectOppositeEvent();
            }
            else if (className == "SameStarAffectSelfEvent")
            {
                eventItem = new SameStarAffectSelfEvent();
            }
            else if (className == "HeroConnectEvent")
            {
                eventItem = new HeroConnectEvent();
            }
            else if (className == "HeroAdjoinEvent")
            {
                eventItem = new HeroAdjoinEvent();
            }
            else if (className == "HeroConnectSummonEvent")
            {
                eventItem = new HeroConnectSummonEvent();
            }
            else if (className == "SummonDoorEvent")
            {
                eventItem = new SummonDoorEvent();
            }
            else if (className == "AroundRangeAddBuffEvent")
            {
                eventItem = new AroundRangeAddBuffEvent();
            }
            else if (className == "HeroGatherEnergyAttackEvent")
            {
                eventItem = new HeroGatherEnergyAttackEvent();
            }
            else if (className == "PlaceHeroEvent")
            {
                eventItem = new PlaceHeroEvent();
            }
            else if (className == "SetHammerNeedEnergyEvent")
            {
                eventItem = new SetHammerNeedEnergyEvent();
            }
            else if (className == "SetSpEvent")
            {
                eventItem = new SetSpEvent();
            }
            else if (className == "ChangeSpEvent")
            {
                eventItem = new ChangeSpEvent();
            }
            else if (className == "ChangeHpEvent")
            {
                eventItem = new ChangeHpEvent();
            }
            else if (className == "FieldHeroAddBuffEvent")
            {
                eventItem = new FieldHeroAddBuffEvent();
            }
            else if (className == "FieldMonsterAddBuffEvent")
            {
                eventItem = new FieldMonsterAddBuffEvent();
            }
            else if (className == "ChangeHammerEvent")
            {
                eventItem = new ChangeHammerEvent();
            }
            else if (className == "SetNextDrawChessSpEvent")
            {
                eventItem = new SetNextDrawChessSpEvent();
            }
            else if (className == "SetSpecArgEvent")
            {
                eventItem = new SetSpecArgEvent();
            }
            else if (className == "SettleBattleEvent")
            {
                eventItem = new SettleBattleEvent();
            }
            else if (className == "SetMonsterGateEvent")
            {
                eventItem = new SetMonsterGateEvent();
            }
            else if (className == "UseCardEvent")
            {
                eventItem = new UseCardEvent();
            }
            else if (className == "HeroAddBuffEvent")
            {
                eventItem = new HeroAddBuffEvent();
            }
            else if (className == "CondRelSkillEvent")
            {
                eventItem = new CondRelSkillEvent();
            }
            else if (className == "OpenGridNotLimitEvent")
            {
                eventItem = new OpenGridNotLimitEvent();
            }
            else if (className == "CreateStrategyEvent")
            {
                eventItem = new CreateStrategyEvent();
            }
            else if (className == "KillUnitEvent")
            {
                eventItem = new KillUnitEvent();
            }
            else if (className == "TriggerSkillEvent")
            {
                eventItem = new TriggerSkillEvent();
            }
            else if (className == "CondTriggerEvent")
            {
                eventItem = new CondTriggerEvent();
            }
            else if (className == "GetRogueEvent")
            {
                eventItem = new GetRogueEvent();
            }
            else if (className == "RoleStrategyAddBuffEvent")
            {
                eventItem = new RoleStrategyAddBuffEvent();
            }
            else if (className == "RoleStrategyAddPassiveEvent")
            {
                eventItem = new RoleStrategyAddPassiveEvent();
            }
            else if (className == "AddHeroSpecialAttributeEvent")
            {
                eventItem = new AddHeroSpecialAttributeEvent();
            }
            else if (className == "EnterGridChangeAttrEvent")
            {
                eventItem = new EnterGridChangeAttrEvent();
            }
            else if (className == "EnterGridHeroAddBuffEvent")
            {
                eventItem = new EnterGridHeroAddBuffEvent();
            }
            else if (className == "BaseLifeChangeEvent")
            {
                eventItem = new BaseLifeChangeEvent();
            }
            else if (className == "CreateVirtualComboHeroEvent")
            {
                eventItem = new CreateVirtualComboHeroEvent();
            }
            else if (className == "DmgTypeExtraEffectEvent")
            {
                eventItem = new DmgTypeExtraEffectEvent();
            }
            else if (className == "PvpForceToNextRoundEvent")
            {
                eventItem = new PvpForceToNextRoundEvent();
            }
            else if (className == "ReEnterMissionEvent")
            {
                eventItem = new ReEnterMissionEvent();
            }
            else if (className == "ChangeHeroMergeProbEvent")
            {
                eventItem = new ChangeHeroMergeProbEvent();
            }
            else if (className == "PvpRobotStrengthenEvent")
            {
                eventItem = new PvpRobotStrengthenEvent();
            }
            else if (className == "PlaceHeroChangeAttrEvent")
            {
                eventItem = new PlaceHeroChangeAttrEvent();
            }
            else if (className == "FixChangeLifeEvent")
            {
                eventItem = new FixChangeLifeEvent();
            }
            else if (className == "RampartStrategyRelEvent")
            {
                eventItem = new RampartStrategyRelEvent();
            }
            else if (className == "PlaceHeroAddPassiveEvent")
            {
                // This branch sits far from its Index neighbour PlaceHeroAddBuffEvent. Position in
                // the chain only changes how many comparisons run before the match, because no two
                // branches test the same name.
                eventItem = new PlaceHeroAddPassiveEvent();
            }
            else if (className == "InvincibleShieldEvent")
            {
                eventItem = new InvincibleShieldEvent();
            }
            else if (className == "PhoenixEvent")
            {
                eventItem = new PhoenixEvent();
            }
            else if (className == "UnitDieEvent")
            {
                eventItem = new UnitDieEvent();
            }
            else if (className == "UnitCreateEvent")
            {
                eventItem = new UnitCreateEvent();
            }

            
            // Reached with null only when no branch matched, so an explicit branch always takes
            // precedence over reflection for the same name. Reflection gives classes without a
            // branch a second way to be created.
            if (eventItem == null)
            {
                eventItem = Build(className);
            }

            // Returned exactly as the chain or Build produced it, with no further check here, so
            // callers get whatever the reflection lookup yields for a name it cannot resolve.
            return eventItem;
        }

        /// <summary>
        /// Prefixes the bare name with the namespace, so className must be a simple type name such
        /// as CalMaxHeroNumEvent. A qualified name would become Game.Bussiness.Game.Bussiness.X,
        /// and a null name becomes just the prefix through string concatenation.
        /// </summary>
        private EventBase Build(string className)
        {
            // GetClass finds the full name in the assembly marked AssemblyType.LOGIC, and
            // CreateInstance builds it with the result typed as EventBase.
            return ClassUtils.CreateInstance<EventBase>(ClassUtils.GetClass(AssemblyType.LOGIC,"Game.Bussiness."+className));
        }

    }
}
