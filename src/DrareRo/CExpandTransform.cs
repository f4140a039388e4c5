/*
 * Transform extensions: a child lookup by slash-separated path that logs through CLOG.E and
 * returns null when either the child or its component of type T is missing, and a setter for the
 * world y coordinate that keeps x and z.
 */
using UnityEngine;

namespace DrareRo
{
    public static class CExpandTransform
    {
        /// <summary>
        /// 按路径查找子节点上的组件，找不到时报错并返回 null
        /// </summary>
        public static T FindChildComponent<T>(this Transform target, string path) where T : Component
        {
            Transform child = target.Find(path);
            if (child == null)
            {
                CLOG.E("can not find child {0}", path);
                return null;
            }
            T component = child.GetComponent<T>();
            if (component == null)
            {
                CLOG.E("can not find {0} on child {1}", typeof(T).Name, path);
            }
            return component;
        }

        /// <summary>
        /// 设置世界坐标的 y
        /// </summary>
        public static void SetPosY(this Transform target, float y)
        {
            // position returns a copy, so the new y only takes effect once the whole vector is
            // assigned back.
            Vector3 pos = target.position;
            pos.y = y;
            target.position = pos;
        }
    }
}
