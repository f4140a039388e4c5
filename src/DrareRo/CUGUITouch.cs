/*
 * Extension methods that return the CTouchEvent on a Button's or Image's GameObject, adding one
 * the first time, so repeated calls share one component and its subscribers.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DrareRo
{
    /// <summary>
    /// 有些UI控件不响应RayCast,比如Image, 但可以通过这个脚本添加按键消息
    /// </summary>
    public static class CUGUITouch
    {
        public static CTouchEvent GetTouchEventModule(this Button Target)
        {
            CTouchEvent TouchEvent = Target.GetComponent<CTouchEvent>();
            if (TouchEvent == null)
            {
                TouchEvent = Target.gameObject.AddComponent<CTouchEvent>();
            }

            return TouchEvent;
        }

        /// <summary>
        /// Works like the Button overload; the Image still needs raycast target on to get pointer
        /// events.
        /// </summary>
        public static CTouchEvent GetTouchEventModule(this Image Target)
        {
            CTouchEvent TouchEvent = Target.GetComponent<CTouchEvent>();
            if (TouchEvent == null)
            {
                TouchEvent = Target.gameObject.AddComponent<CTouchEvent>();
            }

            return TouchEvent;
        }
    }
}
