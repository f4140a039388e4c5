/*
 * Changes only the alpha of an Image's color; Color is a struct, so it is read, edited and written
 * back whole.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DrareRo
{
    public static class CExpandImage
    {
        /// <summary>
        /// 设置透明度
        /// </summary>
        public static void SetAlpha(this Image target, float alpha)
        {
            Color color = target.color;
            color.a = alpha;
            target.color = color;
        }
    }
}
