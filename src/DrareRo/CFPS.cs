/*
 * Shows a frame-rate readout in the top-left corner of the screen. Update counts frames and adds
 * up deltaTime. Once more than one second has passed, it stores frames divided by elapsed time as
 * text with two decimals and resets both counters. OnGUI draws the latest text on every GUI pass.
 */
using UnityEngine;

namespace DrareRo
{
    public class CFPS : CSingletonMono<CFPS>
    {
        // 记时器
        private float m_TimePassed;

        // 帧计数器
        private int m_FrameCount;

        // 显示FPS的文本字符
        private string m_FPS;

        /// <summary>
        ///     多长时间更新一次
        /// </summary>
        private float m_FPSInteval = 1.0f;

        public void Begin()
        {
        }

        // Update相当于游戏端的心跳, Unity在进行每祯刷新时都会调用此函数
        // 相当于定时器驱动的游戏循环
        private void Update()
        {
            m_FrameCount++;

            m_TimePassed += Time.deltaTime;

            // 当记时器m_timePassed大于更新间隔时, 计算FPS.
            if (m_TimePassed > m_FPSInteval)
            {
                // For example, 58 frames over 1.02 s gives "56.86".
                m_FPS = (m_FrameCount / m_TimePassed).ToString("0.00");
                // 重置计时器
                m_TimePassed = 0;
                // 重置帧计数器
                m_FrameCount = 0;
            }
        }

        // 在屏幕上绘制出信息
        private void OnGUI()
        {
            // 据rect窗口位置和长宽, 显示FPS
            GUI.Box(new Rect(0, 0, 100, 24), "FPS: " + m_FPS);
        }
    }
}
