/*
 * A singleton help panel: Awake finds the Close child button and wires it, and clicking it calls
 * DestroyUI, so the panel stays gone until it is created again.
 */
using DrareRo;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[CUIInfo(PrefabName = "Resources/Prefab/UI/UI_Help.prefab", IsSigleton = true, IsAnimationUI = false, Description = "帮助界面")]
public class VUI_Help : CUIBase<VUI_Help>
{
    #region UI控件变量
    private Button Close_Button;
    #endregion

    #region Unity回调
    void Awake()
    {
        Close_Button = transform.FindChildComponent<Button>("Close");

        InitEvent();
    }
    #endregion
    #region 自定义
    private void InitEvent()
    {
        Close_Button.onClick.AddListener(On_Close_Button_Click);
    }
    #endregion
    #region 响应
    private void On_Close_Button_Click()
    {
        DestroyUI();
    }
    #endregion
}
