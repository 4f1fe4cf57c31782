/*
 * Implements the shared life cycle of a battle buff attached to an entity. The static Create entry
 * point screens a config id against battle state, immunities and same-classify mutex rules. It
 * then either refreshes an existing buff of the same id according to its overlay type, or builds a
 * new instance through BuffFactory, runs InitBuff and registers it. Each logic frame UpdateLogic
 * advances time, fires OnExecute on configured intervals, ticks stacked children or stack timers,
 * and re-checks removal. Remove and Destroy tear down children, listeners, entity links and
 * effects, while subclasses plug in through the virtual On* hooks and read per-instance config
 * through the typed getters.
 */
using System.Collections.Generic;
using BattleDefine = Game.Bussiness.BattleDefine;
using RangeDefine = Game.BussinessData.RangeDefine;
using UnityEngine;
using Unity.Mathematics;
using Game.BussinessData;
using BuffDefine = Game.Bussiness.BuffDefine;
using EffectDefine = Game.Bussiness.EffectDefine;


namespace Game.Bussiness
{
    /// <summary>
    /// Stacking uses two models. overlay keeps a map of child BuffBase instances, each with its own
    /// timer and overlayId. overlay_result keeps a single instance whose layer count is tracked
    /// through overlayTimeList. The service handles declared below are static and shared by every
    /// buff.
    /// </summary>
    public class BuffBase : BaseClass
    {

        /// <summary>
        /// 唯一ID
        /// </summary>
        protected static int uniqueId;

        /// <summary>
        /// 唯一ID
        /// </summary>
        public int id = GetUniqueId();

        /// <summary>
        /// Buff配置ID
        /// </summary>
        public int buffId;

        /// <summary>
        /// 绑定的实体
        /// </summary>
        public BattleBaseEntity bindEntity;

        /// <summary>
        /// Buff配置
        /// </summary>
        public Game.BussinessData.BuffInfo config;

        /// <summary>
        /// 缓存动态参数配置
        /// </summary>
        public Dictionary<string, object> param;

        /// <summary>
        /// 是否叠加子对象
        /// </summary>
        protected bool isOverlayChild;

        /// <summary>
        /// 持续时间
        /// </summary>
        public int time;

        /// <summary>
        /// 间隔时间计数下标
        /// </summary>
        protected int intervalIndex = 1;

        /// <summary>
        /// 是否删除
        /// </summary>
        protected bool isRemove;
        
        /// <summary>
        /// 执行次数
        /// </summary>
        protected int execNum;

        /// <summary>
        /// 间隔时间计数
        /// </summary>
        protected int intervalTime;

        /// <summary>
        /// 间隔时间配置个数,如果只有一个间隔时间，则以后所用都是一个
        /// </summary>
        public int intervalNum;

        /// <summary>
        /// 间隔时间 exec_interval_time
        /// </summary>
        public int needIntervalTime;

        /// <summary>
        /// 持续时间 last_time
        /// </summary>
        public int lastTime;

        /// <summary>
        /// 真实持续时间
        /// </summary>
        public int realLastTime;

        /// <summary>
        /// 绑定事件列表
        /// </summary>
        protected Dictionary<int, BattleEventParam> events = new Dictionary<int, BattleEventParam>();

        /// <summary>
        /// buff叠加数量
        /// </summary>
        public int overlayNum;

        /// <summary>
        /// buff叠加数量计算
        /// </summary>
        protected int overlayCount = 1;

        /// <summary>
        /// 最大叠加数量
        /// </summary>
        public int maxOverlayNum;

        /// <summary>
        /// 叠加最小ID
        /// </summary>
        protected int minOverlayId;

        /// <summary>
        /// 叠加ID
        /// </summary>
        protected int overlayId;
        /// <summary>
        /// 叠加列表
        /// </summary>
        protected Game.Logic.FifoMap<int, BuffBase> overlayList;

        /// <summary>
        /// 叠加计时列表
        /// </summary>
        protected List<int> overlayTimeList = new List<int>();

        /// <summary>
        /// 效果
        /// </summary>
        public UnitEffect effect;

        /// <summary>
        /// 层效果
        /// </summary>
        protected UnitEffect layerEffect;

        /// <summary>
        /// 是否删除实体对象
        /// </summary>
        protected bool isRemoveEntity;

        /// <summary>
        /// 关联BUFF
        /// </summary>
        public int relBaseId;

        /// <summary>
        /// 关联BUFF
        /// </summary>
        public int relGroupIndex;

        /// <summary>
        /// 关联BUFF属性
        /// </summary>
        public long relAttr;

        /// <summary>
        /// 是否销毁
        /// </summary>
        protected bool isDestroy;

        /// <summary>
        /// 帧数
        /// </summary>
        public int frame = BattleDefine.logicFrame;

        /// <summary>
        /// 是否脱离了实体
        /// </summary>
        protected bool isBreakAway;

        /// <summary>
        /// 触发来源
        /// </summary>
        protected int rogueId;

        /// <summary>
        /// 是否计算肉鸽奖励补贴
        /// </summary>
        protected bool isCountRogueEarning;

        /// <summary>
        /// 持续的特效id的工表id
        /// </summary>
        public int effectId;

        /// <summary>
        /// 临时间隔时间
        /// </summary>
        public int tempNeedIntervalTime;

        /// <summary>
        /// Buff动态参数
        /// </summary>
        public Dictionary<string, DynamicValueInfo> configParam;

        /// <summary>
        /// 主动改变范围信息
        /// </summary>
        protected Game.BussinessData.RangeInfo geometryRange;
        

        /// <summary>
        /// 叠加类型
        /// </summary>
        protected BuffDefine.Overlay overlayType;

        /// <summary>
        /// 是否显示buff进度
        /// </summary>
        private bool isShowProgress;

        /// <summary>
        /// 是否重置与重新显示特效
        /// </summary>
        private bool isResetReshowEffect;

        /// <summary>
        /// 是否执行时显示特效
        /// </summary>
        protected bool isShowEffectOnExecute;

        /// <summary>
        /// 组Index
        /// </summary>
        public int groupIndex;

        /// <summary>
        /// 配置值 至少执行次数
        /// </summary>
        public int maxExecuteNum;

        /// <summary>
        /// 添加Buff时的帧数
        /// </summary>
        public int addFrame;

        /// <summary>
        /// 是否 Buff作用于实体触发的移动扣血 or Buff上发的buff_change_hp
        /// </summary>
        public bool isBuffChangeHp;

        /// <summary>
        /// 添加BUFF修正值数据
        /// </summary>
        private Dictionary<string, int> buffFixParams = new Dictionary<string, int>();

        /// <summary>
        /// 额外创建（叠加自身）
        /// </summary>
        private List<int> extraCreateBuffsByRemove = new List<int>();

        private HashSet<int> dicRelHeroIds = new HashSet<int>();

        /// <summary>
        /// 判断buff抗性属性
        /// </summary>
        private string resistAttrName;

        /// <summary>
        /// 额外添加buff数据（本buff剩余时间为0、altidx为0同生效）
        /// </summary>
        private List<int> extraAppendBuffs = new List<int>();	

        /// <summary>
        /// 是否为首帧
        /// </summary>
        public bool isFirstFrame;

		/// <summary>
		/// 扣血的最大血量
		/// </summary>
		public long maxHp;
	
		/// <summary>
		/// 扣血时的当前血量
		/// </summary>
		public long curHp;


        /// <summary>
        /// Static service handles shared by every buff instance. OnLuaReload fills any that are
        /// still null and never replaces one once it is set. Create fetches battleConfigProxy and
        /// battleProxy itself, because as a static method it can run before any buff has been
        /// constructed.
        /// </summary>
        protected static BattlePvpProxy battlePvpProxy;
        protected static BattleEntityProxy battleEntityProxy;
        protected static BattleHeroSpecialAttributeCtrl battleHeroSpecialAttributeCtrl;
        protected static BattleFacade battleFacade;
        protected static BattleEventCtrl battleEventCtrl;
        protected static BattleProxy battleProxy;
        protected static BattleConfigProxy battleConfigProxy;
        protected static BattleLevelProxy battleLevelProxy;
        protected static BattleHitResultCtrl battleHitResultCtrl;
        protected static BattleChessProxy battleChessProxy;
        protected static BattleEffectCtrl battleEffectCtrl;
        protected static BattleAtkRangeCtrl battleAtkRangeCtrl;
        protected static BattleCtrl battleCtrl;
        protected static BattlePvpCtrl battlePvpCtrl;
        protected static BattleHeroEchoAttributeCtrl battleHeroEchoAttributeCtrl;
        protected static BattleEnterCtrl battleEnterCtrl;
        protected static BattleRogueCtrl battleRogueCtrl;
        protected static BattleAiCtrl battleAiCtrl;
        protected static BattleMonsterGridCtrl battleMonsterGridCtrl;
        protected static PlayerGuideCtrl playerGuideCtrl;
        protected static PlayerGuideEventCtrl playerGuideEventCtrl;
        protected static BattleLiveHeroDataCtrl battleLiveHeroDataCtrl;
        protected static BattleResultProxy battleResultProxy;	
        protected static BattleFrameActionCtrl battleFrameActionCtrl;
        protected static BattleDataProxy battleDataProxy;

        /// <summary>
        /// Every construction runs OnLuaReload, which only fills handles that are still null, so
        /// after the first buff the call costs a series of null checks.
        /// </summary>
        public BuffBase()
        {
            OnLuaReload();
        }

        /// <summary>
        /// 获取唯一ID
        /// </summary>
        public static int GetUniqueId()
        {
            // Increments before returning, so after ResetUniqueId the first instance gets id 1 and
            // id 0 never names a created buff. The field initializer for id calls this once per
            // new instance, overlay children included.
            uniqueId++;
            return uniqueId;
        }

        /// <summary>
        /// 重置ID
        /// </summary>
        public static void ResetUniqueId()
        {
            // After this call ids start again from 1, so ids are unique only among buffs created
            // since the last reset.
            uniqueId = 0;
        }

