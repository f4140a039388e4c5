namespace DrareRo
{
    /// <summary>
    /// 滚动方向
    /// </summary>
    public enum EPageDirection
    {
        /// <summary>
        /// 从上到下
        /// </summary>
        UP_TO_DOWN,

        /// <summary>
        /// 从左到右
        /// </summary>
        LEFT_TO_RIGHT,
    }
}
