/*
 * Defines the base class every battle AI derives from, and the parameter bag passed into it.
 * AIBase.Create is the single entry point: it replaces any AI with the same id on the entity,
 * builds the instance through AIFactory from its AIDefine entry, binds, initialises, validates and
 * wakes it, then registers it with both the entity and AIManager. All instances share one set of
 * static proxy and controller references, fetched from Facade the first time any AI is
 * constructed. Removal has two steps: SetRemove detaches the AI from its entity and flags it, and
 * Remove later runs DeleteMe.
 */
using System;
using Game.Logic;
using Game.BussinessData;

namespace Game.Bussiness
{
    /// <summary>
    /// Optional creation inputs for an AI. Every field starts at zero, false or null, and Create
    /// may pass no instance at all, so param can be null inside an AI.
    /// </summary>
    public class AiCreateParam
    {
        public int x = 0;
        public int z = 0;
        public int routeIndex = 0;
        public int nodeIndex = 0;
        public int mergeSkillId = 0;
        public bool simpleChangeRandomHero = false;
        public int grid = 0;
        public int nextStep = 0;
        public int groupIndex = 0;
        public int joinMergeValue = 0;
        /// <summary>
        /// GlobalHeroSTypeDefine.MOVE_BOSS对应 filterByHeroTid
        /// GlobalHeroSTypeDefine.MOUNT对应 heroid
        /// GlobalHeroSTypeDefine.MAINUI_STAND对应 heroTypeId
        /// </summary>
        public int unionId;//和caster申明的filterByHeroTid共用
        public int lastUnionId;
        public int step;
        public AICreateFuncParam func = null;
        public int lastGridUnionHeroId = 0;
        public int selectGridUnionHeroId = 0;
        public int lastGrid;
        public int selectGrid;
        public VInt3 targetPos;
        public RangeInfo geometryRange;
        public int buffId;

    }

    /// <summary>
    /// Subclasses override the virtual hooks; AIManager calls UpdateLogic and UpdateRender only
    /// while enabled is true and isRemove is false.
    /// </summary>
    public class AIBase : BaseClass
    {
        /// <summary>
        /// AI唯一类型id
        /// AIDefine.NameToId枚举类定义
        /// </summary>
        public int id;
        /// <summary>
        /// AI类名，做调试辅助
        /// </summary>
        public string name;
        /// <summary>
        /// AI宿主
        /// </summary>
        public BattleBaseEntity bindEntity;
        /// <summary>
        /// AI初始化参数
        /// </summary>
        protected AiCreateParam param;
        /// <summary>
        /// 关卡配置中通过json加载的AI参数
        /// </summary>
        protected object confParams;
        /// <summary>
        /// 优先级
        /// </summary>
        public int priority;

        /// <summary>
        /// AI关闭开关，如果静态的情况下请用SetRemove
        /// </summary>
        public bool enabled = true;

        /// <summary>
        /// Set by SetRemove; AIManager checks it each logic frame and queues flagged AIs for
        /// deletion in OverFrame.
        /// </summary>
        public bool isRemove = false;

        /// <summary>
        /// These are static, so one reference per type is shared by every AI instance; OnLuaReload
        /// fills any that are still null.
        /// </summary>
        protected static BattleEntityProxy battleEntityProxy;
        protected static BattleConfigProxy battleConfigProxy;
        protected static BattleEventCtrl battleEventCtrl;
        protected static BattleProxy battleProxy;
        protected static BattleChessProxy battleChessProxy;
        protected static BattleLevelProxy battleLevelProxy;
        protected static BattleFrameActionCtrl battleFrameActionCtrl;
        protected static BattlePvpProxy battlePvpProxy;
        protected static BattleGridActionCtrl battleGridActionCtrl;
        protected static BattleMonsterSpecTypeCtrl battleMonsterSpecTypeCtrl;
        protected static BattleMonsterGridCtrl battleMonsterGridCtrl;
        protected static BattleHeroEchoAttributeCtrl battleHeroEchoAttributeCtrl;
        protected static BattleAiCtrl battleAiCtrl;

        /// <summary>
        /// Runs OnLuaReload so the shared references are in place before any hook uses them; after
        /// the first AI they are already set and stay as they are.
        /// </summary>
        public AIBase()
        {
            OnLuaReload();
        }

        public void BindEntity(BattleBaseEntity entity)
        {
            bindEntity = entity;
        }

