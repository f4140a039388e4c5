namespace DrareRo
{
    /// <summary>
    /// 消息发送者
    /// </summary>
    public interface IMsgSender
    {
    }
}
