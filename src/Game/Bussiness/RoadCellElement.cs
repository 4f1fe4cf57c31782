/*
 * Describes one road cell: whether it shows, its render index array, and which of its four
 * neighbours it links to.
 */
namespace Game.Bussiness
{
    public class RoadCellElement
    {
        /// 是否显示
        public bool isShow;
        /// 道路单元渲染参考下标
        public int[] index;
        /// 道路左链接
        public bool hasLeft;
        /// 道路右链接
        public bool hasRight;
        /// 道路上链接
        public bool hasUp;
        /// 道路下链接
        public bool hasDown;
    }
}
