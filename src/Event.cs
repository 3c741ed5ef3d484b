/// <summary>
/// Parameterless callback type used for loading and reward-video hooks.
/// </summary>
public delegate void Event();
