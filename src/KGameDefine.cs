/// <summary>Game-wide constants.</summary>
public class KGameDefine
{
    /// <summary>
    /// KIconTextureSprite lowercases these names to build sprite names, so HERO with id 12 gives
    /// "hero_12", and NONE gives a blank sprite.
    /// </summary>
    public enum InventoryType
    {
        NONE = 0,
        EQUIP = 1,
        HERO = 2,
        ITEM = 3,
        CHEST = 4,
    }

    /// <summary>
    /// NGUI colour tags that are put in front of label text to colour the text that follows.
    /// </summary>
    public const string LABEL_COLOR_AP = "[00ff00]";
    public const string LABEL_COLOR_EXP = "[00ffff]";
    public const string LABEL_COLOR_GOLD = "[ffd700]";
    public const string LABEL_COLOR_MONEY = "[ffcc00]";
    public const string LABEL_COLOR_YELLOW = "[ffff00]";

    public const string BLUE_WORD = "[3399ff]";
    public const string GRAY_WORD = "[999999]";
    public const string ORANGE_WORD = "[ff9900]";
    public const string RED_WORD = "[ff0000]";
    public const string YELLOW_WORD = "[ffff00]";

    public const string AP_NAME = "体力";
    public const string MONEY_NAME = "铜钱";

    public const string UM_BUY_SKILL_REFRESH = "buy_skill_refresh";

    /// <summary>
    /// Indexed by number from 0: HeroRareCN holds five entries (0 to 4) and PetRareCN holds four.
    /// </summary>
    public static string[] SetName = { "青龙套", "白虎套", "朱雀套", "玄武套" };
    public static string[] HeroRareCN = { "普通", "优秀", "精良", "史诗", "传说" };
    public static string[] PetRareCN = { "普通", "优秀", "精良", "史诗" };
}
