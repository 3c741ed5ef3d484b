/// <summary>
/// Callback type that is handed a single byte result.
/// </summary>
public delegate void SendLuckyResult(byte result);
