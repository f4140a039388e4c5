namespace DrareRo
{
    /// <summary>
    /// 方向(4)
    /// </summary>
    public enum EDirection_4
    {
        /// <summary>
        /// 向上
        /// </summary>
        [CEnumDesc("向上")]
        UP,

        /// <summary>
        /// 向下
        /// </summary>
        [CEnumDesc("向下")]
        DOWN,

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
