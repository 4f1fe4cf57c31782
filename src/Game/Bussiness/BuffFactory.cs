/*
 * Builds runtime buff objects from an integer buff type id through one shared BuffFactory
 * instance. CreateBuff picks a route with the private useFactory flag. When it is true, the id
 * goes to Build, a switch that constructs the matching class with new. Otherwise the id becomes a
 * class name through BuffDefine.Index, and ClassUtils creates the object by reflection from the
 * HotUpdate assembly. Build returns a new object per call and null for an id with no case, and
 * because the two routes accept different ids, the flag changes which ids work.
 */
using Game.Logic;

namespace Game.Bussiness
{
    /// <summary>
    /// buff工厂
    /// </summary>
    public class BuffFactory
    {
        /// <summary>
        /// The only instance, since the constructor is private, and callers reach CreateBuff
        /// through it. The field is public and not readonly, so it can be reassigned. The factory's
        /// only state is useFactory.
        /// </summary>
        public static BuffFactory Instance = new BuffFactory();

        /// <summary>
        /// Private, so no code outside BuffFactory can create a second instance. The field
        /// initializer has already run when this body sets useFactory, and both assign true.
        /// </summary>
        private BuffFactory()
        {
            useFactory = true;
        }

        /// <summary>
        /// Chooses the creation route in CreateBuff: true sends ids to Build, false to the
        /// name-based reflective path. Both assignments in this class set it to true.
        /// </summary>
        private bool useFactory = true;

        /// <summary>
        /// 创建buff
        /// </summary>
        /// <param name="buffType"></param>
        /// <returns></returns>
        public BuffBase CreateBuff(int buffType)
        {
            BuffBase buffBase = null;
            // With useFactory true, Build's result is returned directly. The Index lookup below is
            // not involved, so an unknown id yields null rather than an exception.
            if (useFactory)
            {
                return Build(buffType);
            }

            // On the reflective route, the Index indexer throws KeyNotFoundException for an id it
            // lacks, for example 41, even though Build has a case for it. For id 13 the name is
            // FrozenStateBuff.
            string strBuffType = BuffDefine.Index[buffType];

            // The name is qualified with the Game.Bussiness namespace, so id 13 looks up the type
            // Game.Bussiness.FrozenStateBuff in the HotUpdate assembly, and ClassUtils creates it
            // as a BuffBase. A class created this way has to sit in that namespace under exactly
            // its Index name.
            buffBase = ClassUtils.CreateInstance<BuffBase>(
                ClassUtils.GetClass(AssemblyType.HotUpdate, string.Format("Game.Bussiness.{0}", strBuffType)));


            return buffBase;
        }

