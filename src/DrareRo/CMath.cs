/*
 * Small numeric helpers: integer and float clamping, random integers from Unity's Random.Range
 * with the upper bound excluded, a percentage-style chance roll, and wrapping of angles into one
 * turn.
 */
namespace DrareRo
{
    /// <summary>
    /// 数学工具
    /// </summary>
    public static class CMath
    {
        public static int Clamp(int value, int min, int max)
        {
            return value < min ? min : (value > max ? max : value);
        }

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : (value > max ? max : value);
        }

        /// <summary>
        /// [0, max) 的随机整数
        /// </summary>
        public static int Rand(int max)
        {
            return UnityEngine.Random.Range(0, max);
        }

        /// <summary>
        /// [min, max) 的随机整数
        /// </summary>
        public static int Rand(int min, int max)
        {
            return UnityEngine.Random.Range(min, max);
        }

        /// <summary>
        /// 以 ratio/100 (或千分比、万分比) 的几率命中
        /// </summary>
        public static bool CanRatioBingo(int ratio, EPrecentType type = EPrecentType.PRECENT_100)
        {
            // With type worth N, the roll is 0..N-1 and hits when below ratio, so ratio 0 never
            // hits and a ratio of N or more always does.
            return Rand((int)type) < ratio;
        }

        /// <summary>
        /// 角度规范到 0..359
        /// </summary>
        public static int MakeAngleNormalize(int angle)
        {
            // C# % keeps the dividend's sign, hence the +360 and second %: -90 gives (-90 + 360) %
            // 360 = 270, and 725 gives (5 + 360) % 360 = 5.
            return (angle % 360 + 360) % 360;
        }
    }
}
