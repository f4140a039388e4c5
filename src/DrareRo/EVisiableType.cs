/*
 * Two-state visibility enum, HIDE then SHOW, each tagged with a description.
 */
namespace DrareRo
{
    /// <summary>
    /// 可见性
    /// </summary>
    public enum EVisiableType
    {
        [CEnumDesc("隐藏状态")]
        HIDE,

        [CEnumDesc("显示状态")]
        SHOW
    }
}
