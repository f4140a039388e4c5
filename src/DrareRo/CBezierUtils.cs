/*
 * Builds DOTween path tweens that follow a three-point Bézier curve. Each DOBezierCubic extension
 * takes a CBezierCubic's start, control and end points and samples sample_count points with
 * SampleBeizer. It then passes that point list to DOPath on a Rigidbody or a Transform.
 * SampleBeizer spaces t evenly over 0..1 and evaluates each point with CalculateCubicBezierPoint,
 * which uses the quadratic form (1-u)²·start + 2(1-u)u·control + u²·end.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DrareRo
{
    public static class CBezierUtils
    {
        /// <summary>
        /// 贝塞尔曲线必须合理,不要给太多的控制点。
        /// </summary>
        /// <param name="pathType">路径类型 </param>
        /// <param name="resolution">精细程度</param>
        /// <param name="duration">持续时间 s</param>
        /// <param name="pathMode">具体路径可以参考文档：http://dotween.demigiant.com/documentation.php</param>
        /// <param name="gizmoColor">Gizmos颜色</param>
        public static TweenerCore<Vector3, Path, PathOptions> DOBezierCubic(this Rigidbody target, CBezierCubic CBC, float duration,
            PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10,
            Color? gizmoColor = null)
        {
            // 根据坐标点计算出曲线分布点
            Vector3[] path = SampleBeizer(CBC.start_pos, CBC.control_pos, CBC.end_pos, CBC.sample_count);
            // With the default PathType.Linear, DOPath moves in straight segments between the
            // sampled points, so sample_count decides how smooth the curve looks.
            return target.DOPath(path, duration, pathType, pathMode, resolution, gizmoColor);
        }

        public static TweenerCore<Vector3, Path, PathOptions> DOBezierCubic(this Transform target, CBezierCubic CBC, float duration,
            PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10,
            Color? gizmoColor = null)
        {
            // 根据坐标点计算出曲线分布点
            Vector3[] path = SampleBeizer(CBC.start_pos, CBC.control_pos, CBC.end_pos, CBC.sample_count);
            return target.DOPath(path, duration, pathType, pathMode, resolution, gizmoColor);
        }

        /// <summary>
        /// 计算二次贝塞尔曲线上的点
        /// </summary>
        public static Vector3 CalculateCubicBezierPoint(float time, Vector3 startPos, Vector3 controlPos, Vector3 endPos)
        {
            float u = CMath.Clamp(time, 0, 1);
            float oneMinusU = 1 - u;
            float squareU = u * u;
            float oneMinusUSqr = oneMinusU * oneMinusU;
            Vector3 point = oneMinusUSqr * startPos;
            // At u = 0.5 the three weights are 0.25, 0.5 and 0.25. The midpoint therefore lies
            // halfway between the start/end midpoint and the control point.
            point += 2 * oneMinusU * u * controlPos;
            point += squareU * endPos;
            return point;
        }
        
        /// <summary>
        /// 贝塞尔曲线采样，曲线分布计算
        /// </summary>
        public static Vector3[] SampleBeizer(Vector3 startPoint, Vector3 controlPoint, Vector3 endPoint, int sampleCount)
        {
            Vector3[] path = new Vector3[sampleCount];
            for (var i = 0; i < sampleCount; i++)
            {
                // Dividing by sampleCount-1 makes the first sample t=0 and the last t=1. For
                // example, with 5 samples t runs 0, 0.25, 0.5, 0.75, 1.
                float t = (float)i / (sampleCount-1);
                Vector3 pixel = CalculateCubicBezierPoint(t, startPoint, controlPoint, endPoint);
                path[i] = pixel;
            }

            return path;
        }

    }
}
