/// <summary>
/// Parameterless callback that produces a string on demand for its caller.
/// </summary>
public delegate string GetStringCallback();
