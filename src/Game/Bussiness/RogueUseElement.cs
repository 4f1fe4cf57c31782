/*
 * Records one rogue's use count with its gate, index and hero ids; Clone copies all five int
 * fields into a new object, so changing the copy leaves the source unchanged.
 */
namespace Game.Bussiness
{
    public class RogueUseElement : System.ICloneable
    {
        //神器ID
        public int rogueId;

        public int gateId;

        public int rogueIndex;

        //使用了几次
        public int num;

        public int heroId;

        //深拷贝 直接复制原神器
        public object Clone()
        {
            return new RogueUseElement
            {
                rogueId = rogueId,
                gateId = gateId,
                rogueIndex = rogueIndex,
                num = num,
                heroId = heroId
            };
        }
    }
}
