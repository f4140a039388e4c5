/*
 * Switches scenes through SceneManager.LoadScene, which in its default mode replaces the loaded
 * scenes with the named one.
 */
using UnityEngine.SceneManagement;

namespace DrareRo
{
    /// <summary>
    /// 场景切换
    /// </summary>
    public class CSceneManager : CSingletonMono<CSceneManager>
    {
        public void ChangeSceneImmediately(string sceneName)
        {
            SceneManager.LoadScene(sceneName);
        }
    }
}
