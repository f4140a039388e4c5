/*
 * Holds a Bezier curve's start, one shared control point and end, plus a sample count, and is
 * serializable for the Inspector.
 */
using UnityEngine;

namespace DrareRo
{
    [System.Serializable]
    public class CBezierCubic
    {
        public Vector3 start_pos; // B(B0)

        public Vector3 control_pos; // B(B1) or B(B2)

        public Vector3 end_pos; // B(B3)

        public int sample_count;

        public CBezierCubic()
        {
        }

        public CBezierCubic Clone()
        {
            // Vector3 is a struct, so the clone shares no state with the original.
            return new CBezierCubic() { start_pos = start_pos, control_pos = control_pos, end_pos = end_pos, sample_count = sample_count };
        }
    }
}
