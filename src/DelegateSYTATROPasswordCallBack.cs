/// <summary>
/// Callback signature receiving one string, Password, and returning nothing.
/// </summary>
public delegate void DelegateSYTATROPasswordCallBack(string Password);
