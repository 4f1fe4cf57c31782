namespace Game.Logic
{
    /// <summary>The walk grid of a scene map: each cell has a height level; a negative level is blocked.</summary>
    public class Map
    {
        public readonly int width;
        public readonly int height;
        private readonly int[] levels;

        public Map(int width, int height)
        {
            this.width = width;
            this.height = height;
            levels = new int[width * height];
        }

        public bool InMap(int x, int y)
        {
            return x >= 0 && y >= 0 && x < width && y < height;
        }

        public int GetLevel(int x, int y)
        {
            return levels[y * width + x];
        }

        public void SetLevel(int x, int y, int level)
        {
            levels[y * width + x] = level;
        }
    }
}
