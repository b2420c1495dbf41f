/// <summary>
/// Callback invoked with an SKFXEvent; IFXTrigger implementations register these callbacks.
/// </summary>
public delegate void SKFXTriggerDelegate(SKFXEvent tEvent);
