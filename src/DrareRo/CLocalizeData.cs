/*
 * Persists single values as text files named KEY.txt under Application.persistentDataPath,
 * converting with the invariant culture so a saved 1.5 reads back as 1.5 whatever the system
 * locale. LoadData gives default(T) when the file is missing, so an int key never saved reads as
 * 0.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace DrareRo
{
    /// <summary>
    /// 本地数据：每个键存为游戏目录中的一个小文本文件
    /// </summary>
    public static class CLocalizeData
    {
        /// <summary>
        /// 游戏目录 (persistentDataPath)，不存在则创建
        /// </summary>
        public static string GAME_FOLDER
        {
            get
            {
                string folder = Application.persistentDataPath + "/";
                // CreateDirectory does nothing when the folder already exists, so reading this
                // property on every load and save is fine.
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        public static T LoadData<T>(string key)
        {
            string path = GAME_FOLDER + key + ".txt";
            if (!File.Exists(path))
                return default(T);
            // Convert.ChangeType throws when the stored text does not parse as T.
            return (T)Convert.ChangeType(File.ReadAllText(path), typeof(T), CultureInfo.InvariantCulture);
        }

        public static void SaveData<T>(string key, T value)
        {
            File.WriteAllText(GAME_FOLDER + key + ".txt", Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        public static void WriteFile(string path, byte[] bytes)
        {
            File.WriteAllBytes(path, bytes);
        }
    }
}
