/*
 * Formats Unix timestamps and durations as text and reads the current Unix time in seconds or
 * milliseconds.
 */
using UnityEngine;

namespace DrareRo
{
    /// <summary>
    /// 负责时间格式化的静态类
    /// </summary>
    public static class CTime
    {
        /// <summary>
        /// 获取时间戳对应的日期
        /// </summary>
        /// <param name="timeStamp">时间戳</param>
        /// <param name="formatString">返回格式化字符串，默认日期格式为2016/03/12 19:07:26,显示的格式为yyy-MM-dd HH:mm:ss</param>     
        /// <returns></returns>
        public static string TimeStampToTimeString(int timeStamp, string formatString)
        {
            // The seconds are added to the epoch in UTC and the result is shifted to local time, so
            // the returned text takes the local offset of that date.
            System.DateTime dt1 = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
            return dt1.AddSeconds(timeStamp).ToLocalTime().ToString(formatString);
        }
        /// <summary>
        /// 获取当前时间戳
        /// </summary>
        /// <returns></returns>
        public static long GetNowTimeStamp(bool needMilliSeconds = false)
        {
            System.TimeSpan ts = System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
            if (needMilliSeconds)
            {
                // Convert.ToInt64 rounds to the nearest whole number rather than truncating, so
                // 12.6 becomes 13.
                return System.Convert.ToInt64(ts.TotalMilliseconds);
            }
            else
            {
                return System.Convert.ToInt64(ts.TotalSeconds);
            }
        }

        /// <summary>
        /// Values under 60 return just seconds. Otherwise days and hours show only when non-zero,
        /// and minutes always show, getting 钟 when no seconds remain. For example, 3725 gives
        /// 1小时2分5秒 and 3600 gives 1小时0分钟.
        /// </summary>
        public static string GetSecondText(int Second)
        {
            if (Second < 60)
            {
                return Second.ToString() + "秒";
            }
            int Day = Second / 86400;
            int Hour = Second % 86400 / 3600;
            int Minute = Second % 3600 / 60;
            int lastSecond = Second % 60;


            string DayText = Day > 0 ? Day.ToString() + "天" : string.Empty;
            string HourText = Hour > 0 ? Hour.ToString() + "小时" : string.Empty;
            string MinuteText = Minute.ToString() + "分" + (lastSecond == 0 ? "钟" : string.Empty);
            string SecondText = lastSecond > 0 ? lastSecond.ToString() + "秒" : string.Empty;

            return DayText + HourText + MinuteText + SecondText;
        }
    }
}
