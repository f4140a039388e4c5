using System;

namespace DrareRo
{
    /// <summary>
    /// 任务基类：Start 后 OnStart 开始工作，Finish 结束并回调，然后开始 Join 的任务
    /// </summary>
    public class CMission
    {
        private Action _Callback;
        private CMission _Next;
        private bool _Completed;

        public bool HasFinish { get; protected set; }

        public virtual void Start()
        {
            CMissionSystem.Instance.Add(this);
            OnStart();
        }

        public void Start(Action callback)
        {
            _Callback = callback;
            // Registered here too, for missions (the heap) whose Start does not call the base.
            CMissionSystem.Instance.Add(this);
            Start();
        }

        public virtual void OnStart()
        {
        }

        public void Finish()
        {
            HasFinish = true;
            Complete();
        }

        /// <summary>
        /// 每帧由 CMissionSystem 调用
        /// </summary>
        public virtual void UpdateState()
        {
        }

        /// <summary>
        /// 本任务完成后开始 Mission (多次 Join 依次排在后面)
        /// </summary>
        public virtual void Join(CMission Mission)
        {
            CMission last = this;
            while (last._Next != null)
                last = last._Next;
            last._Next = Mission;
        }

        /// <summary>
        /// Runs once: the callback, then the joined mission.
        /// </summary>
        internal void Complete()
        {
            if (_Completed)
                return;
            _Completed = true;
            if (_Callback != null)
                _Callback();
            if (_Next != null)
                _Next.Start(_Next._Callback);
        }
    }
}
