/// <summary>Battle speed.</summary>
public class SKTimeScale
{
    /// <summary>Back to normal speed. No battle playback here changes the speed, so normal speed is always on.</summary>
    public static void ResetDefault()
    {
    }
}
