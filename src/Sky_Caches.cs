/// <summary>Heroes and treasure caches.</summary>
public class Sky_Caches
{
    public static HeroCache heroCache = new HeroCache();
    public static TreasureCache treasureCache = new TreasureCache();
}
