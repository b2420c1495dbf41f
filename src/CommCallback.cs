/// <summary>
/// Parameterless callback with no result, used for example as KSubPanelBase's close callback.
/// </summary>
public delegate void CommCallback();
