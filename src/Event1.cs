/// <summary>
/// Callback type that is handed a single boolean when invoked.
/// </summary>
public delegate void Event1(bool check);
