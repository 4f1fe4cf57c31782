/*
 * Plain data holder pairing a key with change, set and previous set values.
 */
namespace Game.Bussiness
{
    public class AppearanceParam
    {
        public string key;
        public float changeValue; //动态改变需要改变的值
        public float setValue; //可以覆盖之前动态的值
        public float lastSetValue; //修改上一次值

        public AppearanceParam()
        {
        }
    }
}
