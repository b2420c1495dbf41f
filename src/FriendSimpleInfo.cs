public class FriendSimpleInfo
{
    public int mHeroID;
    public string mNickName;
}
