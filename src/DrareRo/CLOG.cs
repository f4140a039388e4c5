using UnityEngine;

namespace DrareRo
{
    /// <summary>
    /// 日志：格式化后交给 Debug.Log / LogWarning / LogError
    /// </summary>
    public static class CLOG
    {
        public static void I(string format, params object[] args)
        {
            Debug.Log(Format(format, args));
        }

        public static void W(string format, params object[] args)
        {
            Debug.LogWarning(Format(format, args));
        }

        public static void E(string format, params object[] args)
        {
            Debug.LogError(Format(format, args));
        }

        // Without arguments the text is logged as it is, so braces in it are safe.
        private static string Format(string format, object[] args)
        {
            return args == null || args.Length == 0 ? format : string.Format(format, args);
        }
    }
}
