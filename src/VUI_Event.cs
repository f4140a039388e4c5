/*
 * Shows the event leaderboard. Awake looks up the controls, wires the two buttons and fills
 * everything from VDataManager.EventData, so that data must already be loaded when the panel is
 * created. The player's rank and claimable award go to two labels. getflag picks the claim
 * button's sprite and whether it can be pressed, and one VUI_EventItem row is created for each
 * entry in top. Close destroys the panel, and claiming hands off to VMission_GetEventAward.
 */
using DrareRo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
 
[CUIInfo(PrefabName = "Resources/Prefab/UI/UI_Event.prefab", IsSigleton = true, IsAnimationUI = false, Description = "活动界面")]
public class VUI_Event : CUIBase<VUI_Event>
{
    #region UI控件变量
    private Button Close_Button;
    private Button GetAward_Button;
    private RectTransform Content_RectTransform;
    private Text MyRank_Text;
    private Text MyCanGetScore_Text;
    #endregion

    #region Unity回调
    void Awake()
    {
        Close_Button = transform.FindChildComponent<Button>("Close");
        GetAward_Button = transform.FindChildComponent<Button>("GetAward");
        Content_RectTransform = transform.FindChildComponent<RectTransform>("ScrollView/Viewport/Content");
        MyRank_Text = transform.FindChildComponent<Text>("MyRank");
        MyCanGetScore_Text = transform.FindChildComponent<Text>("MyCanGetScore");

        InitEvent();
        FillData();
    }
    #endregion
    #region 自定义
    private void InitEvent()
    {
        Close_Button.onClick.AddListener(On_Close_Button_Click);
        GetAward_Button.onClick.AddListener(On_GetAward_Button_Click);
    }
    public void FillData()
    {
        var Data = VDataManager.EventData;
        // A rank or award of 0 is shown as fixed placeholder text instead of the number.
        MyRank_Text.text = Data.myrank == 0 ? "未上榜" : Data.myrank.ToString();
        MyCanGetScore_Text.text = Data.myaward == 0 ? "不可领取" : Data.myaward.ToString();
        // getflag 0 and 2 both leave the button disabled but with different sprites, while 1
        // enables it. Any other value leaves the sprite and interactable state as they were.
        switch (Data.getflag)
        {
            case 0://未解锁
                GetAward_Button.image.sprite = CResourcesManager.LoadAltasSprite("Resources/SpriteAltas/UI.spriteatlas", "btn_CanNotGetEventAward");
                GetAward_Button.interactable = false;
                break;
            case 1://可领取
                GetAward_Button.image.sprite = CResourcesManager.LoadAltasSprite("Resources/SpriteAltas/UI.spriteatlas", "btn_GetEventAward");
                GetAward_Button.interactable = true;
                break;
            case 2://已领取
                GetAward_Button.image.sprite = CResourcesManager.LoadAltasSprite("Resources/SpriteAltas/UI.spriteatlas", "btn_HasGetEventAward");
                GetAward_Button.interactable = false;
                break;
        }
        for (int i = 0; i < Data.top.Length; i++)
        {
            var item = CUIBase<VUI_EventItem>.CreateUI();
            item.FillData(Data.top[i]);
            // Passing false keeps the row's local layout values instead of preserving its world
            // position when it moves under the content.
            item.transform.SetParent(Content_RectTransform, false);
        }
    }
    #endregion
    #region 响应
    private void On_Close_Button_Click()
    {
        DestroyUI();
    }
    private void On_GetAward_Button_Click()
    {
        // The mission is started with a null callback, so this panel does not refresh itself here
        // after claiming.
        VMission_GetEventAward.Run(null);
    }
    #endregion
}
