/// <summary>
/// Produces the string data for a request; KLoadingNetLoader hands one of these out.
/// </summary>
public delegate string GetNetActionData();
