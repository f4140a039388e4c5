/*
 * Adds an MD5 helper to strings. Surrounding whitespace is trimmed before hashing. The result is
 * 32 upper-case hex characters, and it depends on the platform's default text encoding.
 */
using System.Text;
using UnityEngine;

namespace DrareRo
{
    public static class CExpandString
    {
        public static string MD5(this string source)
        {
            //将传入的字符串按系统默认编码转换为字节
            var data = System.Text.Encoding.Default.GetBytes(source.Trim());

            //创建MD5对象
            var md = new System.Security.Cryptography.MD5CryptoServiceProvider();

            //将转换后的字符串哈希化
            var hashData = md.ComputeHash(data);
            return System.BitConverter.ToString(hashData).Replace("-",string.Empty);
        }
    }

}
