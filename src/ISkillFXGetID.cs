/// <summary>
/// Exposes an effect id together with the buff id tied to that effect.
/// </summary>
public interface ISkillFXGetID
{
    int GetFXID();
    int GetFXBuffID();
}
