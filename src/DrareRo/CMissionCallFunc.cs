/*
 * Wraps an action as a mission that runs it once when started and then finishes at once.
 */
using System;

namespace DrareRo
{
    public class CMissionCallFunc : CMission
    {
        private Action m_Action;
        public CMissionCallFunc()
        {
        }

        public static CMissionCallFunc Create(Action AC)
        { 
            return new CMissionCallFunc() { m_Action = AC };
        }

        public override void OnStart()
        {
            // A null action is skipped, and the mission still finishes.
            if (m_Action != null)
                m_Action.Invoke();

            if (CMissionSystem.Instance.NeedLog)
            {
                CLOG.I("{0} CallFunc finished!", ToString());
            }
            // Finishes in the same call as the start, without waiting for an update.
            Finish();
        }       
    }
}
