/*
 * Fills one row of the event leaderboard from a Json_GetEvent_Item: rank, avatar, name and award.
 * VUI_Event creates one row per entry, and FillData relies on Awake having already found the child
 * controls.
 */
using DrareRo;
using UnityEngine;
using UnityEngine.UI;
 
[CUIInfo(PrefabName = "Resources/Prefab/UI/UI_EventItem.prefab", IsSigleton = false, IsAnimationUI = false, Description = "活动成员")]
public class VUI_EventItem : CUIBase<VUI_EventItem>
{
    #region UI控件变量
    private Text RankNum_Text;
    private Image Rank123_Image;
    private Image HeadImg_Image;
    private Text Name_Text;
    private Text Score_Text;
    #endregion

    #region Unity回调
    void Awake()
    {
        RankNum_Text = transform.FindChildComponent<Text>("RankNum");
        Rank123_Image = transform.FindChildComponent<Image>("Rank123");
        HeadImg_Image = transform.FindChildComponent<Image>("Head/HeadMask/HeadImg");
        Name_Text = transform.FindChildComponent<Text>("Name");
        Score_Text = transform.FindChildComponent<Text>("Score");

        InitEvent();
    }
    #endregion
    #region 自定义
    private void InitEvent()
    {

    }
    public void FillData(Json_GetEvent_Item item)
    {
        // Exactly one of the two rank widgets is active. Ranks up to 3 show the medal image and
        // higher ranks show the number. Because the test is <= 3, a rank of 0 or below also takes
        // the image path.
        RankNum_Text.gameObject.SetActive(item.rank > 3);
        Rank123_Image.gameObject.SetActive(item.rank <= 3);
        if (item.rank <= 3)
        {
            // For example, rank 2 loads img_Rank_2 from the UI atlas.
            Rank123_Image.sprite = CResourcesManager.LoadAltasSprite("Resources/SpriteAltas/UI.spriteatlas", "img_Rank_" + item.rank);// 前三显示名次图标
        }
        else
        {
            RankNum_Text.text = item.rank.ToString();// 第四个之后显示名次
        }
        //头像
        CImageURLLoader.LoadURLImage(HeadImg_Image, item.headurl);
        Name_Text.text = item.name;
        Score_Text.text = item.award.ToString();
    }
    #endregion
    #region 响应
    #endregion
}
