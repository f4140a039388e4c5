namespace DrareRo
{
    /// <summary>
    /// Http地址
    /// </summary>
    public enum EHttpLocation
    {
        /// <summary>
        /// 本地
        /// </summary>
        [CEnumDesc(Desc = "本地")]
        LOCAL,

        /// <summary>
        /// 远程
        /// </summary>
        [CEnumDesc(Desc = "远程")]
        REMOTE,

        /// <summary>
        /// 未知
        /// </summary>
        UNKNOWN,
    }
}
