/// <summary>The logged-in character's ids.</summary>
public class LoginCharInfo
{
    public long char_uid;
}
