/*
 * A mission that finishes once the frame time added up in UpdateState reaches the delay.
 */
namespace DrareRo
{
    /// <summary>
    /// 延时运行任务
    /// </summary>
    public class CMissionInteval : CMission
    {
        private float DelayTime = 0f;
        private float NowTime = 0f;
        public CMissionInteval()
        {

        }

        public static CMissionInteval Create(float delayTime)
        {
            return new CMissionInteval() { DelayTime = delayTime, NowTime = 0.0f };
        }

        public override void UpdateState()
        {
            // This guard stops counting once the mission has finished, so Finish runs once; a delay
            // of zero or less finishes on the first update.
            if (!HasFinish)
            {
                // For example, a delay of 0.5 at 60 frames per second takes about 30 updates.
                NowTime += UnityEngine.Time.deltaTime;
                if (NowTime >= DelayTime)
                {
                    if (CMissionSystem.Instance.NeedLog)
                    {
                        CLOG.I("{0} Delay finished!", ToString());
                    }
                    Finish();
                }
            }
        }

    }
}
