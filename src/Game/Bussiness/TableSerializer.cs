/*
 * Static pass-through: Encode and Decode forward a battle frame action to BattleFrameDataPacker
 * and return its result directly.
 */
namespace Game.Bussiness
{
    //序列化战斗帧数据
    public class TableSerializer
    {
        public static byte[] Encode(BattleBaseFrameAction data)
        {
            return BattleFrameDataPacker.Encode(data);
        }

        public static BattleBaseFrameAction Decode(byte[] data)
        {
            return BattleFrameDataPacker.Decode(data);
        }
    }
}
