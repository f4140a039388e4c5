/*
 * Turns the first touch on Android, or the left mouse button in the Windows editor, into begin,
 * move, long-press, click and end events. Update polls input once per frame and updates one static
 * CTouchData through RecordTouchInfo. Every event receives that same object. Init must run before
 * any input is read, and Update calls it itself if nobody else has. A press starts the timer and
 * resets the offsets. Each held frame fires either a move event or a long-touch event. A release
 * fires either a click or an end event, depending on how far the pointer moved in total.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DrareRo
{
    /// <summary>
    /// 用于手机触控
    /// </summary>
    public class CTouchManager : CSingletonMono<CTouchManager>
    {
        /// <summary>
        /// (-1,-1) marks LastTouchPos as not yet set on the begin frame; the next RecordTouchInfo
        /// replaces it with TouchPos before any step is taken, so it never enters TouchDetla.
        /// </summary>
        private static readonly Vector2 NULL_TOUCH = new Vector2(-1, -1);//未赋值的位置状态

        /// <summary>
        /// 当前触摸数据
        /// </summary>
        private static CTouchData _touchData;

        //触发点击 最大距离
        private float _clickDis = 4f;

        //判定长点击 的触摸时间
        /// <summary>
        /// 长按最小触摸时间
        /// </summary>
        private float _longTouchTime = 1.5f;


        #region 传入委托

        /// <summary>
        /// 触摸开始
        /// </summary>
        public event DelegateTouch OnTouchBegan;

        /// <summary>
        /// 触摸中
        /// </summary>
        public event DelegateTouch OnTouching;

        /// <summary>
        /// 触摸结束
        /// </summary>
        public event DelegateTouch OnTouchEnd;

        /// <summary>
        /// 触摸点击
        /// </summary>
        public event DelegateTouch OnClick;

        /// <summary>
        /// 长点击
        /// </summary>
        public event DelegateTouch OnLongTouch;
        #endregion

        //===============================方 法 定 义====================================

        #region 常规功能函数

        /// <summary>
        /// 提供触摸信息
        /// </summary>
        public static CTouchData LastTouchData
        {
            get {
                // Null until Init runs; every event hands out this same object and it is
                // overwritten each frame, so handlers should copy fields rather than keep the
                // reference.
                return _touchData;
            }
        }
        /// <summary>
        /// 触摸移动的偏移量
        /// </summary>
        public static float DetlaHorizontal
        {
            get
            {
                // This frame's step along x as set by RecordTouchInfo, zero on the begin frame;
                // reading it needs Init to have created the data.
                return _touchData.TouchDetla.x;
            }

        }
       
        /// <summary>
        /// 触摸移动的偏移量
        /// </summary>
        public static float DetlaVectical
        {
            get
            {
                return _touchData.TouchDetla.y;
            }

        }
        /// <summary>
        /// 滑动的两点偏差
        /// </summary>
        public static Vector2 Detla
        {
            get
            {
                return _touchData.TouchDetla;
            }
        }

        /// <summary>
        /// 获取触摸状态
        /// </summary>
        public bool IsTouch
        {
            get;
            private set;
        }

        //===============================属 性 定 义====================================


        #region 内置方法


        //是否已经初始化
        private bool _hasInit;
        //开始触摸的时间
        private float _touchStartTime;

        /// <summary>
        /// 初始化参数
        /// </summary>
        /// <param name="clickdis">单击的 距离（捕获误差） 单位像素</param>
        /// <param name="longtouchtime">操作多少秒以上为"长触摸"</param>
        public void Init(float clickdis = 0.3f, float longtouchtime = 1.5f)
        {
            // A second Init is ignored, so the first caller's thresholds stay; called with
            // defaults, it replaces the field default of 4 with 0.3 for _clickDis.
            if (_hasInit)
                return;
            _clickDis = clickdis;
            _longTouchTime = longtouchtime;
            // The data is static, so this instance is what LastTouchData and the Detla properties
            // read for every manager.
            _touchData = new CTouchData();
            _touchStartTime = 0;
            _hasInit = true;
        }

        private void Update()
        {
            //必须要有Init 如果没有就手动挂载 添加默认值
            if (!_hasInit)
            {
                CLOG.W("the touch manager has not init!");
                // Initialises with the defaults and returns, so no input is read on that first
                // frame.
                Init(0.3f, 1.5f);
                return;
            }
            //根据平台不同 执行不同的输入操作
            switch (Application.platform)
            {
                // Only these two platforms are read; on any other the events never fire and
                // IsTouch stays false.
                case RuntimePlatform.Android:
                    HandlerAndroidInput();
                    break;
                case RuntimePlatform.WindowsEditor:
                    HandlerEditorInput();
                    break;
            }
        }

        /// <summary>
        /// 处理安卓平台输入
        /// </summary>
        private void HandlerAndroidInput()
        {
            //触摸数为0表示没有触摸
            var ammout = Input.touchCount;
            // With no touch the method returns without changing IsTouch or firing anything.
            if (ammout == 0)
                return;
            //直接分析第0位触摸
            Touch t1 = Input.GetTouch(0);
            // Only the first touch is followed; other fingers are ignored.
            switch (t1.phase)
            {
                case TouchPhase.Began:
                    IsTouch = true;
                    //记录触控信息 起始位置
                    _touchData.StartTouchPos = t1.position;
                    _touchData.LastTouchPos = NULL_TOUCH;
                    _touchData.TouchPos = t1.position;
                    _touchData.TouchDetla = Vector2.zero;
                    _touchData.DetlaTotal = Vector2.zero;
                    _touchData.TouchTime = 0;
                    // Stored so RecordTouchInfo can derive TouchTime as the seconds elapsed since
                    // the press.
                    _touchStartTime = Time.time;
                    OnTouchBegan?.Invoke(_touchData);
                    break;
                case TouchPhase.Moved:
                case TouchPhase.Stationary:
                    IsTouch = true;
                    //计算触摸信息
                    RecordTouchInfo(t1);
                    //如果长触摸不为null 且时间满足则 回调参数中的委托
                    if (_touchData.TouchTime >= _longTouchTime && OnLongTouch != null)
                    {
                        // Once the hold reaches _longTouchTime, OnLongTouch fires every frame in
                        // place of OnTouching until release. With 1.5 s, it takes over on the
                        // first frame at or past 1.5 s. With no long-touch subscriber, OnTouching
                        // keeps firing.
                        OnLongTouch(_touchData);
                    }
                    else
                        OnTouching?.Invoke(_touchData);
                    break;
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    IsTouch = false;
                    //记录触控信息
                    RecordTouchInfo(t1);
                    _touchStartTime = 0;
                    // Squared lengths are compared to avoid a square root. With _clickDis 0.3 the
                    // limit is 0.09, so a total drift of (0.2, 0.2), with squared length 0.08,
                    // counts as a click. A click fires OnClick instead of OnTouchEnd, and with no
                    // OnClick subscriber it falls through to OnTouchEnd.
                    if (_touchData.DetlaTotal.sqrMagnitude <= _clickDis * _clickDis && OnClick != null)
                    {
                        OnClick(_touchData);
                    }
                    else
                        //如果 单次触摸移动量超过上限 就回调移动的“触摸结束”
                        //如果 单次触摸移动量未超过上限就回调非移动的点击事件
                        OnTouchEnd?.Invoke(_touchData);
                    break;
            }
        }
        /// <summary>
        /// 处理编辑器平台输入
        /// </summary>
        private void HandlerEditorInput()
        {
            // The button-down check comes first because GetMouseButton is also true on the press
            // frame; this order stops the press frame from also being handled as a move.
            if (Input.GetMouseButtonDown(0))
            {
                IsTouch = true;
                //记录触控信息 起始位置
                _touchData.StartTouchPos = Input.mousePosition;
                _touchData.LastTouchPos = NULL_TOUCH;
                _touchData.TouchPos = Input.mousePosition;
                _touchData.TouchDetla = Vector2.zero;
                _touchData.DetlaTotal = Vector2.zero;
                _touchData.TouchTime = 0;
                _touchStartTime = Time.time;
                OnTouchBegan?.Invoke(_touchData);
            }
            else if (Input.GetMouseButton(0))
            {
                IsTouch = true;
                //计算触摸信息
                RecordTouchInfo();
                //如果长触摸不为null 且时间满足则 回调参数中的委托
                if (_touchData.TouchTime >= _longTouchTime && OnLongTouch != null)
                {
                    OnLongTouch(_touchData);
                }
                else
                    OnTouching?.Invoke(_touchData);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                // GetMouseButton is already false on the release frame, so this branch is reached.
                // It applies the same click-or-end rule as the touch path.
                IsTouch = false;
                //记录触控信息
                RecordTouchInfo();
                _touchStartTime = 0;
                if (_touchData.DetlaTotal.sqrMagnitude <= _clickDis * _clickDis && OnClick != null)
                {
                    OnClick(_touchData);
                }
                else
                    //如果 单次触摸移动量超过上限 就回调移动的“触摸结束”
                    //如果 单次触摸移动量未超过上限就回调非移动的点击事件
                    OnTouchEnd?.Invoke(_touchData);
            }
        }

        /// <summary>
        /// Order matters: the old TouchPos becomes LastTouchPos before the new position is read, so
        /// TouchDetla is this frame's step and DetlaTotal is the offset from StartTouchPos.
        /// Example: start (100,100), previous (110,100) and pointer now at (115,102) give
        /// TouchDetla (5,2) and DetlaTotal (15,2).
        /// </summary>
        private void RecordTouchInfo()
        {
            //本次位置会转存为上次
            _touchData.LastTouchPos = _touchData.TouchPos;
            //位移量
            _touchData.TouchDetla = (Vector2)Input.mousePosition - _touchData.LastTouchPos;
            _touchData.TouchPos = Input.mousePosition;
            _touchData.DetlaTotal = _touchData.TouchPos - _touchData.StartTouchPos;
            _touchData.TouchTime = Time.time - _touchStartTime;
        }

        /// <summary>
        /// The same update as the overload above, but the position comes from the given Touch
        /// instead of the mouse.
        /// </summary>
        private void RecordTouchInfo(Touch th)
        {
            //本次位置会转存为上次
            _touchData.LastTouchPos = _touchData.TouchPos;
            //位移量
            _touchData.TouchDetla = th.position - _touchData.LastTouchPos;
            _touchData.TouchPos = th.position;
            _touchData.DetlaTotal = _touchData.TouchPos - _touchData.StartTouchPos;
            _touchData.TouchTime = Time.time - _touchStartTime;
        }
        #endregion

        #endregion

    }

}
