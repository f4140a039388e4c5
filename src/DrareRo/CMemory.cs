using System;
using System.Runtime.InteropServices;

namespace DrareRo
{
    public class CMemory
    {
        /// <summary>
        /// 获取内存地址
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string GetMemoryAddress(object obj)
        {
            var handle = GCHandle.Alloc(obj, GCHandleType.WeakTrackResurrection);
            // Get the address in IntPtr format.
            var addr = GCHandle.ToIntPtr(handle);
            return "0x" + addr.ToString("X");
        }
    }
}
