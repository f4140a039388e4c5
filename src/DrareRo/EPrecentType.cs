namespace DrareRo
{
    /// <summary>
    /// 表示百分比的枚举
    /// </summary>
    public enum EPrecentType
    {
        /// <summary>
        /// 百分比
        /// </summary>
        [CEnumDesc("百分比")]
        PRECENT_100 = 100,

        /// <summary>
        /// 千分比
        /// </summary>
        [CEnumDesc("千分比")]
        PRECENT_1000 = 1000,

        /// <summary>
        /// 万分比
        /// </summary>
        [CEnumDesc("万分比")]
        PRECENT_10000 = 10000,
    }
}
