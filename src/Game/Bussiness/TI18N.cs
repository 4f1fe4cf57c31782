/*
 * Get hands back the very reference it receives, null included.
 */
namespace Game.Bussiness
{
    //多语言占位,原样返回输入
    public class TI18N
    {
        public static string Get(string input)
        {
            return input;
        }
    }
}
