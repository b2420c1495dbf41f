/// <summary>
/// Decides whether a trigger fires, given own and opponent SKBuff maps keyed by int.
/// </summary>
public interface ICheckBuff
{
	bool CanTrigger(System.Collections.Generic.Dictionary<int, SKBuff> selfBuffList,
        System.Collections.Generic.Dictionary<int, SKBuff> opBuffList);
}