        /// <summary>
        /// 创建Buff
        /// </summary>
        /// <param name="id">配置ID</param>
        /// <param name="bindEntity">绑定的实体</param>
        /// <param name="param">动态参数</param>
        /// <param name="addNextFrame">添加到下一帧</param>
        public static BuffBase Create(int id, BattleBaseEntity bindEntity, Dictionary<string, object> param = null, bool addNextFrame = false)
        {
            // Create is static and may run before any buff has been constructed, so it fetches the
            // two handles it needs directly instead of relying on OnLuaReload.
            if (battleConfigProxy == null)
            {
                battleConfigProxy = Facade.GetProxy<BattleConfigProxy>();
            }
		    if (battleProxy == null)
		    {
			    battleProxy = Facade.GetProxy<BattleProxy>();
		    }
		    
		    // Outside a battle no buff is made at all, so every caller of Create must accept a
		    // null result.
		    if (!battleProxy.isBattle)
		    {
			    return null;
		    }


            // A fresh map keeps later parameter lookups and the shallow clones below working. The
            // same map instance is then passed on to append, overlay and other recursive
            // creations.
            if (param == null)
            {
                param = new Dictionary<string, object>();
            }
		
            Game.BussinessData.BuffInfo config = battleConfigProxy.Get_BuffData_data_buff(id);
            // The assertion reports the missing id; every config field read below assumes config
            // is present.
            AssertExUtils.IsNotNull(config, "Buff配置不存在[{0}]", id);
		
            if (bindEntity != null)
            {
                // A chg_targer buff aimed at a real rampart is redirected to the role strategy
                // entity of the same group, and every later check runs against that entity.
                if (bindEntity.IsRealRampart() && config.buff_type == (int)BuffDefine.BuffType.chg_targer)
                {
                    bindEntity = battleChessProxy.GetRoleStrategyEntity(bindEntity.entityData.groupIndex);
                }
                // Early rejections on the target. A buff with id 210042 already present blocks any
                // config whose result_type is 1. The random_change_hero state blocks any nonzero
                // result_type. IsImmune tests the result and spec types.
                if (bindEntity.GetBuffById(210042) != null && config.result_type == 1)
                {
                    return null;
                }

                if(bindEntity.IsState(BattleDefine.EntityState.random_change_hero) && config.result_type != 0)
                {
                    return null;
                }

                if (bindEntity.IsImmune((BuffDefine.BuffType)config.result_type, (BuffDefine.SpecType)config.spec_type))
                {
                    return null;
                }
            }

            // Damage-type immunity: each listed dmg_type maps to one immune attribute, and a
            // positive total means immune. Example: a freeze dmg_type on a target whose
            // immune_freeze total is 1 logs the id and returns null.
            int damageType = config.dmg_type;
            if (bindEntity != null)
            {
                bool immune = false;
                if (damageType == (int)BattleDefine.HitDmgType.knockup)
                {
                    immune = bindEntity.GetTotalAttr(BattleDefine.Attr.immune_knockup) > 0;
                }
                else if(damageType == (int)BattleDefine.HitDmgType.freeze)
                {
                    immune = bindEntity.GetTotalAttr(BattleDefine.Attr.immune_freeze) > 0;
                }
                else if (damageType == (int)BattleDefine.HitDmgType.burn)
                {
                    immune = bindEntity.GetTotalAttr(BattleDefine.Attr.immune_burn) > 0;
                }
                else if (damageType == (int)BattleDefine.HitDmgType.paralyze)
                {
                    immune = bindEntity.GetTotalAttr(BattleDefine.Attr.immune_paralyze) > 0;
                }
                else if (damageType == (int)BattleDefine.HitDmgType.poison)
                {
                    immune = bindEntity.GetTotalAttr(BattleDefine.Attr.immune_poison) > 0;
                }
                else if (damageType == (int)BattleDefine.HitDmgType.knockback)
                {
                    immune = bindEntity.GetTotalAttr(BattleDefine.Attr.immune_knockback) > 0;
                }
                // For buff_type 11 this assignment overwrites whatever the dmg_type branch found,
                // so only the dizziness attribute decides for that type.
                if (config.buff_type == 11) //DizzinessStateBuff
                {
                    immune = bindEntity.GetTotalAttr(BattleDefine.Attr.immune_dizziness) > 0;
                }
                if (immune)
                {
                    PrintUtils.LogColorFormat("BuffID [{0}]被免疫了，无法添加", id);
                    return null;
                }
            }

            // Create treats an existing buff according to the configured overlay_type. An
            // 'overlayType' param only changes the instance field set in InitBuff, which
            // RemoveSignBuff later reads.
            int overlayType = config.overlay_type;

            
    		// With isCopFriend set, each extra buff id stored for the target's group under the key
    		// '友军额外添加BUFF' is created on the same target, with no parameters and addNextFrame
    		// true. This dereferences bindEntity, so the flag needs a non-null target.
    		if (ConfigUtils.GetParamBool(param, "isCopFriend"))
    		{
    			if (battlePvpProxy.dicGroupIndexSpecArg[bindEntity.entityData.groupIndex].TryGetValue("友军额外添加BUFF", out var obj))
    			{
    				List<int> lstBuffId = (List<int>)obj;
    				foreach (int li in lstBuffId)
    				{
    					Create(li, bindEntity, null, true);
    				}
    			}
    		}

            // Same-classify mutex. mutex_type 0 refuses the new buff whenever another buff of this
            // classify exists. mutex_type 1 refuses it only when IsMaxPriorityBuff says it lacks
            // top priority for the classify. Other mutex types fall through.
            bool isExistSameClassify = false;
            if (bindEntity != null)
            {
                isExistSameClassify = bindEntity.ExistSameClassifyBuff(id, config.classify);
            }
            if (isExistSameClassify && config.mutex_type == 0)
            {
                return null;
            }
            else if(isExistSameClassify && config.mutex_type == 1 && (bindEntity!=null && !bindEntity.IsMaxPriorityBuff(id, config.classify, config.priority)))
            {
                return null;
            }
		    
		    //自动战斗的车辆中Buff控制放在车头或车厢
		    if (battleProxy.IsSingleGoldDungeon() && !ConfigUtils.GetParamBool(param, "isCarAdd"))
		    {
			    // In a single gold dungeon, slowDown and accelerate buffs spread across one car.
			    // The head forwards to its carriages; a carriage forwards to the other carriages
			    // (GetCarriages is given its own id) and to the head. Each copy gets a
			    // shallow-cloned map with isCarAdd true, so the recursive Create skips this block
			    // and the spread stops after one hop. The target is cast to BattleNpcEntity here.
			    if (config.spec_type == (int)BuffDefine.SpecType.slowDown || config.spec_type == (int)BuffDefine.SpecType.accelerate)
			    {
				    BattleNpcEntity npcEntity = ((BattleNpcEntity)bindEntity);
				    int tempRouteIndex = npcEntity.GetEntityData().tempRouteIndex;
				    if (FindEntityUtils.IsCarHead(bindEntity))
				    {
					    List<BattleBaseEntity> lstCar = MultiGenUnitQueue.Instance.GetCarriages(tempRouteIndex, 
						    npcEntity.GetEntityData().carId);
					    foreach (BattleBaseEntity be in lstCar)
					    {
						    //参数不能直接用param,会同时改掉本实体的
						    Dictionary<string, object> tempparam = CloneUtils.ShadowClone(param);
						    tempparam["isCarAdd"] = true;
						    Create(id, be, tempparam);
					    }
				    }
				    else if (FindEntityUtils.IsCarriage(bindEntity))
				    {
					    List<BattleBaseEntity> lstCar = MultiGenUnitQueue.Instance.GetCarriages(tempRouteIndex, 
						    npcEntity.GetEntityData().carId, bindEntity.entityData.id);
					    foreach (BattleBaseEntity be in lstCar)
					    {
						    //参数不能直接用param,会同时改掉本实体的
						    Dictionary<string, object> tempparam = CloneUtils.ShadowClone(param);
						    tempparam["isCarAdd"] = true;
						    Create(id, be, tempparam);
					    }

					    //车头的一起做了
					    BattleBaseEntity carHea = MultiGenUnitQueue.Instance.GetCarHead(tempRouteIndex, 
						    npcEntity.GetEntityData().carId);
					    if (carHea != null)
					    {
						    Dictionary<string, object> tempparam = CloneUtils.ShadowClone(param);
						    tempparam["isCarAdd"] = true;
						    Create(id, carHea, tempparam);
					    }
				    }
			    }
		    }

            // is_dispel only flags every other buff of the same classify with SetRemove; they are
            // not torn down at this point.
            if (config.is_dispel == 1 && bindEntity != null)
            {
                List<BuffBase> buffs = bindEntity.GetSameClassifyBuff(id, config.classify);
                foreach (BuffBase sameBuff in buffs)
                {
                    sameBuff.SetRemove(true);
                }
            }

            BuffBase oldBuff = null;
            if (bindEntity != null)
            {
                oldBuff = bindEntity.GetBuffById(id);
            }
		
            // Refreshes the old instance's isRemove flag first, so an expired buff is never
            // refreshed; the flag decides below whether it is replaced or reused.
            if (oldBuff != null)
            {
                // 刷新叠加状态
                oldBuff.CheckoutRemove();
            }
		
            if (oldBuff != null)
            {
                // bRet true means the old instance absorbs this request and is returned. keep
                // leaves it unchanged. reset restarts it through BaseReset plus a zero-delta
                // update. overlay at its cap is ignored. overlay_result adds layers or calls
                // OverlayMaxResult. overlay_time extends lastTime. reset_time restarts the clock.
                // overlay below the cap leaves bRet false, so a child is built below.
                bool bRet = false;
                // An expired old buff is detached from the entity and forgotten, and the code
                // continues as if none existed, so a fresh first instance is built.
                if (oldBuff.IsRemove())
                {
                    // 删除
                    oldBuff.RemoveEntityBuff();
                    oldBuff = null;
                }
                else if (overlayType == (int)BuffDefine.Overlay.keep)
                {
                    // 不覆盖
                    bRet = true;
                }
                else if (overlayType == (int)BuffDefine.Overlay.reset)
                {
                    // 重置
                    oldBuff.BaseReset(param);
                    // 更新一帧
                    oldBuff.UpdateLogic(0);
                    bRet = true;
                }
                else if (overlayType == (int)BuffDefine.Overlay.overlay && oldBuff.CantOverlay())
                {
                    // 叠加到最大数量
                    bRet = true;
                }
                else if (overlayType == (int)BuffDefine.Overlay.overlay_result)
                {

                    // isOverlayResultMax stays false here, so which branch runs is decided by
                    // CantOverlay alone.
                    bool isOverlayResultMax = false;
                    if (!oldBuff.CantOverlay() && !isOverlayResultMax)
                    {
                        // 未达到最大叠加数，继续叠加
                        oldBuff.OverlayResult(param);
                    }
                    else
                    {
                        // 达到最大叠加数的处理
                        oldBuff.OverlayMaxResult(param);
                    }

                    bRet = true;
                    
                }
                else if (overlayType == (int)BuffDefine.Overlay.overlay_time)
                {
                    // 累加持续时间
                    oldBuff.lastTime += oldBuff.config.last_time;
                    // The extension adds one config last_time without resetting time. Example:
                    // lastTime 3000 and last_time 2000 mean the buff now ends at 5000.
                    bRet = true;
                }
                else if (overlayType == (int)BuffDefine.Overlay.reset_time)
                {
                    // 时长重置
                    oldBuff.ResetTime();
                    bRet = true;
                }

                // A refresh still fires the config's append buffs and any extra ones registered
                // through AddAppendBuffs, on the old buff's entity with the new params.
                if (bRet)
                {
                    //处理添加新的附带buff
                    foreach (int id1 in oldBuff.config.append_buffs)
                    {
                        Create(id1, oldBuff.bindEntity, param);
                    }
                    foreach (int id1 in oldBuff.extraAppendBuffs)
                    {
                        Create(id1, oldBuff.bindEntity, param);
                    }

                    return oldBuff;
                }
            }

            // The factory maps buff_type to a subclass. config must be assigned before InitBuff,
            // because InitBuff reads it immediately.
            BuffBase buff = BuffFactory.Instance.CreateBuff(config.buff_type);
            AssertExUtils.IsNotNull(buff, "Buff类型映射失败[id:{0}][类型:{1}]，请到BuffFactory检查是否存在[{1}]的Buff", id, config.buff_type);
            buff.config = config;
            // Overlay below the cap: the new instance becomes a child. It is initialised with
            // isOverlayChild true, so it does not record itself on the source entity, and
            // BaseOverlay files it under the existing parent.
            if (oldBuff != null)
            {
                buff.InitBuff(id, bindEntity, param, true);
                buff.OnAwake();
                oldBuff.BaseOverlay(buff);
            }
            else
            {
                // First instance of this id: it is registered on the entity and the entity proxy
                // through AddBuff.
                buff.InitBuff(id, bindEntity, param, false);
                buff.AddBuff(addNextFrame);
                // For overlay type the first instance acts as a parent container. The recursive
                // Create then finds it as oldBuff and adds the first child, so even a single stack
                // is a child. Only buff_type 1 also awakens and ticks the parent itself.
                if (overlayType == (int)BuffDefine.Overlay.overlay)
                {

                    if (config.buff_type == 1) //DmgEntityBuff
                    {
                        // 发生异常持续时间不再更新，异常的持续时间更新应该是无法发生
                        // 所有不需要初始化，这里执行效果
                        buff.OnAwake();
                        buff.UpdateLogic(0);
                    }
                    Create(id, bindEntity, param);
                }
                else
                {
                    // Non-stacking first instance: OnAwake, then a zero-delta UpdateLogic so the
                    // interval and removal checks run once before the next frame. The target's
                    // count for the spec type goes up by one, which needs a non-null target.
                    buff.OnAwake();
                    buff.UpdateLogic(0);
                    if (config.spec_type != (int)BuffDefine.SpecType.none)
                    {
                        bindEntity.AddSpecTypeCount((BuffDefine.SpecType)config.spec_type);
                    }
                }
            }

            //处理添加新的附带buff
            foreach (int id1 in buff.config.append_buffs)
            {
                // Append buffs fire for every newly built instance, child or first, on the new
                // instance's entity with the same params.
                Create(id1, buff.bindEntity, param);
            }
            //临时信息缓存的附带buff
            foreach (int id1 in buff.extraAppendBuffs)
            {
                Create(id1, buff.bindEntity, param);
            }

            // Only ids listed in IsListenCreateBuffEvent raise OnCreateBuff, and that call needs a
            // non-null target.
            if (BattleDefine.IsListenCreateBuffEvent.ContainsKey(id))
            {
                battleEventCtrl.OnCreateBuff(id, bindEntity.entityData.id, bindEntity.entityData.groupIndex);
            }

            return buff;
        }

