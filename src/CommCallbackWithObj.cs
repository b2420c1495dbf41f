/// <summary>
/// Same signature as CommCallbackSysObj, yet the two delegate types don't convert implicitly.
/// </summary>
public delegate void CommCallbackWithObj(object sysObj);
