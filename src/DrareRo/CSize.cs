/*
 * Holds a width and height that scale together. For example, {4,2} * 1.5 gives {6,3}. Dividing by
 * zero follows float rules and yields Infinity or NaN.
 */
using UnityEngine;

namespace DrareRo
{
    /// <summary>
    /// 该结构提供尺寸信息
    /// </summary>
    public struct CSize
    {
        /// <summary>
        /// 宽度表示一个尺寸的真实宽度
        /// </summary>
        public float Width; 
        /// <summary>
        /// 高度表示一个尺寸的真实高度
        /// </summary>
        public float Height;

        public static CSize operator *(CSize Source, float Num)
        {
            return new CSize { Width = Source.Width * Num, Height = Source.Height * Num };
        }

        public static CSize operator /(CSize Source, float Num)
        {
            return new CSize { Width = Source.Width / Num, Height = Source.Height / Num };
        }
    }
}
