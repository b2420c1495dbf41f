/// <summary>
/// Bool-returning callback that takes an untyped object supplied by the caller.
/// </summary>
public delegate bool CommBoolCallbackSysObj(object sysObj);
