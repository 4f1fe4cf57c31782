
/*
 * Data holder with no behavior, carrying a current description number, a target description string
 * and an enough flag.
 */
namespace Game.Bussiness
{
    public class UpdateHeroTipsItemParam
    {
        public int currentDesc;
        public string targetDesc;
        public bool isEnough;
    }
}
