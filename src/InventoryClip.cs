using CYRORIA;

/// <summary>Treasure clips (fragments that combine into treasures); rows of Data/TreasureClipData by clip id.</summary>
public class InventoryClip
{
    private static JsonData sClipData;

    /// <summary>Raid success rate of a clip, against an NPC or a player, as "80%".</summary>
    public static string sGetRobRate(int clipId, bool isNpc)
    {
        if (sClipData == null)
        {
            sClipData = KGameData.sLoadTable("TreasureClipData");
        }
        return sClipData[clipId][isNpc ? "npc_rate" : "player_rate"].toInt() + "%";
    }
}
