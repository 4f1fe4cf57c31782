/*
 * Base for view helpers that are attached to a BaseView and act through it. The constructor fills
 * a set of static battle, guide and UI controller and proxy references from Facade, each only
 * while it is still null, so extensions built later share the instances the first one resolved.
 * Almost all public methods forward to the host view: lookups, sprite handling, and many BindEvent
 * and BindLastingEvent overloads, each passing one delegate type on. Subclasses implement OnShow
 * and may override the empty lifecycle hooks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game.BussinessData;
namespace Game.Bussiness
{
    public abstract class BaseViewExtend : BaseModule
    {
        /// <summary>
        /// The host view, set once in the constructor and used by every forwarding method, so it
        /// must not be null.
        /// </summary>
        protected BaseView baseView;
        
        /// <summary>
        /// These references are static, so one set is shared by all instances of every subclass;
        /// OnLuaReload fills them lazily and nothing here resets them.
        /// </summary>
        protected static BattleCtrl battleCtrl = null;

        protected static BattleProxy battleProxy = null;

        protected static BattlePvpProxy battlePvpProxy = null;

        protected static BattleChessProxy battleChessProxy = null;

        protected static BattleResultProxy battleResultProxy = null;

        protected static BattleLevelProxy battleLevelProxy = null;
        
        protected static BattleEntityProxy battleEntityProxy = null;

        protected static BattleFrameActionCtrl battleFrameActionCtrl = null;

        protected static BattleEnterCtrl battleEnterCtrl = null;

        protected static BattleRogueCtrl battleRogueCtrl = null;

        protected static BattlePvpCtrl battlePvpCtrl = null;

        protected static BattleHeroEchoAttributeCtrl battleHeroEchoAttributeCtrl = null;

        protected static BattleEventCtrl battleEventCtrl = null;

        protected static BattleAiCtrl battleAiCtrl = null;

        protected static BattleLockStepCtrl battleLockStepCtrl = null;
        
        protected static BattleReportCtrl battleReportCtrl = null;
        
        protected static BattleLiveHeroDataCtrl battleLiveHeroDataCtrl = null;
        
        protected static BattleConfigProxy battleConfigProxy = null;
        
        protected static BattleAttrChangeCtrl battleAttrChangeCtrl = null;
        
        protected static BattleOverCtrl battleOverCtrl = null;

        protected static BattleGuildChallengeCtrl battleGuildChallengeCtrl = null;

        protected static BattleTowerCtrl battleTowerCtrl = null;

        protected static PlayerBaseGuideCtrl playerBaseGuideCtrl = null;

        protected static PlayerGuideCtrl playerGuideCtrl = null;

        protected static PlayerGuideEventCtrl playerGuideEventCtrl = null;

        protected static PlayerBattleGuideCtrl playerBattleGuideCtrl = null;

        protected static BattleTemplateCtrl battleTemplateCtrl = null;
        protected static BattleChristmasChallengeCtrl battleChristmasChallengeCtrl = null;

        protected static BattleDataProxy battleDataProxy = null;

        protected static MainUICtrl mainUICtrl = null;
        protected static DungeonProxy dungeonProxy = null;
        
        /// <summary>
        /// Order matters: the host is stored first, then the shared references are resolved, then
        /// GetModuleClass runs, and last OnBindBeforeEvent. Because that virtual call is made from
        /// the base constructor, an override runs before the subclass constructor body, so fields
        /// assigned in that body are not set yet.
        /// </summary>
        public BaseViewExtend(BaseView baseView)
        {
            this.baseView = baseView;
            OnLuaReload();
            GetModuleClass();
            OnBindBeforeEvent();
        }

        /// <summary>
        /// Each static field is looked up only while it is null, so a later view reuses the first
        /// lookup; a lookup that returned null is tried again by the next view built.
        /// </summary>
        void OnLuaReload()
        {
            if (null == battleCtrl)
            {
                battleCtrl = Facade.GetCtrl<BattleCtrl>();
            }
            
            if (null == battleProxy)
            {
                battleProxy = Facade.GetProxy<BattleProxy>();
            }

            if (null == battlePvpProxy)
            {
                battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
            }
            
            if (null == battleChessProxy)
            {
                battleChessProxy = Facade.GetProxy<BattleChessProxy>();
            }
            
            if (null == battleResultProxy)
            {
                battleResultProxy = Facade.GetProxy<BattleResultProxy>();
            }
            
            if (null == battleLevelProxy)
            {
                battleLevelProxy = Facade.GetProxy<BattleLevelProxy>();
            }

            if (null == battleEntityProxy)
            {
                battleEntityProxy = Facade.GetProxy<BattleEntityProxy>();
            }

            if (null == battleFrameActionCtrl)
            {
                battleFrameActionCtrl = Facade.GetCtrl<BattleFrameActionCtrl>();
            }

            if (null == battleEnterCtrl)
            {
                battleEnterCtrl = Facade.GetCtrl<BattleEnterCtrl>();
            }

            if (null == battleRogueCtrl)
            {
                battleRogueCtrl = Facade.GetCtrl<BattleRogueCtrl>();
            }

            if (null == battlePvpCtrl)
            {
                battlePvpCtrl = Facade.GetCtrl<BattlePvpCtrl>();
            }

            if (null == battleHeroEchoAttributeCtrl)
            {
                battleHeroEchoAttributeCtrl = Facade.GetCtrl<BattleHeroEchoAttributeCtrl>();
            }

            if (null == battleAiCtrl)
            {
                battleAiCtrl = Facade.GetCtrl<BattleAiCtrl>();
            }

            if (null == battleEventCtrl)
            {
                battleEventCtrl = Facade.GetCtrl<BattleEventCtrl>();
            }

            if (null == battleLockStepCtrl)
            {
                battleLockStepCtrl = Facade.GetCtrl<BattleLockStepCtrl>();
            }

            if (null == battleReportCtrl)
            {
                battleReportCtrl = Facade.GetCtrl<BattleReportCtrl>();
            }

            if (null == battleLiveHeroDataCtrl)
            {
                battleLiveHeroDataCtrl = Facade.GetCtrl<BattleLiveHeroDataCtrl>();
            }

            if (null == battleConfigProxy)
            {
                battleConfigProxy = Facade.GetProxy<BattleConfigProxy>();
            }
            
            if (null == battleAttrChangeCtrl)
            {
                battleAttrChangeCtrl = Facade.GetCtrl<BattleAttrChangeCtrl>();
            }
            
            if (null == battleOverCtrl)
            {
                battleOverCtrl = Facade.GetCtrl<BattleOverCtrl>();
            }

            if (null == battleTowerCtrl)
            {
                battleTowerCtrl = Facade.GetCtrl<BattleTowerCtrl>();
            }

            // The ?? form does the same only-if-null lookup as the if blocks around it.
            playerGuideCtrl = playerGuideCtrl ?? Facade.GetCtrl<PlayerGuideCtrl>();
            playerBaseGuideCtrl = playerBaseGuideCtrl ?? Facade.GetCtrl<PlayerBaseGuideCtrl>();

            if (null == playerGuideEventCtrl)
            {
                playerGuideEventCtrl = Facade.GetCtrl<PlayerGuideEventCtrl>();
            }
            if (null == playerBattleGuideCtrl)
            {
                playerBattleGuideCtrl = Facade.GetCtrl<PlayerBattleGuideCtrl>();
            }
            
            if (null == battleGuildChallengeCtrl)
            {
                battleGuildChallengeCtrl = Facade.GetCtrl<BattleGuildChallengeCtrl>();
            }

            if (null == mainUICtrl)
            {
                mainUICtrl = Facade.GetCtrl<MainUICtrl>();
            }

            if (null == dungeonProxy)
            {
                dungeonProxy = Facade.GetProxy<DungeonProxy>();
            }

            if (null == battleTemplateCtrl)
            {
                battleTemplateCtrl = Facade.GetCtrl<BattleTemplateCtrl>();
            }
            
            if (null == battleDataProxy)
            {
                battleDataProxy = Facade.GetProxy<BattleDataProxy>();
            }

            if (null == battleChristmasChallengeCtrl)
            {
                battleChristmasChallengeCtrl = Facade.GetCtrl<BattleChristmasChallengeCtrl>();
            }
        }
        
        /// <summary>
        /// Takes the host's module and stores it in module. When the host has none, the assert
        /// requires that the host at least has a module name, and the null module is still
        /// returned.
        /// </summary>
        public override Facade GetModule()
        {
            module = baseView.GetModule();
            if (module != null)
            {
                return module;
            }
            AssertExUtils.IsTrue(!string.IsNullOrEmpty(baseView.GetModuleName()), "[{0}]请在[{1}]的__init方法里手动调用SetModuleName方法", name, baseView.name);
            return module;
        }


        public void SetSprite(Image image, string path, string name = null, bool nativeSize = false, bool encrypt = false, int maskIndex = 0)
        {
            baseView.SetSprite(image, path, name, nativeSize, encrypt, maskIndex);
        }

        public void RemoveSprite(Image image)
        {
            baseView.RemoveSprite(image);
        }
        
        public bool Active()
        {
            return baseView.Active();
        }
        
        /// <summary>
        /// The found Transform is cast, so one that is not a RectTransform throws
        /// InvalidCastException, while a failed find returns null.
        /// </summary>
        public RectTransform FindRectTransform(string path)
        {
            Transform transform = baseView.Find(path);
            return (RectTransform)transform;
        }

        /// <summary>
        /// Searches below parent instead of the host view, with the same cast rules.
        /// </summary>
        public RectTransform FindRectTransform(Transform parent,string name)
        {
            Transform transform = parent.Find(name);
            return (RectTransform)transform;
        }
  
        public Transform Find(string path)
        {
            return baseView.Find(path);
        }

        public T Find<T>(string key) where T : UnityEngine.Object
        {
            return baseView.Find<T>(key);
        }

        public GameObject GetObject(string path)
        {
            return baseView.GetObject(path);
        }
        
        /// <summary>
        /// Each BindEvent overload passes the handler unchanged to the host; the handler's delegate
        /// type picks the overload here and, in turn, the host overload of that same type.
        /// </summary>
        public void BindEvent(Action handler)
        {
            baseView.BindEvent(handler);
        }
        public void BindEvent(Action<int> handler)
        {
            baseView.BindEvent(handler);
        }
        public void BindEvent(Action<long> handler)
        {
            baseView.BindEvent(handler);
        }
        public void BindEvent(Action<bool> handler)
        {
            baseView.BindEvent(handler);
        }
        public void BindEvent(Action<string> handler)
        {
            baseView.BindEvent(handler);
        }

        public void BindEvent(Action<Vector3Cls> handler)
        {
            baseView.BindEvent(handler);
        }

        public void BindEvent(Action<object> handler)
        {
            baseView.BindEvent(handler);
        }

        public void BindEvent(Action<BattleNpcEntity> handler)
        {
            baseView.BindEvent(handler);
        }

        public void BindEvent(Action<Vector3> handler)
        {
            baseView.BindEvent(handler);
        }

        public void BindEvent(Action<List<int>> handler)
        {
            baseView.BindEvent(handler);
        }

        public void BindEvent(Action<UnityEngine.EventSystems.BaseEventData> handler)
        {
            baseView.BindEvent(handler);
        }

        public void BindEvent(Action<FlyRampartSkillData> handler)
        {
            baseView.BindEvent(handler);
        }

        public void BindEvent(Action<LuaDirection> handler)
        {
            baseView.BindEvent(handler);
        }

        public void BindEvent(Action<LuaInterface.LuaTable> handler)
        {
            baseView.BindEvent(handler);
        }

        public void BindEvent(Action<Vector3,int> handler)
        {
            baseView.BindEvent(handler);
        }
        
        public void BindEvent(Action<bool, object> handler)
        {
            baseView.BindEvent(handler);
        }

        public void BindEvent(Action<bool, long> handler)
        {
            baseView.BindEvent(handler);
        }

        public void BindEvent(Action<float, string> handler)
        {
            baseView.BindEvent(handler);
        }
		
		public void BindEvent(Action<Transform,int> handler)
        {
            baseView.BindEvent(handler);
        }
		
        public void BindEvent(Action<Vector3, Action<object>> handler)
        {
            baseView.BindEvent(handler);
        }
        
        public void BindEvent(Action<int, int> handler) 
        {
            baseView.BindEvent(handler);
        }
        
        
        public void BindEvent(Action<float, float> handler) 
        {
            baseView.BindEvent(handler);
        }
        
        public void BindEvent(Action<int, List<TextValueItem>> handler)
        {
            baseView.BindEvent(handler);
        }

        public void BindEvent(Action<int, int, int> handler)
        {
            baseView.BindEvent(handler);
        }

        public void BindEvent(Action<int, int, bool> handler)
        {
            baseView.BindEvent(handler);
        }

        public void BindEvent(Action<BattleHeroEntity, int, int> handler)
        {
            baseView.BindEvent(handler);
        }

        public void BindEvent(Action<int, int, UnityEngine.EventSystems.PointerEventData> handler)
        {
            baseView.BindEvent(handler);
        }
        
        public void BindEvent(Action<Vector2, Vector2, int> handler)
        {
            baseView.BindEvent(handler);
        }

        public void BindEvent(Action<string, int, Vector3> handler)
        {
            baseView.BindEvent(handler);
        }
        
        public void BindEvent(Action<UnityEngine.EventSystems.BaseEventData, int, int> handler)
        {
            baseView.BindEvent(handler);
        }
        public void BindEvent(Action<BattleMiniCoinItem, int> handler)
        {
            baseView.BindEvent(handler);
        }
        public void BindEvent(Action<int, Vector3> handler)
        {
            baseView.BindEvent(handler);
        }
        public void BindEvent(Action<int, RogueTipsItem> handler)
        {
            baseView.BindEvent(handler);
        }
        public void BindEvent(Action<BattleLotteryInfo, List<BigLotteryRogueElement>, List<BigLotteryCategroyElement>> handler)
        {
            baseView.BindEvent(handler);
        }
        
        public void BindEvent(Action<int, int, BattleDefine.UseRogueType, bool> handler)
        {
            baseView.BindEvent(handler);
        }
        
        public void BindEvent(Action<int, int, int, int> handler)
        {
            baseView.BindEvent(handler);
        }
        
        public void BindEvent(Action<bool, float, int, int> handler)
        {
            baseView.BindEvent(handler);
        }

        public void BindEvent(Action<int, Vector3, bool, int> handler)
        {
            baseView.BindEvent(handler);
        }
        
        public void BindEvent(Action<int, Vector3, bool, int, bool> handler)
        {
            baseView.BindEvent(handler);
        }
        
        public void BindEvent(Action<int, string, int, int> handler)
        {
            baseView.BindEvent(handler);
        }
        public void BindEvent(Action<string, float, string, float> handler)
        {
            baseView.BindEvent(handler);
        }
        public void BindEvent(Action<Vector3, int, float, bool> handler)
        {
            baseView.BindEvent(handler);
        }

        /// <summary>
        /// 带方向坐标 发射道具技能效果
        /// </summary>
        /// <param name="handler"></param>
        public void BindEvent(Action<Vector2, int, float, string> handler)
        {
            baseView.BindEvent(handler);
        }

        public void BindEvent(Action<Vector3, int, float, bool, string> handler)
        {
            baseView.BindEvent(handler);
        }

        public void BindEvent(Action<List<RoguePoolElement>, bool, int, bool, string> handler)
        {
            baseView.BindEvent(handler);
        }
        
        public void BindEvent(Action<bool, float, int, int, int> handler)
        {
            baseView.BindEvent(handler);
        }

        /// <summary>
        /// 伤害飘字表现
        /// </summary>
        public void BindEvent(Action<BattleDefine.FlyingText, BattleBaseEntity, BattleDefine.FlyingTextScale, long, int, BattleDefine.DmgShow, int> handler)
        {
            baseView.BindEvent(handler);
        }

        /// <summary>
        /// A call that names its type arguments, as BindEvent{int}(M) does, goes to the host's
        /// generic overload of the same arity.
        /// </summary>
        public void BindEvent<T>(Action<T> handler)
        {
            baseView.BindEvent(handler);
        }

        /// <summary>
        /// The generic forms cover delegate types with no dedicated overload; when one does exist
        /// for the exact type, overload resolution prefers the non-generic one.
        /// </summary>
        public void BindEvent<T, X>(Action<T, X> handler)
        {
            baseView.BindEvent(handler);
        }

        public void BindEvent<T, X, Y>(Action<T, X, Y> handler)
        {
            baseView.BindEvent(handler);
        }

        public void BindEvent<T, X, Y, Z>(Action<T, X, Y, Z> handler)
        {
            baseView.BindEvent(handler);
        }

        public void BindEvent<T, X, Y, Z, W>(Action<T, X, Y, Z, W> handler)
        {
            baseView.BindEvent(handler);
        }

        /// <summary>
        /// Forwards to the host's BindLastingEvent for the same delegate type, following the
        /// BindEvent pattern.
        /// </summary>
        public void BindLastingEvent(Action handler)
        {
            baseView.BindLastingEvent(handler);
        }

        public void BindLastingEvent(Action<bool> handler)
        {
            baseView.BindLastingEvent(handler);
        }

        public void BindLastingEvent(Action<int> handler)
        {
            baseView.BindLastingEvent(handler);
        }

        public void BindLastingEvent(Action<Dictionary<string, bool>> handler)
        {
            baseView.BindLastingEvent(handler);
        }
        
        public void BindLastingEvent(Action<int, Vector3> handler)
        {
            baseView.BindLastingEvent(handler);
        }

        public void BindLastingEvent(Action<int, Vector3, bool> handler)
        {
            baseView.BindLastingEvent(handler);
        }

        public void BindLastingEvent<T>(Action<T> handler)
        {
            baseView.BindLastingEvent(handler);
        }

        public void BindRedPointEvent(string path, string key, System.Action<int> cb)
        {
            baseView.BindRedPointEvent(path, key, cb);
        }
        
        public void SetTopLayer(Canvas canvas)
        {
            baseView.SetTopLayer(canvas);
        }

        /// <summary>
        /// Does not use the host; SetActive is called directly on the given RectTransform.
        /// </summary>
        public void SetActive(RectTransform transform, bool active)
        {
            transform.SetActive(active);
        }
        /// <summary>
        /// 缓存后被浏览器调用
        /// </summary>
        public abstract void OnShow(object args);
        /// <summary>
        /// Empty by default; of these hooks, only OnBindBeforeEvent is called in this class, from
        /// the constructor.
        /// </summary>
        public virtual void OnCacheObject() { }
        public virtual void OnCreate() { }
        public virtual void OnRepeatShow() { }
        public virtual void OnBindBeforeEvent() { }
        public virtual void OnBindEvent() { }
        public virtual void OnBindLastingEvent() { }
        public virtual void OnBindListener() { }
        public virtual void OnHide() { }
        /// <summary>
        ///  为了lua重载这些方式，但是创建还是在初始化的时候，就是在cs里面创建的。
        /// </summary>
        public virtual void __baseCreate()
        {
            
        }
        public virtual void __baseShow()
        {
            
        }

        /// <summary>
        /// Set to true at creation and not changed in this class.
        /// </summary>
        public bool isBaseViewExtend = true;
    }
}
