/*
 * Converts between screen and world positions through Camera.main, which must exist when these are
 * called.
 */
using UnityEngine;

namespace DrareRo
{
    public static class CExpandVector
    {
        /// <summary>
        /// 屏幕坐标转世界坐标
        /// </summary>
        /// <param name="ScreenPos"></param>
        /// <param name="z">世界坐标的z值</param>
        /// <returns></returns>
        public static Vector3 ScreenPos_To_WorldPos(Vector2 ScreenPos, float z = 0)
        {
            Vector3 worldvector = Camera.main.ScreenToWorldPoint(ScreenPos);
            // The z argument only replaces the returned depth; the conversion itself used the
            // Vector2's z of zero.
            worldvector.z = z;
            return worldvector;
        }
        /// <summary>
        /// 屏幕坐标转世界坐标
        /// </summary>
        /// <param name="ScreenPos"></param>
        /// <returns></returns>
        public static Vector3 ScreenPos_To_WorldPos(Vector3 ScreenPos)
        {
            // Here the screen z is taken as the distance in front of the camera.
            Vector3 worldvector = Camera.main.ScreenToWorldPoint(ScreenPos);
            return worldvector;
        }
        /// <summary>
        /// 世界坐标转屏幕坐标
        /// </summary>
        /// <param name="WorldPos"></param>
        /// <returns></returns>
        public static Vector2 WorldPos_To_ScreenPos(Vector3 WorldPos)
        {
            // The screen point's depth in z is dropped by the Vector2 return.
            return Camera.main.WorldToScreenPoint(WorldPos);
        }
    }

}
