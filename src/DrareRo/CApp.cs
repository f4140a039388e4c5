/*
 * Ends the player through Application.Quit when Exit is called.
 */
using UnityEngine;

namespace DrareRo
{
    /// <summary>
    /// 应用控制
    /// </summary>
    public class CApp : CSingletonMono<CApp>
    {
        public void Exit()
        {
            Application.Quit();
        }
    }
}
