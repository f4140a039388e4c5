using UnityEngine;
namespace DrareRo
{
    /// <summary>
    /// 位置坐标
    /// </summary>
    public struct CPos
    {
        // 位置
        public Vector3 m_Position;

        // 角度
        public Quaternion m_Rotation;

        // 缩放值
        public Vector3 m_LocalScale;
    }
}