        /// <summary>
        /// Each ?? leaves an already-set reference untouched, so Facade is queried only for
        /// references that are still null.
        /// </summary>
        protected void OnLuaReload()
        {
            battleEntityProxy = battleEntityProxy ?? Facade.GetProxy<BattleEntityProxy>();
            battleConfigProxy = battleConfigProxy ?? Facade.GetProxy<BattleConfigProxy>();
            battleEventCtrl = battleEventCtrl ?? Facade.GetCtrl<BattleEventCtrl>();
            battleProxy = battleProxy ?? Facade.GetProxy<BattleProxy>();
            battleChessProxy = battleChessProxy ?? Facade.GetProxy<BattleChessProxy>();
            battleLevelProxy = battleLevelProxy ?? Facade.GetProxy<BattleLevelProxy>();
            battleFrameActionCtrl = battleFrameActionCtrl ?? Facade.GetCtrl<BattleFrameActionCtrl>();
            battlePvpProxy = battlePvpProxy ?? Facade.GetProxy<BattlePvpProxy>();
            battleGridActionCtrl = battleGridActionCtrl ?? Facade.GetCtrl<BattleGridActionCtrl>();
            battleMonsterSpecTypeCtrl = battleMonsterSpecTypeCtrl ?? Facade.GetCtrl<BattleMonsterSpecTypeCtrl>();
            battleMonsterGridCtrl = battleMonsterGridCtrl ?? Facade.GetCtrl<BattleMonsterGridCtrl>();
            battleHeroEchoAttributeCtrl = battleHeroEchoAttributeCtrl ?? Facade.GetCtrl<BattleHeroEchoAttributeCtrl>();
            battleAiCtrl = battleAiCtrl ?? Facade.GetCtrl<BattleAiCtrl>();
        }

        /// <summary>
        /// 初始化时执行
        /// HeroAttributeParams已经读好
        /// AiCreateParam已经准备，也不用调用类中OnCreate填写加工AiCreateParam
        /// </summary>
        public virtual void OnAwake()
        {
        }

        //以下方法，需要在继承类中间重写，以实现不同AI单元的逻辑需求

        /// <summary>
        /// 逻辑每帧执行
        /// 可以修改实体数据，放技能，移动，物理交互...
        /// </summary>
        /// <param name="delta"></param>
        public virtual void UpdateLogic(int delta)
        {

        }

        /// <summary>
        /// 渲染层每帧执行
        /// 不要修改实体数据，放技能，移动，物理交互...
        /// </summary>
        /// <param name="delta"></param>
        /// <param name="frameLerp"></param>
        public virtual void UpdateRender(float delta, float frameLerp)
        {

        }

        /// <summary>
        /// 初始化时执行
        /// 开发阶段检查AI参数配置是否合法
        /// True通过，False失败，msg错误信息
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool CheckoutParams(out string msg)
        {
            // The default accepts any parameters; overrides return false with a message, and
            // Create asserts on that only in debug builds.
            msg = "";
            return true;
        }

        /// <summary>
        /// 初始化时执行
        /// 组装AI数据
        /// </summary>
        /// <param name="param">代码调用时提供的参数</param>
        /// <param name="confParams">关卡配置中通过json加载的参数</param>
        public virtual void InitParmas(AiCreateParam param, object confParams)
        {
            // Both are stored as given; Create forwards its own null defaults, so either may be
            // null when the caller supplied none.
            this.param = param;
            this.confParams = confParams;
        }

        /// <summary>
        /// A->B转换时执行
        /// </summary>
        public virtual void OnEnabled()
        {
        }

        /// <summary>
        /// B->A转换时执行
        /// </summary>
        public virtual void OnDisabled()
        {
        }

        /// <summary>
        /// Passing true also detaches the AI from bindEntity by id, so bindEntity must be set;
        /// false only clears the flag and leaves the entity untouched.
        /// </summary>
        public void SetRemove(bool flag = true)
        {
            isRemove = flag;
            if (flag)
                bindEntity.RemoveAI(id);
        }

        public bool IsRemove()
        {
            return isRemove;
        }

        /// <summary>
        /// Does the actual teardown through BaseClass.DeleteMe; AIManager calls it from OverFrame,
        /// ImmRemove and ResetData.
        /// </summary>
        public void Remove()
        {
            DeleteMe();
        }

        /// <summary>
        /// Reads result.skill directly, so result itself must be present; false means no skill was
        /// found.
        /// </summary>
        protected bool CheckSkillFindResult(GeometrySkillFindResult result)
        {
            if (result.skill == null)
                return false;
            return true;
        }

