/// <summary>
/// Parameterless callback that returns a bool for the caller to act on.
/// </summary>
public delegate bool CommBoolCallback();
