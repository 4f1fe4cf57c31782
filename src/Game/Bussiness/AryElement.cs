/*
 * Holds a titled entry that pairs a long value with a count, which defaults to one.
 */
namespace Game.Bussiness
{
    public class AryElement
    {
        public string title;
        public long value;
        public int count;

        public AryElement(string title, long value, int count = 1)
        {
            this.title = title;
            this.value = value;
            this.count = count;
        }
    }
}