        /// <summary>
        /// Hooks fire only on a real change. With enabled true, SetEnabled(false) calls OnDisabled
        /// once, and a second SetEnabled(false) calls nothing. New AIs start enabled without
        /// OnEnabled being called.
        /// </summary>
        public void SetEnabled(bool flag)
        {
            var lastEnabled = enabled;
            enabled = flag;
            if (!lastEnabled && enabled)
                OnEnabled();
            if (lastEnabled && !enabled)
                OnDisabled();
        }

        /// <summary>
        /// AI的工厂方法
        /// </summary>
        /// <param name="id"></param>
        /// <param name="bindEntity"></param>
        /// <param name="param"></param>
        /// <param name="confParams"></param>
        /// <returns></returns>
        public static AIBase Create(AIDefine.NameToId id, BattleBaseEntity bindEntity, AiCreateParam param = null, object confParams = null)
        {
            return Create((int)id, bindEntity, param, confParams);
        }

        /// <summary>
        /// AI的工厂方法
        /// </summary>
        /// <param name="id"></param>
        /// <param name="bindEntity"></param>
        /// <param name="param"></param>
        /// <param name="confParams"></param>
        /// <returns></returns>
        public static AIBase Create(int id, BattleBaseEntity bindEntity, AiCreateParam param = null, object confParams = null)
        {
            // An entity holds at most one AI per id. The old one is detached and flagged, so
            // AIManager deletes it at the end of a frame, before the new one is added.
            var entityAI = bindEntity.GetAI(id);
            if (entityAI != null)
            {
                entityAI.SetRemove(true);
            }
            AIDefineElement element;
            // The entry is looked up here for name and priority; AIFactory repeats the same check
            // before building.
            AssertExUtils.IsTrue(AIDefine.Index.TryGetValue(id, out element), "AI行为映射失败[id:{0}]，请查看AIDefine看是否配置正确", id);

            AIBase ai = AIFactory.Instance.CreateAIBase(id);
            // Outside debug builds name stays null, including where AIManager hands it to the
            // profiler.
            if (DebugUtils.IS_DEBUG)
            {
                ai.name = element.className;
            }
            ai.id = id;
            ai.priority = element.priority;
            // Binding comes before InitParmas, CheckoutParams and OnAwake so their overrides can
            // already read bindEntity, and OnAwake runs after param and confParams are stored.
            ai.BindEntity(bindEntity);
            ai.InitParmas(param, confParams);
            // The check always runs, but its result is asserted only in debug builds; otherwise a
            // failed check is ignored and setup continues.
            var checkFlag = ai.CheckoutParams(out var errMsg);
            if (DebugUtils.IS_DEBUG)
            {
                AssertExUtils.IsTrue(checkFlag, "AI参数校验失败[id.{0}][错误信息.{1}]", id, errMsg);
            }
            ai.OnAwake();
            // The AI is registered with the entity first, then with AIManager, which holds it back
            // until a later logic frame.
            bindEntity.AddAI(ai);
            AIManager.Instance.Add(ai);
            return ai;
        }

        /// <summary>
        /// True when the entity has any of the skill-casting AIs listed below.
        /// </summary>
        public static bool HasRelSkillAi(BattleBaseEntity bindEntity)
        {
            // Checks the five ids in turn and returns on the first one found; HighlandUnitAi and
            // the other ids are not counted.
            if (bindEntity.GetAI((int)AIDefine.NameToId.FloorPveUnitAi) != null)
            {
                return true;
            }

            if (bindEntity.GetAI((int)AIDefine.NameToId.FloorUnitAi) != null)
            {
                return true;
            }

            if (bindEntity.GetAI((int)AIDefine.NameToId.FlyUnitAi) != null)
            {
                return true;
            }

            if (bindEntity.GetAI((int)AIDefine.NameToId.FloorUnitAttackAi) != null)
            {
                return true;
            }

            if (bindEntity.GetAI((int)AIDefine.NameToId.findEntity) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 获取节点
        /// </summary>
        /// <param name="line"></param>
        /// <param name="index">从1开始使用</param>
        /// <returns></returns>
        protected LineElement GetLineNode(RouteElement line, int index)
        {
            // Index 0 is rejected; an index past the last node returns null rather than throwing,
            // e.g. with 3 nodes, index 4 gives null (nodes is one-based).
            if (index < 1)
                throw new ArgumentOutOfRangeException("index是routeIndex，必须大于0");

            LineElement nextNode = null;
            if (line.nodes.Count >= index)
            {
                nextNode = line.nodes[index];
            }
            return nextNode;
        }
    }
}
