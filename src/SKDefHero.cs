/// <summary>
/// Plain integer constants for heroes, skill features, rarity, weapons, countries and attribute
/// kinds. Each group counts up from 0 on its own, so the values repeat across groups and mean
/// something only next to the field that stores them.
/// </summary>
public class SKDefHero
{
    public const int HERO_ZHAO_YUN = 0;
    public const int HERO_LV_BU = 1;
    public const int SKILL_FEATURE_ATT = 0;
    public const int SKILL_FEATURE_DEF = 1;
    public const int SKILL_FEATURE_ASSIST = 2;
    public const int SKILL_FEATURE_SPECIAL = 3;

    public const int RARE_NORMAL = 0;
    public const int RARE_MIDDLE = 1;
    public const int RARE_HIGH = 2;
    public const int RARE_LEGEND = 3;

    //武器
    public const int WEAPON_GLOVE = 0;
    public const int WEAPON_DIRK = 1;
    public const int WEAPON_SWORD = 2;
    public const int WEAPON_SPEAR = 3;
    public const int WEAPON_BROADAX = 4;

    public const int COUNTRY_WEI = 0;
    public const int COUNTRY_SHU = 1;
    public const int COUNTRY_WU = 2;
    public const int COUNTRY_QUNXIONG = 3;

    public const int KIND_STRENGTH  = 0;
    public const int KIND_AGILITY   = 1;
    public const int KIND_STAMINA   = 2;

}