        /// <summary>
        ///对象销毁
        /// </summary>
        protected override void __delete()
        {
            // An effect flagged as deleted by its entity is left for the entity; otherwise the
            // buff deletes its own effect here.
            if (effect != null && effect.isDeleteByEntity == false)
            {
                effect.DeleteMe();
                effect = null;
            }

            if (layerEffect != null)
            {
                layerEffect = null;
            }

            // Turns off the progress bar that InitBuff switched on, through the same
            // HeroEntityTopView cast.
            if(isShowProgress)
            {
                ((HeroEntityTopView)bindEntity.entityTop).ChangeProgressActive(false);
            }

            // Follow-up buffs from create_buffs_by_remove and from AddCreateBuffsByRemove are
            // created only while a battle is running, on this buff's entity with its params.
            if (battleProxy.IsBattle())
            {
                foreach (int createBuffId in config.create_buffs_by_remove)
                {
                    Create(createBuffId, bindEntity, param, false);
                }
                foreach (int createBuffId in extraCreateBuffsByRemove)
                {
                    Create(createBuffId, bindEntity, param, false);
                }
            }

            overlayTimeList.Clear();

            dicRelHeroIds.Clear();
            base.__delete();
        }

        protected void OnLuaReload()
        {
            // Each handle is fetched only while still null, so repeated calls, including one per
            // constructed buff, never replace an existing reference.
            battlePvpProxy = battlePvpProxy ?? Facade.GetProxy<BattlePvpProxy>();
            battleEntityProxy = battleEntityProxy ?? Facade.GetProxy<BattleEntityProxy>();
            battleHeroSpecialAttributeCtrl = battleHeroSpecialAttributeCtrl ?? Facade.GetCtrl<BattleHeroSpecialAttributeCtrl>();
            battleFacade = battleFacade ?? Facade.GetFacade<BattleFacade>();
            battleEventCtrl = battleEventCtrl ?? Facade.GetCtrl<BattleEventCtrl>();
            battleProxy = battleProxy ?? Facade.GetProxy<BattleProxy>();
            battleConfigProxy = battleConfigProxy ?? Facade.GetProxy<BattleConfigProxy>();
            battleHitResultCtrl = battleHitResultCtrl ?? Facade.GetCtrl<BattleHitResultCtrl>();
            battleFrameActionCtrl = battleFrameActionCtrl ?? Facade.GetCtrl<BattleFrameActionCtrl>();
            battleLevelProxy = battleLevelProxy ?? Facade.GetProxy<BattleLevelProxy>();
            battleEffectCtrl = battleEffectCtrl ?? Facade.GetCtrl<BattleEffectCtrl>();
            battleChessProxy = battleChessProxy ?? Facade.GetProxy<BattleChessProxy>();
            battleAtkRangeCtrl = battleAtkRangeCtrl ?? Facade.GetCtrl<BattleAtkRangeCtrl>();
            battleCtrl = battleCtrl ?? Facade.GetCtrl<BattleCtrl>();
            battlePvpCtrl = battlePvpCtrl ?? Facade.GetCtrl<BattlePvpCtrl>();
            battleHeroEchoAttributeCtrl = battleHeroEchoAttributeCtrl ?? Facade.GetCtrl<BattleHeroEchoAttributeCtrl>();
            battleEnterCtrl = battleEnterCtrl ?? Facade.GetCtrl<BattleEnterCtrl>();
            battleRogueCtrl = battleRogueCtrl ?? Facade.GetCtrl<BattleRogueCtrl>();
            battleAiCtrl = battleAiCtrl ?? Facade.GetCtrl<BattleAiCtrl>();
            battleMonsterGridCtrl = battleMonsterGridCtrl ?? Facade.GetCtrl<BattleMonsterGridCtrl>();
            playerGuideEventCtrl = playerGuideEventCtrl ??
                                   Facade.GetCtrl<PlayerGuideEventCtrl>();
            playerGuideCtrl = playerGuideCtrl ??
                              Facade.GetCtrl<PlayerGuideCtrl>();
            battleLiveHeroDataCtrl = battleLiveHeroDataCtrl ?? Facade.GetCtrl<BattleLiveHeroDataCtrl>();
            if(battleResultProxy == null)
            {
                battleResultProxy = Facade.GetProxy<BattleResultProxy>();
            }
            if(battleDataProxy == null)
            {
                battleDataProxy = Facade.GetProxy<BattleDataProxy>();
            }
            
        }

        /// <summary>
        /// 处理渲染更新
        /// </summary>
        public void OnUpdateRender(float delta, float frameLerp)
        {
        }

        /// <summary>
        /// 添加Buff
        /// </summary>
        private void AddBuff(bool addNextFrame)
        {
            // A buff that has broken away from its entity is not registered on it. Control buffs,
            // those with a '控制率' param, also go into the entity's control list, which
            // RemoveEntityBuff mirrors.
            if (bindEntity != null && isBreakAway == false)
            {
                bindEntity.AddBuff(this);
                if (IsHeroControlBuff())
                {
                    bindEntity.AddControlBuff(this);
                }
            }
            // Only top-level buffs are recorded on the source entity named by the 'entityId'
            // param; overlay children rely on their parent's record.
            int entityId = ConfigUtils.GetParamInt(param, "entityId");
            if (isOverlayChild == false && entityId != 0)
            {
                BattleBaseEntity sourceEntity = battleEntityProxy.GetEntity(entityId);
                if (sourceEntity != null)
                {
                    sourceEntity.AddSourceBuff(this, id);
                }
            }
            // Registered with the entity proxy last, with addNextFrame passed through.
            battleEntityProxy.AddBuff(this, addNextFrame);
        }

        /// <summary>
        /// 检定是否需要删除
        /// 周期时间达到时或移除条件达到时或叠加时
        /// </summary>
        protected bool CheckoutRemove()
        {
            // Once removed, the check returns false at once, so true means this call found a
            // reason to remove. There are three reasons: the time limit passed, a permanent buff
            // (lastTime -1) reached maxExecuteNum, or BuffRemove matched remove_cond.
            // OnCheckoutRemove runs after every check that gets past the first guard, whatever the
            // result.
            if (isRemove)
            {
                return false;
            }
            bool isTimeout = IsTimeout();
            bool v2 = lastTime == -1 && IsMaxExecNum();
            bool v3 = BuffRemove.Instance.IsRemove(this, config.remove_cond);
            isRemove = isTimeout || v3 || v2;
            OnCheckoutRemove();
            return isRemove;
        }