        /// <summary>
        /// Maps each supported id to its concrete BuffBase subclass with new, giving a fresh object
        /// per call. The cases must be kept in step with BuffDefine.Index for the two routes to
        /// agree. Adding a buff type means adding a case here and an Index entry with the same
        /// class name.
        /// </summary>
        private BuffBase Build(int buffType)
        {
            // Stays null when no case matches. The switch has no default, so ids such as 26, 27,
            // 36 or any negative value come back as null, and callers must check for it.
            BuffBase buffBase = null;
            switch (buffType)
            {
                // Cases run from 0 to 25 without gaps, then skip to 28. Each id that
                // BuffDefine.Index also holds builds the class Index names for it.
                case 0:
                    buffBase = new AttrChangeBuff();
                    break;
                case 1:
                    buffBase = new DmgEntityBuff();
                    break;
                case 2:
                    buffBase = new ChangeModelBuff();
                    break;
                case 3:
                    buffBase = new DmgAbsorbBuff();
                    break;
                case 4:
                    buffBase = new DieBuff();
                    break;
                case 5:
                    buffBase = new RangeDmgBuff();
                    break;
                case 6:
                    buffBase = new MissDmgBuff();
                    break;
                case 7:
                    buffBase = new ThornsDmgBuff();
                    break;
                case 8:
                    buffBase = new ImmuneDmgBuff();
                    break;
                case 9:
                    buffBase = new ReduceDmgBuff();
                    break;
                case 10:
                    buffBase = new AmplifyDmgBuff();
                    break;
                case 11:
                    buffBase = new DizzinessStateBuff();
                    break;
                case 12:
                    buffBase = new ParalysisStateBuff();
                    break;
                case 13:
                    buffBase = new FrozenStateBuff();
                    break;
                case 14:
                    buffBase = new TeleportEntityBuff();
                    break;
                case 15:
                    buffBase = new TriggerSkillBuff();
                    break;
                case 16:
                    buffBase = new VariantStateBuff();
                    break;
                case 17:
                    buffBase = new SoundBuff();
                    break;
                case 18:
                    buffBase = new DieExplodeBuff();
                    break;
                case 19:
                    buffBase = new ImmobilizeStateBuff();
                    break;
                case 20:
                    buffBase = new FollowMoveBuff();
                    break;
                case 21:
                    buffBase = new SetStateBuff();
                    break;
                case 22:
                    buffBase = new ChangeExtraAttrBuff();
                    break;
                case 23:
                    buffBase = new DisableBeAtkSelectBuff();
                    break;
                case 24:
                    buffBase = new CustomPerformBuff();
                    break;
                case 25:
                    buffBase = new ChangeHitDmgBuff();
                    break;
                // Ids 26 and 27 have no case, so Build(26) leaves buffBase null.
                case 28:
                    buffBase = new UnitClonedBuff();
                    break;
                case 29:
                    buffBase = new CharmStateBuff();
                    break;
                case 30:
                    buffBase = new SneerStateBuff();
                    break;
                case 31:
                    buffBase = new FearStateBuff();
                    break;
                case 32:
                    buffBase = new RangeAddBuffBuff();
                    break;
                case 33:
                    buffBase = new InRangeAddBuffBuff();
                    break;
                case 34:
                    buffBase = new HpMinValueBuff();
                    break;
                case 35:
                    buffBase = new ResetSkillCoolingTimeBuff();
                    break;
                case 37:
                    buffBase = new ChangeAnimBuff();
                    break;
                case 38:
                    buffBase = new DisableSkillBuff();
                    break;
                case 39:
                    buffBase = new EnableSkillBuff();
                    break;
                case 40:
                    buffBase = new MoveDmgBuff();
                    break;
                // 41 has a case here but no entry in BuffDefine.Index, so ShareDmgBuff can be
                // built only through this switch, and the reflective route throws for 41. The same
                // holds for 54, 109 and 110.
                case 41:
                    buffBase = new ShareDmgBuff();
                    break;
                case 42:
                    buffBase = new EffectBuff();
                    break;
                case 44:
                    buffBase = new LevitateStateBuff();
                    break;
                case 45:
                    buffBase = new ChangeModelScaleBuff();
                    break;
                case 46:
                    buffBase = new ChangeStationHpBuff();
                    break;
                case 47:
                    buffBase = new MoveTransmitBuff();
                    break;
                case 48:
                    buffBase = new MonsterTriggerModeBuff();
                    break;
                case 50:
                    buffBase = new ReplaceModelPictureBuff();
                    break;
                case 51:
                    buffBase = new ChangeSkillTargetBuff();
                    break;
                case 52:
                    buffBase = new SkillDirectionRotateBuff();
                    break;
                // 54 likewise exists only here; Index jumps from 52 to 55.
                case 54:
                    buffBase = new SummonUnitBuff();
                    break;
                case 55:
                    buffBase = new ManualSummonUnitBuff();
                    break;
                case 56:
                    buffBase = new AddPassiveBuff();
                    break;
                case 67:
                    buffBase = new ChangeSkillCommonAttributeBuff();
                    break;
                case 71:
                    buffBase = new DisableMoveAndAttackBuff();
                    break;
                case 72:
                    buffBase = new HeroFallStepBuff();
                    break;
                case 73:
                    buffBase = new SingleHeroFallStepBuff();
                    break;
                case 74:
                    buffBase = new RandomChangeHeroBuff();
                    break;
                case 75:
                    buffBase = new SingleRandomChangeHeroBuff();
                    break;
                case 77:
                    buffBase = new ImmuneBuff();
                    break;
                case 78:
                    buffBase = new CleansingBuff();
                    break;
                case 79:
                    buffBase = new StarReallocateBuff();
                    break;
                case 80:
                    buffBase = new HideModelBuff();
                    break;
                case 81:
                    buffBase = new DisappearModelBuff();
                    break;
                case 82:
                    buffBase = new DrawHeroBuff();
                    break;
                case 83:
                    buffBase = new ChangeGoldBuff();
                    break;
                case 84:
                    buffBase = new ImmuneTypeBuff();
                    break;
                case 85:
                    buffBase = new ChangePassiveProbabilityBuff();
                    break;
                case 86:
                    buffBase = new InDynamicRangeAddBuffBuff();
                    break;
                case 87:
                    buffBase = new DisableMoveBuff();
                    break;
                case 88:
                    buffBase = new HideEntityBuff();
                    break;
                case 91:
                    buffBase = new StoragePowerBuff();
                    break;
                case 94:
                    buffBase = new CalMergeCountBuff();
                    break;
                case 95:
                    buffBase = new InDynamicRangeDesperateBuff();
                    break;
                case 96:
                    buffBase = new DelayOpBuff();
                    break;
                case 97:
                    buffBase = new ShowProgressBuff();
                    break;
                case 98:
                    buffBase = new EntityDelayShowBuff();
                    break;
                case 99:
                    buffBase = new CondEffectBuff();
                    break;
                case 101:
                    buffBase = new ReplaceSkillBuff();
                    break;
                case 102:
                    buffBase = new SetPassivePreConditionResultBuff();
                    break;
                case 105:
                    buffBase = new ReplaceMergeSkillBuff();
                    break;
                case 106:
                    buffBase = new ConditionAddBuffBuff();
                    break;
                case 107:
                    buffBase = new DieAddBuffBuff();
                    break;
                case 108:
                    buffBase = new ConditionRemoveBuffBuff();
                    break;
                // 109 and 110 are the other two ids found only in this switch; Index goes from 108
                // straight to 111.
                case 109:
                    buffBase = new TurnGridAttackBuff();
                    break;
                case 110:
                    buffBase = new CloneAllMonsterBuff();
                    break;
                case 111:
                    buffBase = new SneakBuff();
                    break;
                case 113:
                    buffBase = new JumpBuff();
                    break;
                case 114:
                    buffBase = new ReviveHeroBuff();
                    break;
                case 115:
                    buffBase = new BeAttackAddBuffBuff();
                    break;
                case 116:
                    buffBase = new ChangeMountBuff();
                    break;
                case 117:
                    buffBase = new RemoveMonsterBuff();
                    break;
                case 118:
                    buffBase = new OpenGridBuff();
                    break;
                case 119:
                    buffBase = new AddOpenGridCountBuff();
                    break;
                case 120:
                    buffBase = new BeAttackFlyDieBuff();
                    break;
                case 121:
                    buffBase = new RemainHpAddBuffBuff();
                    break;
                case 122:
                    buffBase = new ChangeSkillTreeBuff();
                    break;
                case 123:
                    buffBase = new ChangeLevelHpBuff();
                    break;
                case 124:
                    buffBase = new TotalAmplifyDmgBuff();
                    break;
                case 125:
                    buffBase = new ShoutBuff();
                    break;
                case 126:
                    buffBase = new ChangeTotalHitDmgBuff();
                    break;
                case 127:
                    buffBase = new ChangePassiveCommonAttributeBuff();
                    break;
                case 128:
                    buffBase = new SpecChangeAttrBuff();
                    break;
                case 129:
                    buffBase = new ChangeEntityAppearanceBuff();
                    break;
                case 130:
                    buffBase = new UnlockHeroPlatformBuff();
                    break;
                case 131:
                    buffBase = new TopLayerShowBuff();
                    break;
                case 132:
                    buffBase = new StealthBuff();
                    break;
                case 133:
                    buffBase = new BurrowBuff();
                    break;
                case 134:
                    buffBase = new AddHeroSpecialAttributeBuff();
                    break;
                case 135:
                    buffBase = new ReducedTherapyBuff();
                    break;
                case 136:
                    buffBase = new CalPoisonDmgBuff();
                    break;
                case 137:
                    buffBase = new ChangeDmgAttrTypeBuff();
                    break;
                case 138:
                    buffBase = new HeroCauseDmgBuff();
                    break;
                case 139:
                    buffBase = new ShowEntityAppearanceBuff();
                    break;
                case 140:
                    buffBase = new AddMonsterSpecialAttributeBuff();
                    break;
                case 141:
                    buffBase = new ChangeLineBuff();
                    break;
                case 142:
                    buffBase = new BlackHoleBuff();
                    break;
                case 143:
                    buffBase = new SkillRandomChangeHeroBuff();
                    break;
                case 144:
                    buffBase = new OverlayAttenuationBuff();
                    break;
                case 145:
                    buffBase = new SummonHeroUnitBuff();
                    break;
                case 146:
                    buffBase = new AngelOpBuff();
                    break;
                // 147 is the highest id in both this switch and BuffDefine.Index, so anything
                // above it returns null here.
                case 147:
                    buffBase = new ReviveMonsterBuff();
                    break;
            }


            // CreateBuff returns this value unchanged, null included.
            return buffBase;
        }
    }
}
