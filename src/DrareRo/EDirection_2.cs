namespace DrareRo
{
    /// <summary>
    /// 方向(2)
    /// </summary>
    public enum EDirection_2
    {
        /// <summary>
        /// 向左
        /// </summary>
        [CEnumDesc("向左")]
        LEFT,

        /// <summary>
        /// 向右
        /// </summary>
        [CEnumDesc("向右")]
        RIGHT,
        NULL,
    }
}
