namespace DrareRo
{
    /// <summary>
    /// 页面事件
    /// </summary>
    /// <param name="oldPageIndex">上次页面索引</param>
    /// <param name="newPageIndex">当前页面索引</param>
    public delegate void DelegatePageEvent(int oldPageIndex,int newPageIndex);
}