        /// <summary>
        /// 初始化BUFF
        /// </summary>
        /// <param name="buffId">BUFF配置ID</param>
        /// <param name="bindEntity">绑定的实体</param>
        /// <param name="param">参数</param>
        /// <param name="isOverlayChild">是否叠加BUFF</param>
        public void InitBuff(int buffId, BattleBaseEntity bindEntity,
                             Dictionary<string, object> param, bool isOverlayChild = false)
        {

            // Preconditions: config must already be assigned and bindEntity must be non-null,
            // since its groupIndex is read here.
            this.bindEntity = bindEntity;
            this.buffId = buffId;
            groupIndex = bindEntity.entityData.groupIndex;
            this.param = param;
            this.isOverlayChild = isOverlayChild;
            lastTime = config.last_time;
            effectId = config.effect_id;
            rogueId = ConfigUtils.GetParamInt(param, "rogueId");
            isCountRogueEarning = ConfigUtils.GetParamBool(param, "isCountRogueEarning");

            addFrame = BattleDefine.logicFrame;

            // Duration overrides from params. 'lastTime' replaces the configured value, and
            // 'addLastTime' adds on top of the result. Either one stores realLastTime, which
            // BaseReset and ResetTime later restore. Example: last_time 3000, no 'lastTime' and
            // addLastTime 500 give 3500.
            int setlastTime = ConfigUtils.GetParamInt(param, "lastTime");
            if (setlastTime != 0)
            {
                realLastTime = setlastTime;
                lastTime = realLastTime;
            }

            int addlastTime = ConfigUtils.GetParamInt(param, "addLastTime");
            if (addlastTime != 0)
            {
                realLastTime = lastTime + addlastTime;
                lastTime = realLastTime;
            }
          
            // Deep-cloned so that the ChangeFinal* edits to configParam stay on this instance and
            // leave the shared config alone.
            configParam = CloneUtils.DeepCloneBuffParam(config.param);
            // intervalIndex is 1-based, so the first wait is exec_interval_time[0], and an empty
            // array leaves needIntervalTime at 0. A nonzero 'setNeedIntervalTime' overrides that
            // wait; SetIntervalIndex overwrites it again only when the config has more entries.
            intervalNum = config.exec_interval_time.Length;
            if (intervalNum > 0)
            {
                needIntervalTime = config.exec_interval_time[intervalIndex - 1];
            }
            int setNeedIntervalTime = ConfigUtils.GetParamInt(param, "setNeedIntervalTime");
            if (setNeedIntervalTime != 0)
            {
                needIntervalTime = setNeedIntervalTime;
            }
            
            // A max_num of zero or less means unlimited executions, as IsMaxExecNum treats it.
            maxExecuteNum = config.max_num;
            overlayType = (BuffDefine.Overlay)config.overlay_type;
            // A param 'overlayType' of 0 or more replaces the configured type for this instance
            // only; the default -1 keeps the configured type.
            int buffOverlayType = ConfigUtils.GetParamInt(param, "overlayType", -1);
            if (buffOverlayType > -1)
            {
                overlayType = (BuffDefine.Overlay)buffOverlayType;
            }
            maxOverlayNum = config.max_overlay_num;

            // 最大叠加数
            int buffMaxOverlayNum = ConfigUtils.GetParamInt(param, "maxOverlayNum");
            // Stack cap: a nonzero 'maxOverlayNum' replaces max_overlay_num, then a nonzero
            // 'overlayMul' multiplies the result. Example: cap 3 with overlayMul 2 becomes 6.
            if (buffMaxOverlayNum != 0)
            {
                maxOverlayNum = buffMaxOverlayNum;
            }

            int buffMaxOverlayNumMul = ConfigUtils.GetParamInt(param, "overlayMul");
            if (buffMaxOverlayNumMul != 0)
            {
                maxOverlayNum *= buffMaxOverlayNumMul;
            }

            //叠加次数开始
            if (overlayType == BuffDefine.Overlay.overlay_result)
            {
                // overlay_result starts with one layer. When the 'fixOverNum' key exists it starts
                // with that value capped at maxOverlayNum instead. Example: fixOverNum 5 with cap
                // 3 starts at 3 layers.
                int buffOverlayMaxNum = 1;
                if (ConfigUtils.ExistsParam(param, "fixOverNum"))
                {
                    buffOverlayMaxNum = math.min(ConfigUtils.GetParamInt(param, "fixOverNum"), maxOverlayNum);
                }
                overlayNum = buffOverlayMaxNum;


                //毒剂
                if (ConfigUtils.ExistsParam(param, "entityId"))
                {
                    // Sometimes adds layers from the source named by 'entityId'. This applies when
                    // that source is a warlock hero with poison echo data. Its 'value' is added to
                    // both the starting layers and the cap, plus one more if the 'addOneProb' roll
                    // succeeds. Example: start 1, cap 3, value 2 and a successful roll give 4
                    // layers and cap 6.
                    int poisonEntityId = ConfigUtils.GetParamInt(param, "entityId");
                    BattleBaseEntity entity = battleEntityProxy.GetEntity(poisonEntityId);
                    if (entity.IsHero() && ((BattleHeroEntity)entity).GetConfigData().career == (int)HeroEnum.Career.warlock)
                    {
                        Dictionary<string, object> dicEchoData = battleHeroEchoAttributeCtrl.GetPoisonOver(entity.entityData.groupIndex);
                        if (dicEchoData != null)
                        {
                            int overValue = ConfigUtils.GetParamInt(dicEchoData, "value");
                            int probValue = ConfigUtils.GetParamInt(dicEchoData, "addOneProb");
                            if (BattleHelper.ProbPctValue(probValue))
                            {
                                overValue++;
                            }
                            buffOverlayMaxNum += overValue;
                            maxOverlayNum += overValue;
                        }
                    }
                }

                // Adds one zero timer per starting layer; UpdateOverlayResult ages these timers to
                // count how many layers are still live.
                for (int i = 1; i <= buffOverlayMaxNum; i++)
                {
                    overlayTimeList.Add(0);
                }
            }
            //叠加次数结束



		    string showProgress = ConfigUtils.GetParamString(configParam, "显示进度条");
		    // The bar shows only when the config param '显示进度条' equals '是', the entity has a top
		    // view, and the buff has a positive duration. The top view is cast to
		    // HeroEntityTopView.
		    isShowProgress = showProgress == "是" && bindEntity != null && bindEntity.entityTop != null && lastTime > 0;

            
            if (isShowProgress)
		    {
			    ((HeroEntityTopView)bindEntity.entityTop).ChangeProgressActive(true);
            }

		    isResetReshowEffect = (config.is_reset_reshow_effect == 1);

            
            // Special attributes come from the first matching source only, tracked by dealWithd.
            // The order is the summon parent of a summoned target, then the temporary
            // 'buffSpecialType'/'buffSpecialValue' params, then the source entity or the target.
            // Each source runs DoSpecialAttributeAction over all its attributes before any
            // DoFinalSpecialAttributeAction.
            bool dealWithd = false;
            if (!dealWithd && bindEntity != null)
            {
                if(bindEntity.IsHeroSummonMonster() || bindEntity.IsSummonUnit())
                {
                    BattleBaseEntity seedHero = bindEntity.GetSummonParentEntity();
                    if(seedHero != null)
                    {
                        foreach (ScSpecAttr scAttr in seedHero.entityData.specialAttr)
                        {
                            battleHeroSpecialAttributeCtrl.DoSpecialAttributeAction(this, scAttr);
                        }
                        foreach (ScSpecAttr scAttr in seedHero.entityData.specialAttr)
                        {
                            battleHeroSpecialAttributeCtrl.DoFinalSpecialAttributeAction(this, scAttr);
                        }
                        dealWithd = true;
                    }
                }
            }

            //临时BUFF处理
            int buffSpecialType = ConfigUtils.GetParamInt(param, "buffSpecialType");
            int buffSpecialValue = ConfigUtils.GetParamInt(param, "buffSpecialValue");
            int[] buffLvUpValRatio = ConfigUtils.GetParamIntArray(param, "lev_up_val_ratio");
            // The temporary path builds a single attribute aimed at this buff id; both type and
            // value must be nonzero for it to apply.
            if (!dealWithd && buffSpecialType != 0 && buffSpecialValue != 0)
            {
                ScSpecAttr scSpecAttr = new ScSpecAttr()
                {
                    way = buffSpecialType,
                    value = buffSpecialValue,
                    target = new int[] { buffId },
                    lev_up_val_ratio = buffLvUpValRatio
                };
                battleHeroSpecialAttributeCtrl.DoSpecialAttributeAction(this, scSpecAttr);
                battleHeroSpecialAttributeCtrl.DoFinalSpecialAttributeAction(this, scSpecAttr);
                dealWithd = true;
            }

            //是否增加英雄类型
            int entityId = ConfigUtils.GetParamInt(param, "entityId");
            // The source falls back to the target when no positive 'entityId' is given. A source
            // that is not a hero, strategy or summon kind is skipped unless the target itself is a
            // summon unit.
            if (!dealWithd && (entityId > 0 || bindEntity != null))
            {
                BattleBaseEntity sourceEntity = null;
                if(entityId > 0)
                {
                    sourceEntity = battleEntityProxy.GetEntity(entityId);
                }
                else
                {
                    sourceEntity = bindEntity;
                }
			
                if (sourceEntity != null && sourceEntity.isValid)
                {
                    // 如果产生者是怪物则不需要技巧性处理;如果是同坐标怪物的表现类怪物也添加技巧性处理
                    if (sourceEntity.IsHero()
                        || sourceEntity.IsRampartStrategyUnit()
                        || sourceEntity.IsRoleStrategy()
                        || sourceEntity.IsHeroSummonMonster()
                        || sourceEntity.IsSummonUnit() || bindEntity.IsSummonUnit())
                    {
                        EntityData sourceEntityData = sourceEntity.entityData;
                        foreach(ScSpecAttr scAttr in sourceEntityData.specialAttr)
                        {
                            battleHeroSpecialAttributeCtrl.DoSpecialAttributeAction(this, scAttr);
                        }
                        foreach(ScSpecAttr scAttr in sourceEntityData.specialAttr)
                        {
                            battleHeroSpecialAttributeCtrl.DoFinalSpecialAttributeAction(this, scAttr);
                        }

                        dealWithd = true;
                    }
                }
            }

            //加debuff持续时间
            if(config.spec_type != 0)
            {
                // Any buff with a nonzero spec_type is passed to the debuff duration extension
                // handler.
                battleHeroEchoAttributeCtrl.HandleDebuffDurationExtension(this);
            }

            // Monster targets also apply their own special attributes, whatever dealWithd says,
            // but only through the non-final action.
            if (bindEntity !=  null)
            {
                if (bindEntity.IsMonster())
                {
                    BattleNpcEntity npcEntity = (BattleNpcEntity)bindEntity;
                    if (npcEntity.GetEntityData().specialAttr != null)
                    {
                        foreach (ScSpecAttr scAttr in npcEntity.GetEntityData().specialAttr)
                        {
                            battleHeroSpecialAttributeCtrl.DoSpecialAttributeAction(this, scAttr);
                        }
                    }
                }
            }
            
            // A top-level buff of type 13 reports frozen, and one whose spec_type is frozen
            // reports firing; type 13 wins if both hold. Children skip this, so a stack reports
            // only once.
            if (!isOverlayChild)
            {
                BattleDefine.MonsterTriggerMode frozenType = BattleDefine.MonsterTriggerMode.none;
                if (IsConfigFrozen())
                {
                    frozenType = BattleDefine.MonsterTriggerMode.frozen;
                }
                else if (IsConfigFiring())
                {
                    frozenType = BattleDefine.MonsterTriggerMode.firing;
                }

                if (frozenType != BattleDefine.MonsterTriggerMode.none)
                {
                    battleEventCtrl.OnMonsterTriggerMode(bindEntity.entityData.id, new List<int>() { buffId }, frozenType);
                }
            }

            // For buffs flagged isShowEffectOnExecute, the effect waits for the first counted
            // OnExecute in CheckoutExecute.
            if (!isShowEffectOnExecute)
            {
                LoadEffect();
            }
        }






