/// <summary>
/// Integer ids for buff kinds, numbered 0 to 24 with no gaps or repeats. Many of the names match an
/// SKBuff subclass, such as DIAN_RAN and SKBuffDianRan or XIAN_ZHANG_SHU and SKBuffXianZhangShu.
/// </summary>
class SKDefBuff
{
    public const int DIAN_RAN = 0;
    public const int MA_BI = 1;
    public const int YUN_XUAN = 2;
    public const int PI_LAO = 3;
    public const int BA_GUA_DUN = 4;
    public const int FU_SU = 5;
    public const int GANG_LEI_HU_TI = 6;
    public const int JIN_ZHONG_ZHAO = 7;

    public const int QI_XING_JIAN_ZHEN = 8;
    public const int LIU_SHA_SHU = 9;
    public const int LIE_YANG_SHU = 10;
    public const int GU_WU = 11;
    public const int BING_DONG = 12;
    public const int XUE_ZHI_KUANG_BAO = 13;
    public const int ZU_ZHOU_ZHI_SHANG = 14; //组舟之上
    public const int WU_LEI_HONG_DING = 15;
    public const int QI_QING_ZHOU = 16;
    public const int JIU = 17;
    public const int GU_DU_SHU = 18;
    public const int XU_RUO = 19;
    public const int FENG_ZHOU_SHU = 20;
    public const int DU = 21;
    public const int XIAN_ZHANG_SHU = 22;
    public const int SHI_MO_SHU = 23;
    public const int SHI_XUE_ZHOU = 24;
}
