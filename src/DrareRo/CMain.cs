namespace DrareRo
{
    /// <summary>
    /// 框架入口：每个场景开始时调用，只初始化一次
    /// </summary>
    public static class CMain
    {
        // Also the once-flag: it compares null again when the engine has been torn down.
        private static CTouchManager _TouchManager;

        public static void Init()
        {
            if (_TouchManager != null)
                return;
            _TouchManager = CTouchManager.Instance;
            _TouchManager.Init();
            CUtilAutoGC.Instance.Begin();
            CFPS.Instance.Begin();
            _ = CMissionSystem.Instance;
            _ = CSoundManager.Instance;
        }
    }
}
