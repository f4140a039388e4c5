namespace DrareRo
{
    /// <summary>
    /// 显示按钮的类型
    /// </summary>
    public enum EPopupButtonType
    {
        /// <summary>
        /// 仅有OK按钮
        /// </summary>
        [CEnumDesc("仅有OK按钮")]
        OK_ONLY,

        /// <summary>
        /// OK按钮和Cencel按钮都有
        /// </summary>
        [CEnumDesc("OK按钮和Cencel按钮都有")]
        OK_CANCEL,

        UNKNOWN,
    }
}
