/// <summary>The player cache: character data, info and login info, badge counters.</summary>
public class ValvaVio_Caches
{
    public static KCharData sCharData = new KCharData();
    public static KCharInfo sKCharInfo = new KCharInfo();
    public static LoginCharInfo sLoginCharInfo = new LoginCharInfo();
    public static int sAchievementAllowTakeNum;
    public static bool sDialyQuestHintFlag;
    public static string sEncodedCharUID = "";
    public static string sTempNoticeContent = "";
}
