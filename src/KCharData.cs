using CYRORIA;

/// <summary>The player's character values; level is zero-based.</summary>
public class KCharData
{
    public int mLevel;
    public int mExp;
    public int mMoney;
    public int mGold;
    public int mAP;
    public int mHeroID;

    /// <summary>Takes the character fields present in a reply: level, exp, money, gold, ap, hero_id.</summary>
    public void InitByJsonData(JsonData data)
    {
        if (data.Contains("level")) mLevel = data["level"].toInt();
        if (data.Contains("exp")) mExp = data["exp"].toInt();
        if (data.Contains("money")) mMoney = data["money"].toInt();
        if (data.Contains("gold")) mGold = data["gold"].toInt();
        if (data.Contains("ap")) mAP = data["ap"].toInt();
        if (data.Contains("hero_id")) mHeroID = data["hero_id"].toInt();
    }
}
