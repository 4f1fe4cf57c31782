/*
 * Turns an AI id into a fresh AIBase instance. Known ids are constructed directly in Build, and
 * any other id registered in AIDefine.Index is instantiated by reflection from its className. The
 * singleton holds no state, and AIBase.Create sets id, priority and the entity on the result.
 */
using System;
using Game.Logic;

namespace Game.Bussiness
{
    public class AIFactory
    {
        public static AIFactory Instance = new AIFactory();

        private AIFactory()
        {

        }

        /// <summary>
        /// Asserts that the id is in AIDefine.Index before building. For example, 1019 has no case
        /// in Build, so its className is looked up in the game assembly and instantiated.
        /// </summary>
        public AIBase CreateAIBase(int id)
        {
            AIDefineElement element;
            AssertExUtils.IsTrue(AIDefine.Index.TryGetValue(id, out element), "AI行为映射失败[id:{0}]，请查看AIDefine看是否配置正确", id);

            var ai = Build(id);
            if (ai == null)
            {
                var aiClass = ClassUtils.GetClass(AssemblyType.ASSEMBLY_GAMEBASE, element.className);
                AssertExUtils.IsNotNull(aiClass, "AI行为映射失败[id:{0}]", id);

                ai = ClassUtils.CreateInstance<AIBase>(aiClass);
            }

            return ai;
        }
        /// <summary>
        /// 构建器
        /// 常用的使用C#实现。
        /// 其余通过类名反射创建。
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private AIBase Build(int id)
        {
            AIBase ai = null;
            // Cases use literal ids matching AIDefine.NameToId; any id not listed returns null and
            // falls back to reflection.
            switch (id)
            {
                case 1000: ai = new MoveRouteAi(); break;
                case 1001: ai = new MoveAutoAi(); break;
                case 1002: ai = new MoveBossAi(); break;
                case 1003: ai = new FloorPveUnitAi(); break;
                case 1004: ai = new FloorUnitAi(); break;
                case 1005: ai = new HighlandUnitAi(); break;
                case 1006: ai = new FlyUnitAi(); break;
                case 1007: ai = new FloorUnitAttackAi(); break;
                case 1008: ai = new MountUnitAi(); break;
                case 1009: ai = new MoveToLinePosAi(); break;
                case 1010: ai = new HeroSummonUnitAi(); break;
                case 1011: ai = new FloorSummonUnitAi(); break;
                case 1012: ai = new HighlandUnitMergeAi(); break;
                case 1013: ai = new HighlandUnitDestroySelfAi(); break;
                case 1015: ai = new HighlandUnitOppositeMoveDestroySelfAi(); break;
                case 1016: ai = new RoleStrategyAi(); break;
                case 1017: ai = new MoveToPosAi(); break;
                case 1018: ai = new MainuiStandUnitAi(); break;
            }
            return ai;
        }
    }
}
