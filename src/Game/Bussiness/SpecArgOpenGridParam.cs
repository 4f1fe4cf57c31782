/*
 * Holds a grid-opening count with its weighted element list.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class SpecArgOpenGridParam
    {
        public int 数量;                          // 开格子数量
        public List<OpenGridWeightElement> list;  // 开格子权重列表
    }
}
