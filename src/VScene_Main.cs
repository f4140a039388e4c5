using UnityEngine;
using DrareRo;

public class VScene_Main : MonoBehaviour
{
    void Start()
    {
        CMain.Init();
        CUIBase<VUI_Main>.CreateUI();
    }
}
