/*
 * Reference-type x, y, z triple that event handlers can fill in.
 */
namespace Game.Bussiness
{
    public class Vector3Cls
    {
        public float x;
        public float y;
        public float z;
    }
}
