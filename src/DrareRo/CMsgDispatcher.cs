/*
 * Keeps a static list of handlers matched by message type alone: DispatchMessage calls, in
 * registration order, every handler registered for that type with the param array. Registering the
 * same handler twice makes it run twice, and since the list outlives scenes, a receiver has to
 * call RemoveAllMessageHandler to drop all its entries before it goes away.
 */
using System.Collections.Generic;

namespace DrareRo
{
    /// <summary>
    /// 自定义消息分发
    /// </summary>
    public static class CMsgDispatcher
    {
        private class Handler
        {
            public IMsgReceiver Receiver;
            public ECustomMessageType Type;
            public DelegateCustomMessage Func;
        }

        private static readonly List<Handler> _Handlers = new List<Handler>();

        public static void AddMessageHandler(IMsgReceiver receiver, ECustomMessageType type, DelegateCustomMessage handler)
        {
            _Handlers.Add(new Handler { Receiver = receiver, Type = type, Func = handler });
        }

        public static void DispatchMessage(IMsgSender sender, ECustomMessageType type, params object[] param)
        {
            // A copy, so handlers may add or remove handlers; one removed meanwhile is skipped.
            foreach (Handler h in _Handlers.ToArray())
            {
                if (h.Type == type && _Handlers.Contains(h))
                {
                    h.Func(param);
                }
            }
        }

        public static void RemoveAllMessageHandler(IMsgReceiver receiver)
        {
            _Handlers.RemoveAll(h => h.Receiver == receiver);
        }
    }
}
