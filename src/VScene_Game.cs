/*
 * Creates the game UI on Awake, then initializes and starts the game.
 */
using UnityEngine;
using DrareRo;

public class VScene_Game : MonoBehaviour
{
    void Awake()
    {
        CUIBase<VUI_Game>.CreateUI();
    }

    void Start()
    {
        CMain.Init();
        CSingletonMono<VGame>.Instance.StartGame();
    }
}
