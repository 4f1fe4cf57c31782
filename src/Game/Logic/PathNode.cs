namespace Game.Logic
{
    /// <summary>A cell of the Finder's grid, with the costs of the path search that reached it.</summary>
    public class PathNode
    {
        public int x;
        public int y;
        public int level;

        /// <summary>Cost from the start, estimate to the target, and the node the path came from.</summary>
        public int g;
        public int h;
        public PathNode parent;

        public PathNode(int x, int y, int level)
        {
            this.x = x;
            this.y = y;
            this.level = level;
        }
    }
}
