/// <summary>
/// Callback that receives the currency amount once it has been fetched.
/// </summary>
public delegate void AfterGetCurrency(int currency_num);
