/// <summary>Event state of the day.</summary>
public class EventCache
{
    public bool mRecoverAPAllow;

    public bool CheckRecoverAPAllow()
    {
        return mRecoverAPAllow;
    }
}
