/// <summary>The player's profile values.</summary>
public class KCharInfo
{
    public int mVipLevel;
    public string mNickName = "";
}