        /// <summary>
        /// 处理更新
        /// </summary>
        public void UpdateLogic(int delta)
        {
            // A buff flagged for removal stops ticking entirely, including its children and stack
            // timers.
            if (isRemove)
            {
                return;
            }
            time += delta;
            // A parent with children does not execute itself; its children tick and run their own
            // intervals. OnUpdate, the stack timers and the removal check still run on the parent.
            if (overlayList != null)
            {
                OverlayUpdateLogic(delta);
            }
            else
            {
                CheckoutExecute(delta);
            }
            OnUpdate(delta);
		
            // Stack timers age before the removal check, so layers that expire this frame are
            // already counted when removal is decided.
            UpdateOverlayResult(delta);
            CheckoutRemove();


            if (isShowProgress)
            {
                // Example: time 500 of lastTime 2000 gives 0.25.
                float percent = 1 * (float) time / lastTime;
                ((HeroEntityTopView) (bindEntity.entityTop)).RefreshProgress(percent);
            }
        }

        public void OverlayUpdateLogic(int delta)
        {
            // Ids are collected and removed after the loop, so the map is not changed while
            // Items() is being enumerated.
            List<int> bDelList = null;
            foreach (Game.Logic.FifoMap<int, BuffBase>.Node nodeBuff in overlayList.Items())
            {
                BuffBase childBuf = nodeBuff.Value;
                childBuf.UpdateLogic(delta);
                if (childBuf.IsRemove())
                {
                    childBuf.Remove();
                    if (bDelList == null)
                    {
                        bDelList = new List<int>();
                    }
                    bDelList.Add(childBuf.id);
                    // Each expired child lowers overlayNum. minOverlayId moves forward when the
                    // expired child carries it, and the parent is flagged for removal once no
                    // layers remain.
                    --overlayNum;

                    //顺序
                    if (childBuf.overlayId == minOverlayId)
                    {
                        ++minOverlayId;
                    }
                    if (overlayNum <= 0)
                    {
                        SetRemove(true);
                    }
                }
            }

            if (bDelList != null)
            {
                foreach (int id in bDelList)
                {
                    overlayList.Remove(id);
                }
            }
            bDelList = null;
        }

        /// <summary>
        /// 减少叠加数量
        /// </summary>
        public void ReduceOverlayNum(int num)
        {
            // 如果num比实际的叠加数大,那么还是要一个一个弹出并销毁
            for (int i = 1; i <= num; i++)
            {
                // Children are popped from the head, the end BaseOverlay pushes to. If num exceeds
                // the layers, the next iteration finds overlayNum 0, flags the whole buff and
                // stops. Example: 2 layers and num 3 remove both and then flag removal.
                if (overlayNum > 0)
                {
                    BuffBase buff = overlayList.PopHead();
                    buff.Remove();
                    overlayNum--;
                    if (buff.overlayId == minOverlayId)
                    {
                        ++minOverlayId;
                    }
                }
                else
                {
                    SetRemove(true);
                    break;
                }
            }
        }

        /// <summary>
        /// 处理渲染更新
        /// </summary>
        public void UpdateRender(float delta, float frameLerp)
        {
            // Render updates stop as soon as the buff is flagged for removal.
            if (isRemove)
            {
                return;
            }
            OnUpdateRender(delta, frameLerp);
        }

        /// <summary>
        /// 检定执行
        /// </summary>
        public void CheckoutExecute(int delta)
        {
            // Interval execution: delta accumulates into intervalTime, and a positive
            // tempNeedIntervalTime overrides needIntervalTime. At most one execution happens per
            // call and the remainder carries over. Example: wait 500, intervalTime 480 and delta
            // 50 give 530, so it executes and keeps 30.
            if (IsMaxExecNum())
            {
                return;
            }
            intervalTime += delta;
            int needTime = tempNeedIntervalTime > 0 ? tempNeedIntervalTime : needIntervalTime ;
            if (intervalTime < needTime)
            {
                return;
            }

            intervalTime -= needTime;
            // The next wait is loaded before OnExecute runs, so the interval that just elapsed
            // used the previous value.
            SetIntervalIndex();
            // Only a true OnExecute counts toward maxExecuteNum. The deferred effect is shown on
            // the first counted execution unless the buff is permanent (lastTime -1), and the flag
            // is then cleared.
            if (OnExecute())
            {
                execNum++;
                if (isShowEffectOnExecute && lastTime != -1)
                {
                    ShowEffect();
                    isShowEffectOnExecute = false;
                }
            }
        }

        public void SetIntervalIndex()
        {
            // Walks exec_interval_time once and then stays on its last entry. Example: [100, 200,
            // 500] gives waits of 100, then 200, then 500 for every later execution.
            if (intervalNum > 0 && intervalIndex < intervalNum)
            {
                intervalIndex++;
                needIntervalTime = config.exec_interval_time[intervalIndex - 1];
            }
        }

        /// <summary>
        /// 是否已执行
        /// </summary>
        public bool IsExecute()
        {
            return execNum > 0;
        }

        /// <summary>
        /// 设置删除
        /// </summary>
        public void SetRemove(bool flag = true)
        {
            // Clearing the flag also asks the entity proxy to cancel any pending removal, which
            // BaseReset and ResetTime depend on when reviving a buff.
            isRemove = flag;
            if (!flag)
            {
                battleEntityProxy.CancelRemoveBuff(this);
            }
        }

        /// <summary>
        /// 是否删除
        /// </summary>
        public bool IsRemove()
        {
            return isRemove;
        }

        /// <summary>
        /// 是否时间已用完
        /// </summary>
        public bool IsTimeout()
        {
            // A duration of zero or below, including -1, never times out by time alone.
            if (lastTime <= 0)
            {
                return false;
            }
            return time >= lastTime;
        }

        /// <summary>
        /// 是否最大执行次数
        /// </summary>
        public bool IsMaxExecNum()
        {
            // A maxExecuteNum of zero or less means no execution limit.
            if (maxExecuteNum <= 0)
            {
                return false;
            }
            return execNum >= maxExecuteNum;
        }

        /// <summary>
        /// 增加执行次数
        /// </summary>
        public void AddExecNum()
        {
            // Lets subclasses count executions outside CheckoutExecute, which affects IsMaxExecNum
            // and the OnEvent guard.
            execNum++;
        }

        /// <summary>
        /// 删除
        /// </summary>
        public void Remove()
        {
            // Teardown order: children go first, then event listeners, the buff linked through
            // '移除标识', the OnDestroy hook, entity and source links, and finally DeleteMe. The
            // isDestroy guard returns early only after Destroy has run, because this method does
            // not set the flag itself.
            if (isDestroy == true)
            {
                return;
            }
            if (overlayList != null)
            {
                List<int> bDelList = overlayList.Count > 0 ? new List<int>() : null;
                foreach (Game.Logic.FifoMap<int, BuffBase>.Node nodeBuff in overlayList.Items())
                {
                    BuffBase childBuf = nodeBuff.Value;
                    childBuf.Remove();
                    bDelList.Add(childBuf.id);
                }

                if (bDelList != null)
                {
                    foreach (int id in bDelList)
                    {
                        overlayList.Remove(id);
                    }
                }
                bDelList = null;
                overlayList = null;
            }
            RemoveEvent();
            RemoveSignBuff();
            OnDestroy();
            RemoveEntityBuff();
            DeleteMe();
        }



        /// <summary>
        /// 销毁
        /// </summary>
        public void Destroy()
        {
            // Same teardown as Remove, but isDestroy is set before anything else, so any repeat
            // call returns at once.
            if (isDestroy == true)
            {
                return;
            }
            // 是销毁不是移除，无关联关系时不会对BUFF自身影响
            isDestroy = true;
            if (overlayList != null)
            {
                List<int> bDelList = overlayList.Count > 0 ? new List<int>() : null;
                foreach (Game.Logic.FifoMap<int, BuffBase>.Node nodeBuff in overlayList.Items())
                {
                    BuffBase childBuf = nodeBuff.Value;
                    childBuf.Remove();
                    bDelList.Add(childBuf.id);
                }

                if (bDelList != null)
                {
                    foreach (int id in bDelList)
                    {
                        overlayList.Remove(id);
                    }
                }
                bDelList = null;
                overlayList = null;
            }
            RemoveEvent();
            RemoveSignBuff();
            OnDestroy();
            RemoveEntityBuff();
            DeleteMe();
        }

        /// <summary>
        /// 移除实体中的Buff
        /// </summary>
        public void RemoveEntityBuff()
        {
            // Runs once per instance thanks to the flag. Create also calls it directly on an
            // expired old buff, so a later Remove of that buff skips the detach.
            if (isRemoveEntity)
            {
                return;
            }
            isRemoveEntity = true;
            if (bindEntity != null)
            {
                bindEntity.RemoveBuff(buffId, id);
                if (IsHeroControlBuff())
                {
                    bindEntity.RemoveControlBuff(buffId, id);
                }
            }
            // Mirrors AddBuff: only top-level buffs drop their record from the source entity named
            // by 'entityId'.
            int entityId = ConfigUtils.GetParamInt(param, "entityId");
            if (isOverlayChild == false && entityId != 0)
            {
                BattleBaseEntity sourceEntity = battleEntityProxy.GetEntity(entityId);
                if (sourceEntity != null)
                {
                    sourceEntity.RemoveSourceBuff(id);
                }
            }
        }

