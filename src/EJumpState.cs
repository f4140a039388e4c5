/// <summary>
/// 跳跃状态
/// </summary>
public enum EJumpState
{
    /// <summary>
    /// 跳上
    /// </summary>
    JUMP_UP,

    /// <summary>
    /// 跳下
    /// </summary>
    JUMP_DOWN,

    /// <summary>
    /// 收集道具
    /// </summary>
    HOLD_COLLECT,

    /// <summary>
    /// 超级跳
    /// </summary>
    SUPER_JUMP,
}
