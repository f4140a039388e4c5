namespace DrareRo
{
    /// <summary>
    /// 自定义消息委托
    /// </summary>
    /// <param name="param"></param>
    public delegate void DelegateCustomMessage(params object[] param);
}
