/// <summary>
/// A skill that names its buff id and can build the SKBuff itself.
/// </summary>
public interface ISkillCreateBuff
{
    int GetBuffID();
    SKBuff CreateBuff();
}
