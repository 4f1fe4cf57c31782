/*
 * Plain holder for a world position, a Y rotation and integer X/Z fly offsets.
 */
namespace Game.Bussiness
{
    public class RampartStrategyPosInfo
    {
        public float x;
        public float y;
        public float z;
        public int rotateY;
        public int flyOffsetX;
        public int flyOffsetZ;
    }
}
