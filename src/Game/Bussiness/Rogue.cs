
/*
 * Two plain records with public fields only: a rogue usage entry and a per-hero rogue count.
 */
namespace Game.Bussiness
{
public class UseRogueData
{
    public int rogueId;
    public int rogueIndex;
    public int num;
}

public class HeroRogueCounter
{
    public int heroId;
    public int rogueId;
    public int count;
    public int iconId;
}
} // namespace Game.Bussiness
