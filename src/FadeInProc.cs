/// <summary>
/// Parameterless callback with no result, run for the fade-in step.
/// </summary>
public delegate void FadeInProc();
