/// <summary>
/// Void callback taking an untyped object; it has the same signature as CommCallbackWithObj.
/// </summary>
public delegate void CommCallbackSysObj(object sysObj);
