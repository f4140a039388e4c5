/*
 * Initializes and creates the main UI, then shows an interstitial ad if VGame has flagged one.
 */
using UnityEngine;
using DrareRo;

public class VScene_Main : MonoBehaviour
{
    void Start()
    {
        CMain.Init();
        CUIBase<VUI_Main>.CreateUI();

        // 从结算返回时显示插屏广告
        if (CSingletonMono<VGame>.Instance.NeedInsertAD)
        {
            // Clearing the flag first means each flag set yields only one ad.
            CSingletonMono<VGame>.Instance.NeedInsertAD = false;
            VJNIObject.ShowInsert();
        }
    }
}
