/*
 * Each frame, calls UpdateState on every registered mission not yet finished and, in the same
 * pass, removes each finished one and calls its Complete, so a mission that finishes inside its
 * own update is completed that frame. Add skips a mission already listed.
 */
using System.Collections.Generic;

namespace DrareRo
{
    /// <summary>
    /// 每帧更新运行中的任务，完成的任务移出列表
    /// </summary>
    public class CMissionSystem : CSingletonMono<CMissionSystem>
    {
        public bool NeedLog = false;

        private readonly List<CMission> _Missions = new List<CMission>();

        internal void Add(CMission mission)
        {
            if (!_Missions.Contains(mission))
                _Missions.Add(mission);
        }

        void Update()
        {
            // A copy, as missions start and finish during their updates.
            foreach (CMission mission in _Missions.ToArray())
            {
                if (!mission.HasFinish)
                    mission.UpdateState();
                if (mission.HasFinish)
                {
                    _Missions.Remove(mission);
                    mission.Complete();
                }
            }
        }
    }
}
