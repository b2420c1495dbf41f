/// <summary>
/// Lets an effect source store an SKFXTriggerDelegate to call later with SKFXEvent values.
/// </summary>
public interface IFXTrigger
{
	void RegisterTrigger(SKFXTriggerDelegate trigger);
}
