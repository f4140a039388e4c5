namespace DrareRo
{
    /// <summary>
    /// 消息接收者
    /// </summary>
    public interface IMsgReceiver
    {
    }
}
