/// <summary>
/// An event of the battle's effects, handed to SKFXTriggerDelegate. The battle engine is not in this project.
/// </summary>
public class SKFXEvent
{
}
