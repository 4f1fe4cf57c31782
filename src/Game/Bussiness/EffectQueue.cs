/*
 * Holds a shared instance with a private queue of EffectBase items and no other members.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class EffectQueue
    {
        // 单例
        public static EffectQueue Instance = new EffectQueue();
        // 队列
        private Queue<EffectBase> queue = new Queue<EffectBase>();
    }
}
