/*
 * Purchase-quantity panel: a counter starting at 1 is raised by Add and lowered by Reduce, and it
 * is written into BuyNum_Text after each change. Awake finds the five child controls by path,
 * wires their clicks, then draws the initial count. Close destroys the panel.
 */
using DrareRo;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商城
/// </summary>
[CUIInfo(PrefabName = "Resources/Prefab/UI/UI_Store.prefab",
    IsSigleton = true,
    IsAnimationUI = false,
    Description = "商城")]
public class VUI_Store : CUIBase<VUI_Store>
{
    // 购买数量
    int BuyCount = 1;

    Button Close_Button;           // 关闭按钮
    Button Reduce_Button;          // 减少购买数量
    Button Add_Button;             // 增加购买数量
    Text BuyNum_Text;              // 购买数量文本
    Button Buy_Button;             // 购买按钮

    void Awake()
    {
        Close_Button = transform.FindChildComponent<Button>("Panel/Close");
        Reduce_Button = transform.FindChildComponent<Button>("Panel/NumBack/Reduce");
        Add_Button = transform.FindChildComponent<Button>("Panel/NumBack/Add");
        BuyNum_Text = transform.FindChildComponent<Text>("Panel/NumBack/BuyNum");
        Buy_Button = transform.FindChildComponent<Button>("Panel/Buy");

        // Listeners are added only after every lookup above, because each AddListener needs its
        // button already found.
        InitEvent();
        UpdateView();
    }

    void InitEvent()
    {
        Close_Button.onClick.AddListener(On_Close_Button_Click);
        Reduce_Button.onClick.AddListener(On_Reduce_Button_Click);
        Add_Button.onClick.AddListener(On_Add_Button_Click);
        Buy_Button.onClick.AddListener(On_Buy_Button_Click);
    }

    void UpdateView()
    {
        BuyNum_Text.text = BuyCount.ToString();
    }

    void On_Close_Button_Click()
    {
        DestroyUI();
    }

    void On_Reduce_Button_Click()
    {
        // Keeps the count at 1 or more: pressing Reduce at 1 leaves it at 1 but still redraws.
        if (BuyCount > 1)
        {
            BuyCount--;
        }
        UpdateView();
    }

    void On_Add_Button_Click()
    {
        BuyCount++;
        UpdateView();
    }

    void On_Buy_Button_Click()
    { }
}
