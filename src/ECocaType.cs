/// <summary>
/// 小饼干类型
/// </summary>
public enum ECocaType
{
    /// <summary>
    /// 普通饼干
    /// </summary>
    LOW,

    /// <summary>
    /// 金色饼干
    /// </summary>
    HIGH,

}
