/*
 * Shows the end-of-run result. Start displays VGame's current mission score and the revive cost
 * from GameConfig.reborn. Revive opens VUI_Pay for that cost and, once a password is entered, runs
 * VMission_Relife with it. Return sets VGame.Instance.NeedInsertAD and goes back to the 02_Main
 * scene.
 */
using DrareRo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[CUIInfo(PrefabName = "Resources/Prefab/UI/UI_Result.prefab", IsSigleton = true, IsAnimationUI = false, Description = "结算界面")]
public class VUI_Result : CUIBase<VUI_Result>
{
    #region UI控件变量
    private Text Score_Text;
    private Button Relife_Button;
    private Text RelifeCost_Text;
    private Button Return_Button;
    #endregion

    #region Unity回调
    void Awake()
    {
        Score_Text = transform.FindChildComponent<Text>("Score");
        Relife_Button = transform.FindChildComponent<Button>("Relife");
        Return_Button = transform.FindChildComponent<Button>("Return");
        RelifeCost_Text = transform.FindChildComponent<Text>("Relife/CostMoney");

        InitEvent();
    }
    #endregion
    #region 自定义
    private void InitEvent()
    {
        Relife_Button.onClick.AddListener(On_Relife_Button_Click);
        Return_Button.onClick.AddListener(On_Return_Button_Click);
    }
    void Start()
    {
        Score_Text.text = VGame.Instance.NowMissionScore.ToString();
        RelifeCost_Text.text = VDataManager.GameConfig.reborn.ToString();
    }
    #endregion
    #region 响应
    private void On_Relife_Button_Click()
    {
        // The cost on the label and the amount sent to the pay panel both come from reborn.
        VUI_Pay.StartBuy(VDataManager.GameConfig.reborn.ToString(), OnPasswordComplete);
    }
    private void OnPasswordComplete(string Password)
    {
        // The password from VUI_Pay is passed on unchanged, with a null completion callback.
        VMission_Relife.Run(Password, null);
    }
    private void On_Return_Button_Click()
    {
        // The flag is set before the scene switch, so it is already in place when the main scene
        // loads.
        VGame.Instance.NeedInsertAD = true;
        CSceneManager.Instance.ChangeSceneImmediately("02_Main");
    }
    #endregion
}
