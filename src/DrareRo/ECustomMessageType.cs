namespace DrareRo
{
    /// <summary>
    /// 自定义消息编号
    /// </summary>

    public enum ECustomMessageType
    {
        /// <summary>
        /// 游戏开始
        /// </summary>
        GAME_START,

        /// <summary>
        /// 禁止声音
        /// </summary>
        DISABLE_SOUND,    

        /// <summary>
        /// 允许声音
        /// </summary>
        ABLE_SOUND,   

        /// <summary>
        /// 进入超级跳
        /// </summary>
        SUPER_JUMP_START,

        /// <summary>
        /// 超级跳结束
        /// </summary>
        SUPER_JUMP_END,
        NULL,
    }
}
