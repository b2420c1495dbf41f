using CYRORIA;

/// <summary>Treasure raid state (Sky_Caches.treasureCache): the cached raid list, raids used today, own protection end.</summary>
public class TreasureCache
{
    public JsonData battleClipJson;
    // Raids used today; negative = unknown until the next raid list reply.
    public int robCount = -1;
    // Own protection end, unix seconds.
    public int saftTime;

    public void ClearBattleClipID()
    {
        battleClipJson = null;
    }

    public void ResetRobCount()
    {
        robCount = -1;
    }
}
