/*
 * Keeps process-wide effect counters and static effect lookup tables. ChangeEffectNum adds a
 * signed delta to a per-type total that never drops below zero. For hit effects with an entity, it
 * also updates a count per entity and per effect. GetEffectNum and GetEntityHitEffectNum read
 * these counts and return zero for anything unseen, and EffectManager.ResetData calls both clear
 * methods. The enums name effect categories, how an effect may be loaded, and which source
 * EffectManager uses to get an instance.
 */
using System;
using System.Collections.Generic;
namespace Game.Bussiness
{
    public class EffectDefine
    {
        public enum EffectType
        {
            none,
            skill,
            buff,
            hit,
        }

        /// <summary>
        /// Running total per effect category; a category missing from the map counts as zero.
        /// </summary>
        private static Dictionary<EffectType, int> EffectNumInfo = new Dictionary<EffectType, int>();
        /// <summary>
        /// Keyed by entity id, then effect id; GetEntityHitEffectNum creates the inner maps when
        /// first needed.
        /// </summary>
        private static Dictionary<int, Dictionary<int, int>> EntityHitEffectNumInfo = new Dictionary<int, Dictionary<int, int>>();

        /// <summary>
        /// Pass a positive value when an effect starts and a negative one when it ends; a null
        /// entity skips the per-entity update.
        /// </summary>
        public static void ChangeEffectNum(EffectType effectType, int value, IEntityAble entity, int effectId)
        {
            int num = GetEffectNum(effectType);
            num += value;
            // The total is floored at zero: with a stored 1 and value -3, the sum -2 is stored as
            // 0.
            EffectNumInfo[effectType] = num >= 0 ? num : 0;
            if (effectType == EffectType.hit && entity != null)
            {
                int entityId = entity.GetEntityId();
                // This read also makes sure the inner map for entityId exists, which the indexer
                // on the next line relies on; the per-entity count is stored as the raw sum, so 0
                // plus -1 gives -1.
                int hitEffectNumber = GetEntityHitEffectNum(entityId, effectId);
                EntityHitEffectNumInfo[entityId][effectId] = hitEffectNumber + value;
            }
        }

        public static int GetEffectNum(EffectType effectType)
        {
            int num = 0;

            if (EffectNumInfo.TryGetValue(effectType, out num))
            {
                return num;
            }

            return 0;
        }

        public static void ClearEffectNumInfo()
        {
            EffectNumInfo.Clear();
        }

        /// <summary>
        /// Returns 0 for an unknown entity or effect; for an unseen entity it also adds an empty
        /// inner map, so calls with new ids grow the outer map.
        /// </summary>
        public static int GetEntityHitEffectNum(int entityId, int effectId)
        {
            if (EntityHitEffectNumInfo.TryGetValue(entityId, out var effectInfo))
            {
                if (effectInfo.TryGetValue(effectId, out var num))
                {
                    return num;
                }

                return 0;
            }

            effectInfo = new Dictionary<int, int>();
            EntityHitEffectNumInfo.Add(entityId, effectInfo);

            return 0;
        }

        public static void ClearEntityHitEffectNumInfo()
        {
            EntityHitEffectNumInfo.Clear();
        }

        /// <summary>
        /// Loading-mode flag read by other code; SceneEffect starts at none.
        /// </summary>
        public enum EffectLoadType
        {
            none,
            // 普通
            normal,
            //  不能clone
            CantClone
        }

        /// <summary>
        /// 特效实例化类型
        /// </summary>
        public enum InstantType
        {
            none,
            /// <summary>
            /// Loader pops from an AssetBatchLoader and caches the result, Object clones the first
            /// cached instance for the path, and Pool hands over an object built earlier; see
            /// EffectManager.Update.
            /// </summary>
            Loader,
            Object,
            Pool,
        }

        // 暂时只处理为被攻击的动画
        public static Dictionary<int, int> DicPlayHideAnimationEffectTime = new Dictionary<int, int>
        {
            // 切尔诺
            {301168,500},
        };

        // 暂时只处理为被攻击的动画
        public static Dictionary<int, int> DicPlayHideGpuCtrlEffectTime = new Dictionary<int, int>
        {
            // 杀生院千世_稀有_皇冠
            {302032,300},
            // 明石山翠_稀有_皇冠
            {302041,300},
            // 朝雾中尉_稀有_皇冠
            {302044,300},
            // 光黄色爱弥斯_稀有_皇冠
            {302049,300},
            // 光紫色爱弥斯_稀有_皇冠
            {302050,300},
            // 光绿色爱弥斯_稀有_皇冠
            {302051,300},


            // 朱顏·星華_传说_皇冠
            {302033,333},
            // 奥古斯塔_传说_象限
            {302129,333},
            // 莉安 沃兰德_传说_象限
            {302153,333},

        };


        // 暂时只处理为被攻击的动画
        public static Dictionary<int, int> DicPlayHideAnimatorEffectTime = new Dictionary<int, int>
        {
            // 仁王减防
            {301270,333},
            {301271,333},


            // 仁王增攻
            {301285,333},
            {301286,333},

            // 苏莉亚被攻击默认攻击力提升
            {301352,833},

            // 云外镜被攻击
            {301327,700},
            {301329,700},

            // 玉藻前
            {301469,2000},

            // 京哉毒伤
            {301519,1333},
            {301522,1333},

           // 和合真君_稀有_皇冠
            {302031,267},
          // 明石山翠_稀有_皇冠
            {302040,267},
            // 朝雾中尉_稀有_皇冠
          {302043,267},
          // 光黄色爱弥斯_稀有_皇冠
          {302046,267},
          // 光紫色爱弥斯_稀有_皇冠
          {302047,267},
          // 光绿色爱弥斯_稀有_皇冠
          {302048,267},
        };


        public static Dictionary<int, bool> DicHeroStepScaleEffect = new Dictionary<int, bool>()
        {
            // 白面
            {100004,true},
            // 泽塔
            {301506,true},
            
        };

        public static Dictionary<int, int> DicAngelStepScaleEffect = new Dictionary<int, int>()
        {
            // 白银之黑龙升级未拿神器动画
            {100190,1},
            // 白羽之丽雉升级未拿神器动画
            {100188,1},
            // 碧空之天雀升级未拿神器动画
            {100189,1},
            // 苍影之犬狼升级未拿神器动画
            {100187,1},
            // 白银之黑龙升级拿到神器动画
            {100193,2},
            // 白羽之丽雉升级拿到神器动画
            {100194,2},
            // 碧空之天雀升级拿到神器动画
            {100191,2},
            // 苍影之犬狼升级拿到神器动画
            {100196,3},
            // 天狗升级未拿神器动画
            {100197,3},
            // 大蛇升级未拿神器动画
            {100198,3},
            // 九尾升级未拿神器动画
            {100199,3},
            {100200,3},
            {100202,3},
            
        };


        public static Dictionary<int, int> DicEffectSpineId = new Dictionary<int, int>()
        {
            // 坂妲己-兔
            {301424,470006},
            // 云外鏡云外鏡-魔女泽塔
            
            {301468,501200},
            //进击λ提督的发现前端兔子挡在问号前面
            {301763,207400},
            //进击λ提督的发现前端兔子挡在叹息前面
            {301771,217400},
        };

        /// <summary>
        /// 进场时需要位置不更新的特效id
        /// </summary>
        public static HashSet<int> NeedSetActiveTrailEffect = new HashSet<int>() { 301458, 301494 };
    }
}
