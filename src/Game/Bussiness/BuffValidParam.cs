/*
 * Holds ids for the trigger target, a related target and the direct cause.
 */
namespace Game.Bussiness
{

    public class BuffValidParam
    {
        public static BuffValidParam Null;

        //触发目标ID
        public int entityId;

        //与触发目标存在关系的目标ID
        public int targetId;

        //真正引起这一行为单位
        public int directRelId;
    }
}
