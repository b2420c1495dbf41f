/// <summary>
/// Plain data holder: three public fields and no behaviour of its own.
/// </summary>
public class FriendSimpleInfo
{
    public long mCharUID;
    public int mHeroID;
    public string mNickName;
}
