/*
 * Loads JSON text from Resources or from a file path and turns it into a T with Unity's
 * JsonUtility. Every step catches any exception, logs it through CLOG.E and returns default(T),
 * which is null for class types. Callers must check the result, because no exception reaches them.
 */
using UnityEngine;
using System.IO;

namespace DrareRo
{
    public static class CJsonLoader
    {
        public static T LoadJsonFromResources<T>(string Path)
        {
            try
            {
                string jsonstr = CResourcesManager.LoadText(Path);
                return ParseJsonString<T>(jsonstr);
            }
            catch (System.Exception E)
            {
                CLOG.E(E.ToString());
                return default(T);
            }
        }
        public static T LoadJsonFromFile<T>(string Path)
        {
            try
            {
                string jsonstr = File.ReadAllText(Path);

                return ParseJsonString<T>(jsonstr);
            }
            catch (System.Exception E)
            {
                CLOG.E(E.ToString());
                return default(T);
            }
        }

        public static T ParseJsonString<T>(string JsonStr)
        {
            try
            {
                // A parse failure is logged here once; the outer loaders' catch is not reached for
                // it.
                var t = JsonUtility.FromJson<T>(JsonStr);
                return t;
            }
            catch (System.Exception E)
            {
                CLOG.E(E.ToString());
                return default(T);
            }
        }
    }

}