        /// <summary>
        /// 设置特效开始时间
        /// </summary>
        protected void SetStartLifetime(int value, string nodeName)
        {
            // Does nothing when no effect is loaded.
            if (effect != null)
            {
                effect.SetStartLifetime(value, nodeName);
            }
        }
        
        /// <summary>
        /// 加载特效
        /// </summary>
        public void LoadEffect()
        {
            // Deletes any current effect first, so reloading never leaves two playing. An effectId
            // of 0 means no effect.
            if (effect != null)
            {
                effect.DeleteMe();
                effect = null;
            }
            if (effectId == 0)
            {
                return;
            }
		    
            BattleBaseEntity parentEntity = null;
            // Effects listed in dicRampartStrategyEffectConfigId attach to the group's rampart
            // center. They are skipped entirely for targets that are neither a real rampart nor a
            // role strategy.
            if (BattleDefine.dicRampartStrategyEffectConfigId.Contains(effectId))
            {
                if (bindEntity.IsRealRampart() || bindEntity.IsRoleStrategy())
                {
                    parentEntity = battlePvpProxy.GetRampartCenterEntity(bindEntity.entityData.groupIndex);
                }
                else
                {
                    return;
                }
            }
            else
            {
                parentEntity = bindEntity;
            }

            effect = new UnitEffect(this.groupIndex);
            // Damage buffs (type 1) play their effect as a hit-type effect.
            if (config.buff_type == 1) //DmgEntityBuff
            {
                effect.SetEffectType(EffectDefine.EffectType.hit);
            }
            effect.SetConfig(effectId);
            effect.BindEntity(parentEntity);
            effect.Play();
        }

        /// <summary>
        /// 改变特性
        /// </summary>
        public void ChangeEffect()
        {
            // Layer effects are keyed by the current overlayNum, and with no entry for this count
            // the existing layer effect stays. The args check skips rebuilding an effect already
            // shown for this count, and an entry of 0 leaves the current effect untouched.
            if (!config.layer_effects.TryGetValue(overlayNum, out int newEffect))
            {
                return;
            }

            if (newEffect != 0 && layerEffect != null && (int)layerEffect.args == overlayNum)
            {
                return;
            }
            if (newEffect != 0 && layerEffect != null)
            {
                layerEffect.DeleteMe();
                layerEffect = null;
            }
            if(newEffect != 0)
            {
                layerEffect = new UnitEffect(this.groupIndex);
                layerEffect.SetConfig(newEffect);
                layerEffect.SetArgs(overlayNum);
                layerEffect.BindEntity(bindEntity);
                layerEffect.Play();
            }
        }

        /// <summary>
        /// 叠加上限
        /// </summary>
        public bool CantOverlay()
        {
            // True at or above the cap; Create uses it to ignore overlay requests and to choose
            // OverlayMaxResult over OverlayResult.
            return this.overlayNum >= this.maxOverlayNum;
        }

        /// <summary>
        /// 获取叠加数量
        /// </summary>
        public int GetOverlayNum()
        {
            return this.overlayNum;
        }

        // 基础的叠加方式
        // 叠加buff的实体都是一个了
        public void BaseOverlay(BuffBase buff)
        {
            // Called on the parent of an overlay stack with a freshly built child. A child already
            // flagged for removal is torn down instead of stacked, though the spec count and the
            // zero-delta update below still run.
            if (IsRemove())
            {
                PrintUtils.LogError("不应该进来这里");
            }
            if (buff.IsRemove())
            {
                buff.Remove();
            }
            else
            {
                // The first child creates the map and sets the counters to 1. Later children
                // increment overlayNum, the live layers, and overlayCount, a running id that gives
                // each child its overlayId. minOverlayId tracks the oldest child still alive. time
                // resets, so the parent's progress restarts.
                if (overlayList == null)
                {
                    overlayList = new Game.Logic.FifoMap<int, BuffBase>();
                    overlayNum = 1;
                    overlayCount = 1;
                    minOverlayId = 1;
                }
                else
                {
                    overlayNum++;
                    overlayCount++;
                }
                time = 0;
                battleEventCtrl.OnBuffOverlayChange(bindEntity.entityData.id, buffId, overlayNum);
                buff.overlayId = overlayCount;
                overlayList.PushHead(buff.id, buff);
                ChangeEffect();
            }
            // Each stacking call adds one to the entity's spec count, matching the single
            // increment Create makes for non-stacking buffs.
            if (config.spec_type != (int)BuffDefine.SpecType.none)
            {
                bindEntity.AddSpecTypeCount((BuffDefine.SpecType)config.spec_type);
            }
            // A zero-delta update gives the new child its first interval and removal check
            // straight away.
            buff.UpdateLogic(0);
        }

        public void BaseReset(Dictionary<string, object> param)
        {

            // Moves the source record using the 'entityId' from the incoming param. It removes
            // this id from that entity, swaps in the new param, then adds the record back.
            int entityId = ConfigUtils.GetParamInt(param, "entityId");
            if (isOverlayChild == false && entityId != 0)
            {
                BattleBaseEntity sourceEntity = battleEntityProxy.GetEntity(entityId);
                if (sourceEntity != null)
                {
                    sourceEntity.RemoveSourceBuff(id);
                }
            }

            this.param = param;
            if (isOverlayChild == false && entityId != 0)
            {
                BattleBaseEntity sourceEntity = battleEntityProxy.GetEntity(entityId);
                if (sourceEntity != null)
                {
                    sourceEntity.AddSourceBuff(this, id);
                }
            }

            // Full restart. It cancels pending removal, restores the duration from realLastTime or
            // the config, and reapplies control reduction. It then zeroes stack counters, elapsed
            // time, executions and the interval sequence before OnReset and the layer effect
            // refresh.
            SetRemove(false);
            lastTime = realLastTime == 0 ? config.last_time : realLastTime;
            ComputeControlRatio();
            overlayNum = 0;
            overlayCount = 0;
            time = 0;

            execNum = 0;
            intervalTime = 0;
            intervalIndex = 1;
            if (intervalNum > 0)
            {
                needIntervalTime = config.exec_interval_time[intervalIndex - 1];
            }
            OnReset();
            ChangeEffect();
            if (isResetReshowEffect)
            {
                ReShowEffect();
            }
        }

        /// <summary>
        /// 时间重置
        /// </summary>
        protected void ResetTime()
        {
            // Like BaseReset, but only the clock and the duration restart; executions, interval
            // progress and stacks are kept.
            SetRemove(false);
            lastTime = realLastTime == 0 ? config.last_time : realLastTime;
            ComputeControlRatio();
            time = 0;
            if (isResetReshowEffect)
            {
                // 重新显示，动画完美
                ReShowEffect();
            }
        }

        /// <summary>
        /// Shortens lastTime by the target's control resistance. A non-null argument is remembered
        /// in resistAttrName for later resets. With no name ever set nothing changes and false is
        /// returned. It also returns false when resistance flags the buff for removal.
        /// </summary>
        public bool ComputeControlRatio(string _resistAttrName = null)
        {
            if(_resistAttrName == null)
            {
                _resistAttrName = this.resistAttrName;
            }
            else
            {
                this.resistAttrName = _resistAttrName;
            }
            if (this.resistAttrName == null)
            {
                return false;
            }
            // First pass uses real_all_resist for the config's defense_id, in per mille. 1000 or
            // more flags removal; 1 to 999 scales lastTime by (1000 - resist) / 1000. Example:
            // 3000 with 250 becomes 2250.
            long control_resist = bindEntity.GetTotalAttr(BattleDefine.Attr.real_all_resist, config.defense_id) ;
            if (control_resist != 0)
            {
                if (control_resist >= 1000)
                {
                    // 保底机制，控制率超过1000，无法造成持续伤害
                    SetRemove(true);
                    return false;
                }
                else if (control_resist > 0)
                {
                    // 真实持续时间缩短 控制率/1000
                    int s_controlTime = (int)IntMath.Divide(lastTime * (1000 - control_resist), 1000);
                    SetLastTime(s_controlTime);
                }
            }

            // Second pass, only for buffs with a nonzero '控制率': the named resistance plus
            // all_resist, reduced by the attacker's ignore ratio. Example: 200 + 100 with no
            // ignore gives 300, so lastTime 2000 becomes 1400. Above 1000 flags removal; exactly
            // 1000 yields 0, which SetLastTime ignores.
            if (GetInt("控制率", 0) != 0)
            {
                BattleBaseEntity source = battleEntityProxy.GetEntity(ConfigUtils.GetParamInt(param, "entityId"));
                int atkIgnoreResist = source != null && source.IsHero() ? ((BattleHeroEntity)source).GetConfigData().ignore_resist_ratio : 0;
                if (GetInt("忽视抗控率", 0) != 0)
                {
                    // In cross PVP a configured '忽视抗控率' of 300 adds 200; any other configured
                    // amount is added as it stands.
                    if (battleProxy.IsCrossPvp() && GetInt("忽视抗控率") == 300)
                    {
                        atkIgnoreResist += 200;
                    }
                    else
                    {
                        atkIgnoreResist += GetInt("忽视抗控率");
                    }
                }
                // 添加控制率，除了技能本身
                long c1 = bindEntity.GetTotalAttr(resistAttrName);
                long cAll = bindEntity.GetTotalAttr(BattleDefine.Attr.all_resist);
                c1 = IntMath.Divide((c1 + cAll) * (1000 - atkIgnoreResist), 1000);
                if (c1 > 1000)
                {
                    // 保底机制，控制率超过1000，无法造成持续伤害
                    SetRemove(true);
                    return false;
                }
                else if (c1 > 0)
                {
                    // 真实持续时间缩短 控制率/1000
                    int s_controlTime = (int)IntMath.Divide(lastTime * (1000 - c1), 1000);
                    SetLastTime(s_controlTime);
                }
            }

            // 额外的持续时间
            int extraLastTime = GetInt("额外真实持续时间", 0);
            // A nonzero '额外真实持续时间' is added after both reductions, so the extra time itself is not
            // reduced.
            if (extraLastTime != 0)
            {
                SetLastTime(lastTime + extraLastTime);
            }
            return true;
        }


        /// <summary>
        /// 添加事件
        /// </summary>
        public void AddEvent(int eventType, BattleEventParam eventParam)
        {
            // The callback is routed through OnEvent, so removed or exhausted buffs ignore events.
            // A second registration for the same type replaces the stored entry.
            eventParam.callBase = OnEvent;
            events[eventType] = eventParam;
            battleEventCtrl.AddListener(eventType, eventParam);
        }

