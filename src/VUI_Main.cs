/*
 * Runs the start menu. Awake finds the music toggle, the quit and start buttons and five feature
 * buttons, wires them, and then sets the toggle from the saved DISABLE_MUSIC flag. The event, task
 * and rank panels open only after a mission object calls back, while store and help are created at
 * once. Starting the game runs VMission_StartGame and then switches to the 03_Game scene. Quit
 * asks for confirmation in a popup before exiting the app.
 */
using DrareRo;
using UnityEngine;
using UnityEngine.UI;

[CUIInfo(PrefabName = "Resources/Prefab/UI/UI_Main.prefab", IsSigleton = true, IsAnimationUI = false, Description = "开始界面")]
public class VUI_Main : CUIBase<VUI_Main>
{
    #region UI控件变量
    private Toggle Music_Toggle;
    private RectTransform Background_RectTransform;
    private RectTransform Checkmark_RectTransform;
    private Button Quit_Button;
    private Button Event_Button;
    private Button Task_Button;
    private Button Rank_Button;
    private Button Help_Button;
    private Button StartGame_Button;
    private Button Store_Button;

    #endregion

    #region Unity回调
    void Awake()
    {
        Music_Toggle = transform.FindChildComponent<Toggle>("Toggle");
        Background_RectTransform = transform.FindChildComponent<RectTransform>("Toggle/Background");
        Checkmark_RectTransform = transform.FindChildComponent<RectTransform>("Toggle/Checkmark");
        Quit_Button = transform.FindChildComponent<Button>("Quit");
        Event_Button = transform.FindChildComponent<Button>("BtnArea/Event");
        Task_Button = transform.FindChildComponent<Button>("BtnArea/Task");
        Rank_Button = transform.FindChildComponent<Button>("BtnArea/Rank");
        Help_Button = transform.FindChildComponent<Button>("BtnArea/Help");
        StartGame_Button = transform.FindChildComponent<Button>("StartGame");
        Store_Button = transform.FindChildComponent<Button>("BtnArea/Store");

        // Listeners are added before isOn is assigned below. Unity's Toggle raises onValueChanged
        // when that assignment changes the value, so for example a non-zero DISABLE_MUSIC on a
        // toggle that starts on runs the handler and disables sound.
        InitEvent();

        // 初始化音乐开关
        Music_Toggle.isOn = CLocalizeData.LoadData<int>("DISABLE_MUSIC") == 0;
    }
    #endregion
    #region 自定义
    private void InitEvent()
    {
        Music_Toggle.onValueChanged.AddListener(On_Toggle_Toggle_Change);
        Quit_Button.onClick.AddListener(On_Quit_Button_Click);
        Event_Button.onClick.AddListener(On_Event_Button_Click);
        Task_Button.onClick.AddListener(On_Task_Button_Click);
        Rank_Button.onClick.AddListener(On_Rank_Button_Click);
        Help_Button.onClick.AddListener(On_Help_Button_Click);
        StartGame_Button.onClick.AddListener(On_StartGame_Button_Click);
        Store_Button.onClick.AddListener(On_Store_Button_Click);
    }
    #endregion
    #region 响应
    /// <summary>
    /// 开关音乐
    /// </summary>
    private void On_Toggle_Toggle_Change(bool isOn)
    {
        // Checkmark visibility is set directly here to mirror isOn.
        Checkmark_RectTransform.gameObject.SetActive(isOn);
        if (isOn)
        {
            CSoundManager.Instance.AbleSound();
        }
        else
        {
            CSoundManager.Instance.DisableSound();
        }
    }
    /// <summary>
    /// 退出游戏
    /// </summary>
    private void On_Quit_Button_Click()
    {
        // Exit runs only when the popup reports isOK as true; otherwise nothing happens.
        VUI_CommonPopUp.Show("确定离开游戏吗？", EPopupButtonType.OK_CANCEL, (isOK) =>
        {
            if (isOK)
            {
                CApp.Instance.Exit();
            }
        });
    }
    /// <summary>
    /// 活动界面
    /// </summary>
    private void On_Event_Button_Click()
    {
        // The panel is created inside the mission's completion callback, so it opens only when
        // that callback fires and not at all if it never does. Task and Rank follow the same
        // pattern.
        new VMission_GetEventInfo().Start(() => CUIBase<VUI_Event>.CreateUI());
    }
    /// <summary>
    /// 任务界面
    /// </summary>
    private void On_Task_Button_Click()
    {
        new VMission_Task().Start(() => CUIBase<VUI_Task>.CreateUI());
    }
    /// <summary>
    /// 排行榜界面
    /// </summary>
    private void On_Rank_Button_Click()
    {
        new VMission_Rank().Start(() => CUIBase<VUI_Rank>.CreateUI());
    }
    /// <summary>
    /// 商店
    /// </summary>
    private void On_Store_Button_Click()
    {
        // Store and help open straight away, with no mission first.
        CUIBase<VUI_Store>.CreateUI();
    }
    /// <summary>
    /// 帮助界面
    /// </summary>
    private void On_Help_Button_Click()
    {
        CUIBase<VUI_Help>.CreateUI();
    }
    /// <summary>
    /// 开始游戏
    /// </summary>
    private void On_StartGame_Button_Click()
    {
        // The scene change waits for VMission_StartGame's callback.
        VMission_StartGame.Run(() => CSceneManager.Instance.ChangeSceneImmediately("03_Game"));
    }
    #endregion
}
