namespace DrareRo
{
    /// <summary>
    /// 滚动列表子项的数据
    /// </summary>
    public interface IRepScrollItemData
    {
    }
}
