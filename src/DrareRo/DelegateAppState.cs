namespace DrareRo
{
    /// <summary>
    /// AppState 委托
    /// </summary>
    public delegate void DelegateAppState();
}