        /// <summary>
        /// 事件回调
        /// </summary>
        protected virtual long OnEvent(BattleEventCallParam param, int eventType)
        {
            // Returns 0 without calling the handler when the type is not registered, the buff is
            // flagged for removal, or it has reached maxExecuteNum.
            if (events.ContainsKey(eventType) == false)
            {
                return 0;
            }
            if (IsRemove())
            {
                return 0;
            }
            if (IsMaxExecNum())
            {
                return 0;
            }
            BattleEventParam eventParam = events[eventType];
            return eventParam.callParam(param, eventType);
        }

        /// <summary>
        /// 移除事件
        /// </summary>
        public void RemoveEvent(int eventType = 0)
        {
            // A positive type removes that single listener; 0, the default, removes all of them.
            if (eventType > 0)
            {
                if (events.ContainsKey(eventType) == false)
                {
                    return;
                }
                BattleEventParam eventParam = events[eventType];
                battleEventCtrl.RemoveListener(eventType, eventParam);
                events.Remove(eventType);
            }
            else
            {
                foreach (KeyValuePair<int, BattleEventParam> pair in events)
                {
                    battleEventCtrl.RemoveListener(pair.Key, pair.Value);
                }
                events.Clear();
            }
        }

        /// <summary>
        /// 移除Buff标识
        /// 标识为0表示没有对象，可添加取消
        /// 标识为N数量，执行完成后检定数量移除其他Buff
        /// </summary>
        public void RemoveSignBuff()
        {
            // '移除标识' names another buff id on the same entity. An overlay child lowers that buff's
            // overlayNum and flags it once it reaches zero. A reset or keep buff flags it
            // directly. Other overlay types do nothing.
            int removeSign = GetInt("移除标识", 0);
            if (removeSign == 0)
            {
                return;
            }
		    if (overlayType == BuffDefine.Overlay.overlay && isOverlayChild)
            {
                BuffBase removeSignBuff = bindEntity.GetBuffById(removeSign);
                if (removeSignBuff != null)
                {
                    removeSignBuff.overlayNum--;
				    if (removeSignBuff.overlayNum <= 0)
				    {
					    removeSignBuff.SetRemove(true);
				    }
                }
            }
            else if ((overlayType == BuffDefine.Overlay.reset || overlayType == BuffDefine.Overlay.keep))
            {
                BuffBase removeSignBuff = bindEntity.GetBuffById(removeSign);
                if (removeSignBuff != null)
                {
                    removeSignBuff.SetRemove(true);
                }
            }
        }

        /// <summary>
        /// 刷新显示特效
        /// </summary>
        public void ReShowEffect()
        {
            // Toggling active off and on restarts a loaded effect; with no live game object the
            // effect is loaded again.
            if (effect != null && effect.gameObject != null)
            {
                effect.SetActive(false);
                effect.SetActive(true);
            }
            else
            {
                LoadEffect();
            }
        }

        /// <summary>
        /// 显示特效
        /// </summary>
        public void ShowEffect()
        {
            // Shows the existing effect if it has a game object, otherwise loads it through
            // LoadEffect.
            if (effect != null && effect.gameObject != null)
            {
                effect.SetActive(true);
            }
            else
            {
                LoadEffect();
            }
        }

        /// <summary>
        /// 隐藏特效
        /// </summary>
        public void HideEffect()
        {
            if (effect != null)
            {
                effect.SetActive(false);
            }
        }

        /// <summary>
        /// buff继续叠加
        /// </summary>
        /// <param name="param">参数</param>
        protected virtual void OverlayResult(Dictionary<string, object> param)
        {
            // overlay_result stacking: time resets and one layer is added, or 'fixOverNum' capped
            // by the room left. Example: cap 5, 3 layers and fixOverNum 4 add min(4, 2) = 2. Each
            // new layer gets its own zero timer.
            time = 0;
            int buffOverlayNum = 1;

            int buffFixOverNum = ConfigUtils.GetParamInt(param, "fixOverNum");
            if (buffFixOverNum != 0)
            {
                // 取最小值，如果配置值达到最大值其他不累加
                buffOverlayNum = math.min(buffFixOverNum, maxOverlayNum - overlayNum);
            }
            

            overlayNum += buffOverlayNum;

            for (int i = 1; i <= buffOverlayNum; i++)
            {
                overlayTimeList.Add(0);
            }

            battleEventCtrl.OnBuffOverlayChange(bindEntity.entityData.id, buffId, overlayNum);
            OnOverlay(param);

            ChangeEffect();
        }

        /// <summary>
        /// 更新buff叠加结果
        /// </summary>
        protected virtual void UpdateOverlayResult(int delta)
        {
            // Applies only to buffs configured as overlay_result with a nonzero last_time.
            if (config.overlay_type != (int)BuffDefine.Overlay.overlay_result)
            {
                return;
            }
		
            if (config.last_time == 0)
            {
                return;
            }

            // A layer counts as live while its timer is below lastTime; timers are only aged,
            // never removed. Example: timers [100, 900], lastTime 1000 and delta 200 become [300,
            // 1100], so overlayNum drops from 2 to 1 and OnRemoveOverlay runs. The hook is skipped
            // when the count reaches 0.
            int newNum = 0;
            for (int i = 0; i < overlayTimeList.Count; i++)
            {
                int time = overlayTimeList[i] + delta;
                if (time < lastTime)
                {
                    newNum++;
                }
                overlayTimeList[i] = time;
            }
            
            int reduceNum = newNum - overlayNum;
            overlayNum = newNum;

            if (reduceNum != 0 && overlayNum > 0)
            {
                OnRemoveOverlay();
            }
        }

        /// <summary>
        /// 移除叠加Buff
        /// </summary>
        public void RemoveOverlayBuff(int num)
        {
            // Asking for at least all layers flags the whole buff. Otherwise children are removed
            // in enumeration order until num is spent. Only overlay stacks with child instances
            // change here; overlay_result layers are untouched.
            if (num >= overlayNum)
            {
                SetRemove(true);
                return;
            }
            if (overlayList != null)
            {
                List<int> bDelList = overlayList.Count > 0 ? new List<int>() : null;
                foreach (Game.Logic.FifoMap<int, BuffBase>.Node nodeBuff in overlayList.Items())
                {
                    BuffBase childBuf = nodeBuff.Value;
                    childBuf.Remove();
                    bDelList.Add(childBuf.id);

                    overlayNum--;

                    //顺序
                    if (childBuf.overlayId == minOverlayId)
                    {
                        ++minOverlayId;
                    }

                    --num;
                    if (num <= 0)
                    {
                        break;
                    }
                }

                if (bDelList != null)
                {
                    foreach (int id in bDelList)
                    {
                        overlayList.Remove(id);
                    }
                }
                bDelList = null;
            }
        }

        /// <summary>
        /// 设置主动改变范围
        /// </summary>
        public void SetGeometryRange(int radius)
        {
            // Replaces the configured range with a circle of the given radius; GetGeometryRange
            // prefers it from then on.
            geometryRange = new Game.BussinessData.RangeInfo(RangeDefine.RangeType.circle, null)
            {
                radius = radius
            };
        }
        /// <summary>
        /// 获取范围
        /// </summary>
        public Game.BussinessData.RangeInfo GetGeometryRange()
        {
            // Falls back to the configured range when no range has been set.
            if (geometryRange != null)
            {
                return geometryRange;
            }
            return config.geometry_range;
        }

        /// <summary>
        /// 获取间隔时间间隔比
        /// </summary>
        public float GetInterValTimeRatio()
        {
            // Progress toward the next execution. Example: 250 of 500 gives 0.5.
            int needTime = tempNeedIntervalTime != 0 ? tempNeedIntervalTime :needIntervalTime;
            return this.intervalTime * 1.0f / needTime;
        }

        /// <summary>
        /// 获取临时间隔时间
        /// </summary>
        public int GetTempNeedIntervalTime()
        {
            // A value of 0 means there is no temporary override.
            if (tempNeedIntervalTime == 0)
            {
                return needIntervalTime;
            }
            return tempNeedIntervalTime;
        }

        /// <summary>
        /// 添加添加Buff
        /// </summary>
        public void AddAppendBuffs(int buffId)
        {
            // These extra ids are created on every Create call that returns or builds this
            // instance.
            extraAppendBuffs.Add(buffId);
        }

        /// <summary>
        /// 添加移除BUFF时额外添加
        /// </summary>
        public void AddCreateBuffsByRemove(int buffId)
        {
            // Created in __delete after the config's create_buffs_by_remove entries.
            extraCreateBuffsByRemove.Add(buffId);
        }

        /// <summary>
        /// 设置BUFF修正值
        /// </summary>
        protected void SetBuffFixParams(string key, int value)
        {
            buffFixParams[key] = value;
        }

        /// <summary>
        /// 添加BUFF修正值
        /// </summary>
        protected void ChangeBuffFixParams(string key, int value)
        {
            // Adds to an existing modifier, or starts it at value.
            if (buffFixParams.TryGetValue(key, out var outValue))
            {
                buffFixParams[key] = outValue + value;
            }
            else
            {
                buffFixParams[key] = value;
            }
        }

        /// <summary>
        /// 获得BUFF修正值
        /// </summary>
        protected int GetBuffFixParams(string key)
        {
            if (buffFixParams.TryGetValue(key, out var value))
            {
                return value;
            }
            return 0;
        }

        /// <summary>
        /// 改变 Buff概率伤害类 数值
        /// value：千分比 1000：100%
        /// </summary>
        public void ChangeFinalBuffProbDmgValue(int value)
        {
            // Keeps the base value recoverable: the stored total is subtracted from the current
            // configParam value before the new share is added, so each call works from the
            // original. Example: base 300 with a share of 150 gives 450; the next call subtracts
            // 150 to get 300 back, adds its own share and stores the larger total.
            int cfgProbValue = GetInt("概率伤害", 0);
            if (cfgProbValue == 0)
            {
                return;
            }

            int finalBuffProbDmgValue = GetBuffFixParams("finalBuffProbDmgValue");
            int newConfigValue = cfgProbValue - finalBuffProbDmgValue;
            finalBuffProbDmgValue += BattleHelper.CalPctValue(newConfigValue, value);
            SetBuffFixParams("finalBuffProbDmgValue", finalBuffProbDmgValue);
            configParam["概率伤害"].SetValue(newConfigValue + finalBuffProbDmgValue);
        }

