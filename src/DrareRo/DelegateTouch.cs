namespace DrareRo
{
    /// <summary>
    /// 触摸委托
    /// </summary>
    /// <param name="touchData">触摸的数据</param>
    public delegate void DelegateTouch(CTouchData touchData);
}
