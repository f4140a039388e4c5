/*
 * Single-instance message popup. Show creates it, sets the text, shows either the OK/Cancel pair
 * or only the acknowledge button, and stores an optional callback. Awake looks up the text and the
 * three buttons by their paths under "Panel" and attaches their click listeners once. Each click
 * destroys the popup first, then calls the callback with true for OK and acknowledge or false for
 * Cancel.
 */
using DrareRo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
 
//通用弹出框

[CUIInfo(PrefabName = "Resources/Prefab/UI/UI_CommonPopUp.prefab", IsSigleton = true, IsAnimationUI = false, Description = "通用弹出类")]
public class VUI_CommonPopUp : CUIBase<VUI_CommonPopUp>
{
    //文本描述
    private Text Content_Text;
    private Button Btn_OK_Button;
    private Button Btn_Cancel_Button;
    private Button Btn_IKnow_Button;
    DelegateCommonPopupCallback CallBack;

    public static VUI_CommonPopUp Show( string textContent , EPopupButtonType EPBT = EPopupButtonType.OK_ONLY , DelegateCommonPopupCallback callback = null )
    {
        VUI_CommonPopUp ui = CreateUI();
        ui.Content_Text.text = textContent;

        // For any button type other than OK_CANCEL and OK_ONLY, all three buttons are hidden.
        ui.Btn_OK_Button.gameObject.SetActive(EPBT == EPopupButtonType.OK_CANCEL);
        ui.Btn_Cancel_Button.gameObject.SetActive(EPBT == EPopupButtonType.OK_CANCEL);
        ui.Btn_IKnow_Button.gameObject.SetActive(EPBT == EPopupButtonType.OK_ONLY);

        // A null callback is allowed; the click handlers check for it before calling.
        ui.CallBack = callback;
        return ui;
    }

    void Awake()
    {
        Content_Text = CExpandTransform.FindChildComponent<Text>(transform, "Panel/Content");
        Btn_OK_Button = CExpandTransform.FindChildComponent<Button>(transform, "Panel/Btn_OK");
        Btn_Cancel_Button = CExpandTransform.FindChildComponent<Button>(transform, "Panel/Btn_Cancel");
        Btn_IKnow_Button = CExpandTransform.FindChildComponent<Button>(transform, "Panel/Btn_IKnow");

        //事件初始化 
        InitEvent();
    }

    void InitEvent()
    {
        Btn_OK_Button.onClick.AddListener(On_Btn_OK_Button_Click);
        Btn_Cancel_Button.onClick.AddListener(On_Btn_Cancel_Button_Click);
        Btn_IKnow_Button.onClick.AddListener(On_Btn_IKnow_Button_Click);
    }

    void On_Btn_OK_Button_Click()
    {
        // The popup is removed before the callback runs, so the callback sees it already closed.
        CUIBase<VUI_CommonPopUp>.DestroyUI(this);
        if (CallBack!=null )
        {
            CallBack(true);
        }
    }

    void On_Btn_Cancel_Button_Click()
    {
        CUIBase<VUI_CommonPopUp>.DestroyUI(this);
        if (CallBack != null)
        {
            CallBack(false  );
        }
    }

    void On_Btn_IKnow_Button_Click()
    {
        CUIBase<VUI_CommonPopUp>.DestroyUI(this);
        if (CallBack != null)
        {
            CallBack(true);
        }
    }
}
