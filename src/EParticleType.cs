/// <summary>
/// 可用的粒子系统
/// </summary>
public enum EParticleType
{
    /// <summary>
    /// 尾迹
    /// </summary>
    TAIL,

    /// <summary>
    /// 大烟雾
    /// </summary>
    BIGSMOKE,

    /// <summary>
    /// 烟雾
    /// </summary>
    SMOKE,

    /// <summary>
    /// 小饼干
    /// </summary>
    COLLECT,

    /// <summary>
    /// 超级跳火焰
    /// </summary>
    FIRE,

    /// <summary>
    /// 普通跳Land中等烟雾
    /// </summary>
    MIDSMOKE,

    /// <summary>
    /// 复活光柱
    /// </summary>
    RELIFE,
}
