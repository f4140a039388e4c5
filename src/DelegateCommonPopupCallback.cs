/// <summary>
/// Callback signature receiving a single bool isOK and returning nothing.
/// </summary>
public delegate void DelegateCommonPopupCallback(bool isOK);
