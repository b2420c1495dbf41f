/// <summary>
/// Reports an attack increase rate as a plain int for callers to apply.
/// </summary>
public interface IAttackUpRate
{
	int GetAttUpRate();
}
