namespace DrareRo
{
    /// <summary>
    /// 相机显示的类型
    /// </summary>
    public enum ECameraShowType
    {
        /// <summary>
        /// 显示所有相机
        /// </summary>
        SHOW_ALL,

        /// <summary>
        /// 不显示黑色相机
        /// </summary>
        NO_BLACK,
    }
}
