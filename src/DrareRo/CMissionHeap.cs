/*
 * Groups missions so they start together and the group counts as finished only once every member
 * has. Create builds the list with a first mission, Join appends more, Start starts each in list
 * order, and UpdateState polls the members' HasFinish flags.
 */
using System.Collections.Generic;

namespace DrareRo
{
    /// <summary>
    /// 同时执行一批任务
    /// </summary>
    public class CMissionHeap : CMission
    {
        /// <summary>
        /// The constructor leaves this null; only Create allocates it.
        /// </summary>
        private List<CMission> Missions = null;
        public CMissionHeap()
        {

        }

        public static CMissionHeap Create(CMission Mission)
        {
            CMissionHeap heap = new CMissionHeap();
            heap.Missions = new List<CMission>();
            heap.Missions.Add(Mission);

            return heap;
        }

        public override void Start()
        {
            for (int i = 0; i < Missions.Count; i++)
            {
                Missions[i].Start();
            }
        }
        public override void Join(CMission Mission)
        {
            Missions.Add(Mission);
        }

        public override void UpdateState()
        {
            if (HasFinish)
            {
                return;
            }

            // Returns at the first unfinished member, so a later UpdateState call must check
            // again.
            for (int i = 0; i < Missions.Count; i++)
            {
                if (Missions[i].HasFinish == false)
                {
                    HasFinish = false;
                    return;
                }
            }

            // Once set, the early return above stops further polling.
            HasFinish = true;            
            if (CMissionSystem.Instance.NeedLog)
            {
                CLOG.I("{0} MissionHeap finished!", ToString());
            }
        }
    }


}
