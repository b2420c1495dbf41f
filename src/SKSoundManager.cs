/// <summary>Battle sounds.</summary>
public class SKSoundManager
{
    /// <summary>Nothing is played: the stand-in engine has no audio.</summary>
    public static void sPlaySE(BattleSE se)
    {
    }
}