        /// <summary>
        /// 改变 Buff数值类 数值
        /// value：千分比 1000：100%
        /// </summary>
        public void ChangeFinalBuffValue(int value)
        {
            // Runs only when '概率伤害' is nonzero. It then rescales '数值' the same way, recovering the
            // base by subtracting the stored finalBuffValue.
            if (GetInt("概率伤害", 0) == 0)
            {
                return;
            }

            int cfgProbValue = GetInt("数值", 0);
            int finalBuffValue = GetBuffFixParams("finalBuffValue");
            int newConfigValue = cfgProbValue - finalBuffValue;

            finalBuffValue += BattleHelper.CalPctValue(newConfigValue, value);
            SetBuffFixParams("finalBuffValue", finalBuffValue);
            configParam["数值"].SetInt(newConfigValue + finalBuffValue);
        }

        public void ChangeFinalBuffFixValue(int value)
        {

            // Adds value to the stored finalBuffFixValue and writes the current '额外固定值' plus that
            // stored total back into configParam.
            int cfgProbValue = GetInt("额外固定值", 0);
            int finalBuffFixValue = GetBuffFixParams("finalBuffFixValue");

            finalBuffFixValue += value;
            SetBuffFixParams("finalBuffFixValue", finalBuffFixValue);
            configParam["额外固定值"].SetInt(cfgProbValue + finalBuffFixValue);
        }

        public void ChangeFinalLastingTime(int value)
        {
            // Same recover-and-rescale pattern applied to lastTime. Example: if the per-mille
            // share of 2000 comes to 500, lastTime becomes 2500, and a later call first subtracts
            // 500 to get 2000 back.
            int finalBuffLastTime = GetBuffFixParams("finalLastingTime");
            int newConfigValue = lastTime - finalBuffLastTime;


            finalBuffLastTime += BattleHelper.CalPerMilValue(newConfigValue, value);
            SetBuffFixParams("finalLastingTime", finalBuffLastTime);

            lastTime = newConfigValue + finalBuffLastTime;
        }

        /// <summary>
        /// 设置最后持续时间
        /// </summary>
        public void SetLastTime(int time)
        {
            // Zero or negative values are ignored, so no caller can set a duration of zero or
            // below through this method.
            if (time <= 0)
            {
                return;
            }
            lastTime = time;
        }

        /// <summary>
        /// 设置已经执行的时间
        /// </summary>
        public void SetTime(int time)
        {
            // Moves the elapsed clock, which IsTimeout and the progress bar both read.
            this.time = time;
        }

        /// <summary>
        /// 改变持续时间
        /// </summary>
        public void ChangeLastTimePercent(int ratio)
        {
            lastTime = BattleHelper.CalPctValue(lastTime, ratio);
        }

        /// <summary>
        /// 是否是会导致暂停的Buff
        /// </summary>
        public bool IsConfigFiring()
        {
            return config.spec_type == (int)BuffDefine.SpecType.frozen;
        }

        /// <summary>
        /// 是否是会导致冻结结的Buff
        /// </summary>
        public bool IsConfigFrozen()
        {
            // Type 13 is what InitBuff reports as frozen to the monster trigger event.
            return config.buff_type == 13; //FrozenStateBuff
        }

        /// <summary>
        /// 是否是会导致眩晕结的Buff
        /// </summary>
        public bool IsConfigDizziness()
        {
            return config.buff_type == 11; //DizzinessStateBuff
        }

        /// <summary>
        /// 是否是会导致轻浮的Buff
        /// </summary>
        public bool IsConfigDiaup()
        {
            return config.buff_type == 44; //LevitateStateBuff
        }

        /// <summary>
        /// 是否是会导致击退的BUFF
        /// </summary>
        public bool IsConfigKnockback()
        {
            // Knockback means a type 113 buff whose '类型' param is '击退'.
            return config.buff_type == 113 && //JumpBuff
                   GetString("类型") == "击退";
        }

        /// <summary>
        /// 是否控制型BUFF
        /// </summary>
        public bool IsHeroControlBuff()
        {
            // Control buffs are identified only by having a '控制率' key; AddBuff and
            // RemoveEntityBuff use this to keep the entity's control list in step.
            return ExistsParam("控制率");
        }

        public bool IsConfigPoison()
        {
            return config.spec_type == (int)BuffDefine.SpecType.poison && config.buff_type == 1; //DmgEntityBuff
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public virtual void OnAwake()
        {
        }

        /// <summary>
        /// 执行概率触发
        /// </summary>
        protected virtual bool OnExecute()
        {
            // Subclasses return true when an execution happened; only then does CheckoutExecute
            // count it and show a deferred effect.
            return false;
        }

        /// <summary>
        /// 执行BUFF效果
        /// </summary>
        protected virtual void OnTick()
        {
        }

        /// <summary>
        /// 取消BUFF
        /// </summary>
        protected virtual void OnCancel()
        {
        }

        /// <summary>
        /// 销毁Buff
        /// </summary>
        protected virtual void OnDestroy()
        {

        }

        /// <summary>
        /// 检定是否移除
        /// </summary>
        protected virtual void OnCheckoutRemove()
        {

        }

        /// <summary>
        /// 叠加
        /// </summary>
		protected virtual void OnOverlay(Dictionary<string, object> param)
        {

        }

        /// <summary>
        /// 移除叠加Buff
        /// </summary>
        protected virtual void OnRemoveOverlay()
        {

        }

        /// <summary>
        /// 重置Buff
        /// </summary>
        protected virtual void OnReset()
        {

        }




        /// <summary>
        /// 更新逻辑
        /// </summary>
        protected virtual void OnUpdate(int delta)
        {

        }


        /// <summary>
        /// 清除吸血护盾等
        /// </summary>
        public virtual void ClearAbsorbValue()
        {
        }

        /// <summary>
        /// 达到最大叠加数的处理
        /// </summary>
        protected virtual void OverlayMaxResult(Dictionary<string, object> param)
        {
        }

        /// <summary>
        /// 重置buff到初始状态=====：暂时给复制队伍功能使用
        /// </summary>
        public virtual void ResetBuff()
        {
        }

        public bool ExistsParam(string key)
        {
            // configParam is the per-instance clone made in InitBuff, so this and every getter
            // below need InitBuff to have run.
            return configParam.ContainsKey(key);
        }

        public bool IsParamInt(string key)
        {
            return ConfigUtils.IsParamInt(configParam, key);
        }
        
        /// <summary>
        /// 获取字符串
        /// </summary>
        public string GetString(string key)
        {
            // Missing keys yield null here and in the other reference getters. The Try variants
            // also return null or 0 when the stored type differs, while the plain getters leave
            // type handling to DynamicValueInfo.
            if (configParam.TryGetValue(key, out var value) == false)
            {
                return null;
            }
            return value.GetString();
        }

        /// <summary>
        /// 获取字符串列表
        /// </summary>
        public List<string> GetStringList(string key)
        {
            if (configParam.TryGetValue(key, out var value) == false)
            {
                return null;
            }
            return value.GetArrayString();
        }

        protected Game.BussinessData.IntMixArray GetIntMixArray(string key)
        {
            if (configParam.TryGetValue(key, out var value) == false)
            {
                return null;
            }
            return value.GetIntMixArray();
        }

        protected List<Game.BussinessData.IntMixArray> GetListIntMixArray(string key)
        {
            if (configParam.TryGetValue(key, out var value) == false)
            {
                return null;
            }
            return value.GetListIntMixArray();
        }

        /// <summary>
        /// 获取整数列表
        /// </summary>
        public List<int> GetIntList(string key)
        {
            if (configParam.TryGetValue(key, out var value) == false)
            {
                return null;
            }
            // Also returns null when the stored value is not an int array.
            if (value.IsArrayInt() == false)
            {
                return null;
            }
            return value.GetArrayInt();
        }

        /// <summary>
        /// 获取二维数组
        /// </summary>
        protected List<List<int>> GetInt2DList(string key)
        {
            if (configParam.TryGetValue(key, out var value) == false)
            {
                return null;
            }
            if (value.IsArrayArrayInt() == false)
            {
                return null;
            }
            return value.GetArrayArrayInt();
        }

        /// <summary>
        /// 获取三维数组
        /// </summary>
        protected List<List<List<int>>> GetInt3DList(string key)
        {
            if (configParam.TryGetValue(key, out var value) == false)
            {
                return null;
            }
            return value.GetArrayArrayArrayInt();
        }
        
        protected Dictionary<string, object> GetDictionary(string key)
        {
            if (configParam.TryGetValue(key, out var value) == false)
            {
                return null;
            }
            return value.GetDictionary();
        }

        protected List<Dictionary<string, object>> GetListDictionary(string key)
        {
            if (configParam.TryGetValue(key, out var value) == false)
            {
                return null;
            }
            return value.GetListDictionary();
        }

        protected List<List<int>> TryGetInt2DArray(string key)
        {
            if (configParam.TryGetValue(key, out var value) == false)
            {
                return null;
            }
            return value.GetArrayArrayInt();
        }

        public string TryGetString(string key)
        {
            if (configParam.TryGetValue(key, out var value) == false)
            {
                return null;
            }
            if (value.type != DynamicValueType.String)
            {
                return null;
            }
            return value.GetString();
        }

        public int TryGetInt(string key)
        {
            if (configParam.TryGetValue(key, out var value) == false)
            {
                return 0;
            }
            if (value.type != DynamicValueType.Int)
            {
                return 0;
            }

            return value.GetInt();
        }

        protected int GetInt(string key, int defaultValue = 0)
        {
            // A missing key yields defaultValue, or 0 when none is given.
            if (configParam.TryGetValue(key, out var value))
            {
                return value.GetInt();
            }
            
            if (defaultValue != 0)
            {
                return defaultValue;
            }
            
            return 0;
        }
        
        protected bool GetBool(string key)
        {
            if (configParam.TryGetValue(key, out var value) == false)
            {
                return false;
            }
            return value.GetBool();
        }

        protected  Game.BussinessData.RangeInfo GetRange(string key)
        {
            if (configParam.TryGetValue(key, out var value) == false)
            {
                return null;
            }
            return value.GetRangeInfo();
        }

        protected VInt3 GetVInt3(string key)
        {
            if (configParam.TryGetValue(key, out var value) == false)
            {
                // A missing key yields VInt3.Pop() instead of reading configParam.
                return VInt3.Pop();
            }
            return value.GetVInt3();
        }

        /// <summary>
        /// 主动改变范围倍率
        /// </summary>
        protected int GetGeometryRangeRatio()
        {
            // Integer division of the active radius by the configured one. Example: 300 over 150
            // gives 2, but 200 over 150 gives 1.
            return this.GetGeometryRange().radius / config.geometry_range.radius;
        }
    }
}
