/*
 * Wraps Unity's Resources loading so callers may pass asset paths with a leading Resources/ folder
 * and a file extension. Each loader first turns the path into a Resources.Load path with
 * ToResourcesPath; text and prefab loads give null when nothing is found, the text load also
 * logging an error, and the atlas lookup scans every sprite at the path for the given name.
 */
using UnityEngine;

namespace DrareRo
{
    /// <summary>
    /// 资源加载。路径可写作 "Resources/Prefab/UI/UI_Main.prefab" 或 "Config/config"
    /// </summary>
    public static class CResourcesManager
    {
        /// <summary>
        /// Drops a leading "Resources/" and the last segment's extension, giving a Resources.Load path.
        /// </summary>
        public static string ToResourcesPath(string path)
        {
            if (path.StartsWith("Resources/"))
                path = path.Substring("Resources/".Length);
            int dot = path.LastIndexOf('.');
            // Only a dot after the last slash counts as an extension:
            // "Resources/Prefab/UI/UI_Main.prefab" becomes "Prefab/UI/UI_Main", while in
            // "Config.v/config" the dot lies before the slash and nothing is cut.
            return dot > path.LastIndexOf('/') ? path.Substring(0, dot) : path;
        }

        public static string LoadText(string path)
        {
            TextAsset text = Resources.Load<TextAsset>(ToResourcesPath(path));
            if (text == null)
                CLOG.E("no text asset at {0}", path);
            return text == null ? null : text.text;
        }

        /// <summary>
        /// 实例化预制体，没有该预制体时返回 null
        /// </summary>
        public static GameObject CreatePrefab(string path)
        {
            GameObject prefab = Resources.Load<GameObject>(ToResourcesPath(path));
            return prefab == null ? null : Object.Instantiate(prefab);
        }

        public static Sprite LoadAltasSprite(string atlasPath, string spriteName)
        {
            foreach (Sprite sprite in Resources.LoadAll<Sprite>(ToResourcesPath(atlasPath)))
            {
                if (sprite.name == spriteName)
                    return sprite;
            }
            return null;
        }

        public static Material LoadMaterial(string path, bool isUI)
        {
            return Resources.Load<Material>(ToResourcesPath(path));
        }
    }
}
