/// <summary>Inventory and skills caches.</summary>
public class Summer_Cache
{
    public static CharInventoryData inventoryData = new CharInventoryData();
    public static SkillCache skillCache = new SkillCache();
}
