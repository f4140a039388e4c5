/*
 * Shows one score number with an OK button, and runs an optional caller-supplied action when OK is
 * pressed. Show builds the panel through CreateUI, writes the count and stores the action. Awake
 * finds the text and button children and wires the click.
 */
using DrareRo;
using System;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 吉祥美得分提示
/// </summary>
[CUIInfo(PrefabName = "Resources/Prefab/UI/UI_ScoreHint.prefab",
    IsSigleton = true,
    IsAnimationUI = false,
    Description = "吉祥美得分提示")]
public class VUI_ScoreHint : CUIBase<VUI_ScoreHint>
{
    Text SYTATROScore_Text;      // 得分

    Button Ok_Button;        // 确定按钮


    Action CompleteCallBack;

    /// <summary>
    /// 外部调用函数
    /// </summary>
    public static void Show(int Count, Action Callback=null)
    {
        VUI_ScoreHint UI = CreateUI();
        UI.SYTATROScore_Text.text = Count.ToString();
        UI.CompleteCallBack = Callback;
    }

    void Awake()
    {
        SYTATROScore_Text = transform.FindChildComponent<Text>("SYTATROScore");
        Ok_Button = transform.FindChildComponent<Button>("Ok");

        // 初始化回调函数
        InitEvent();
    }

    void InitEvent()
    {
        Ok_Button.onClick.AddListener(On_Ok_Button_Click);
    }

    void On_Ok_Button_Click()
    {
        // The panel is destroyed before the stored action runs, and a null action is simply
        // skipped.
        DestroyUI();

        if (CompleteCallBack != null)
            CompleteCallBack();
    }
}
