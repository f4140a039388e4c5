/*
 * Shows the leaderboard panel from VDataManager.RankData, which must be filled before the panel
 * starts. Awake finds the controls and wires Close. Start then fills the player's rank and best
 * score from the first entry of my and creates one VUI_RankItem per entry in top, parented under
 * the scroll content.
 */
using DrareRo;
using UnityEngine;
using UnityEngine.UI;

[CUIInfo(PrefabName = "Resources/Prefab/UI/UI_Rank.prefab", IsSigleton = true, IsAnimationUI = false, Description = "排行榜")]
public class VUI_Rank : CUIBase<VUI_Rank>
{
    #region UI控件变量
    private Button Close_Button;
    private RectTransform Content_RectTransform;
    private Text MyRank_Text;
    private Text BestScore_Text;
    #endregion

    #region Unity回调
    void Awake()
    {
        Close_Button = transform.FindChildComponent<Button>("Close");
        Content_RectTransform = transform.FindChildComponent<RectTransform>("RankArea/Viewport/Content");
        MyRank_Text = transform.FindChildComponent<Text>("MyRank");
        BestScore_Text = transform.FindChildComponent<Text>("BestScore");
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
    void Start()
    {
        FillData();
    }
    void FillData()
    {
        var Data = VDataManager.RankData;
        // Only my[0] is read, so my must hold at least one entry when Start runs.
        MyRank_Text.text = Data.my[0].rank.ToString();
        //新加的字段增加的最高成绩
        BestScore_Text.text = Data.my[0].score.ToString();
        for (int i = 0; i < Data.top.Length; i++)
        {
            var item = Data.top[i];
            var instance = CUIBase<VUI_RankItem>.CreateUI();
            instance.FillData(item);
            // Passing false keeps the row's local layout values instead of preserving its world
            // position.
            instance.transform.SetParent(Content_RectTransform, false);
        }
    }
    #endregion
}
