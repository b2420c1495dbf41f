/// <summary>
/// Parameterless callback with no result, run for the fade-out step.
/// </summary>
public delegate void FadeOutProc();
