/*
 * Collects a six-digit payment password on a numeric keypad and passes it to the caller. StartBuy
 * creates the singleton panel, stores the completion delegate and shows the amount. Digit, delete
 * and OK clicks then work on a stack of entered digits, while six masked slots show how many are
 * filled. OK with exactly six digits rebuilds them in entry order, destroys the panel and invokes
 * the delegate. Quit destroys the panel without calling back.
 */
using DrareRo;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 支付输入密码
/// </summary>
[CUIInfo(PrefabName = "Resources/Prefab/UI/UI_Pay.prefab", IsSigleton = true, IsAnimationUI = false, Description = "星悦支付界面")]
public class VUI_Pay : CUIBase<VUI_Pay>
{
    #region UI控件变量
    private RectTransform[] PasswordText;
    private Button[] NumberButtons;
    private Button Btn_Del_Button;
    private Button Btn_OK_Button;
    private Text Txt_Total_Text;
    private Button Quit_Button;
    #endregion

    #region Unity回调
    void Awake()
    {
        // The stack keeps the most recent digit on top, so delete removes the last one typed.
        PasswordData = new Stack<int>();
        PasswordText = new RectTransform[6];
        for (int i = 0; i < 6; i++)
        {
            PasswordText[i] = transform.FindChildComponent<RectTransform>("Panel/Txt_" + (i + 1));
        }
        NumberButtons = new Button[10];
        for (int i = 0; i < 10; i++)
        {
            // Index i holds the button named Btn_i, so NumberButtons[i] lines up with digit i in
            // the listeners below.
            NumberButtons[i] = transform.FindChildComponent<Button>("Panel/Btn_" + (i));
        }
        Btn_Del_Button = transform.FindChildComponent<Button>("Panel/Btn_Del");
        Btn_OK_Button = transform.FindChildComponent<Button>("Panel/Btn_OK");
        Txt_Total_Text = transform.FindChildComponent<Text>("Panel/Txt_Total");
        Quit_Button = transform.FindChildComponent<Button>("Panel/Quit");
        InitEvent();
    }
    #endregion
    #region 自定义
    Stack<int> PasswordData;
    private void InitEvent()
    {
        NumberButtons[0].onClick.AddListener(() => { On_NumberButton_Click(0); });
        NumberButtons[1].onClick.AddListener(() => { On_NumberButton_Click(1); });
        NumberButtons[2].onClick.AddListener(() => { On_NumberButton_Click(2); });
        NumberButtons[3].onClick.AddListener(() => { On_NumberButton_Click(3); });
        NumberButtons[4].onClick.AddListener(() => { On_NumberButton_Click(4); });
        NumberButtons[5].onClick.AddListener(() => { On_NumberButton_Click(5); });
        NumberButtons[6].onClick.AddListener(() => { On_NumberButton_Click(6); });
        NumberButtons[7].onClick.AddListener(() => { On_NumberButton_Click(7); });
        NumberButtons[8].onClick.AddListener(() => { On_NumberButton_Click(8); });
        NumberButtons[9].onClick.AddListener(() => { On_NumberButton_Click(9); });
        Btn_Del_Button.onClick.AddListener(On_Btn_Del_Button_Click);
        Btn_OK_Button.onClick.AddListener(On_Btn_OK_Button_Click);

        Quit_Button.onClick.AddListener(On_Quit_Button_Click);
    }
    void Start()
    {
        UpdatePassWordView();
    }
    private void On_NumberButton_Click(int Number)
    {
        // Input stops at six digits, and further presses are ignored.
        if (PasswordData.Count >= 6)
        {
            return;
        }
        PasswordData.Push(Number);
        UpdatePassWordView();
    }
    private void UpdatePassWordView()
    {
        for (int i = 0; i < 6; i++)
        {
            // Slot i is visible only once at least i+1 digits are entered. For example, with 2
            // digits slots 0 and 1 show while 2 to 5 stay hidden.
            PasswordText[i].gameObject.SetActive(i < PasswordData.Count);
        }
    }
    private void On_Btn_Del_Button_Click()
    {
        if (PasswordData.Count <= 0)
        {
            return;
        }
        PasswordData.Pop();
        UpdatePassWordView();
    }
    private void On_Btn_OK_Button_Click()
    {
        if (PasswordData.Count < 6)
        {
            return;
        }
        // Stack.ToArray lists items from top to bottom, so entering 1,2,3,4,5,6 gives
        // [6,5,4,3,2,1]. Walking i from 5 down to 0 restores the string 123456.
        var arr = PasswordData.ToArray();
        string Password = string.Empty;
        for (int i = 5; i >= 0; i--)
        {
            Password += arr[i];
        }
        // DestroyUI is called before the delegate runs, and a null delegate is skipped.
        CUIBase<VUI_Pay>.DestroyUI();
        if (_CompleteAction != null)
            _CompleteAction(Password);
    }
    private void On_Quit_Button_Click()
    {
        CUIBase<VUI_Pay>.DestroyUI();
    }
    DelegateSYTATROPasswordCallBack _CompleteAction;
    /// <param name="jxbStr">花费的货币数额</param>
    public static void StartBuy(string jxbStr, DelegateSYTATROPasswordCallBack CompleteAction)
    {
        var instance = CUIBase<VUI_Pay>.CreateUI();
        instance._CompleteAction = CompleteAction;
        // Shows the amount exactly as passed in, followed by a fixed currency label; jxbStr is not
        // parsed.
        instance.Txt_Total_Text.text = jxbStr + " 星悦币";
    }
    #endregion
    #region 响应
    #endregion
}
