/*
 * Holds one gesture's state, which CTouchManager rewrites every frame in one shared instance:
 * positions at press, previous and current frame, the per-frame step, the total offset from the
 * press point and the seconds held.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DrareRo
{
    /// <summary>
    /// 触摸信息
    /// </summary>
    public class CTouchData
    {
        /// <summary>
        /// 起始位置
        /// </summary>
        public Vector2 StartTouchPos;
        /// <summary>
        /// 上次位置
        /// </summary>
        public Vector2 LastTouchPos;
        /// <summary>
        /// 本次位置
        /// </summary>
        public Vector2 TouchPos;
        /// <summary>
        /// 位移
        /// </summary>
        public Vector2 DetlaTotal;
        /// <summary>
        /// 偏移量
        /// </summary>
        public Vector2 TouchDetla;
        /// <summary>
        /// 触摸时间
        /// </summary>
        public float TouchTime;

        public override string ToString()
        {
            // TouchTime is left out of this debug text.
            return "touchPos:" + TouchPos + "  StartTouchPos" + StartTouchPos + "  LastTouchPos" + LastTouchPos + "  TouchDetla" + TouchDetla + "  DetlaTotal" + DetlaTotal;
        }
    }

}
