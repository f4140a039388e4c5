/*
 * Drives the in-game HUD: a score label and an energy bar whose fill is a mask RectTransform
 * resized with DOTween. Awake records the mask's full height and resets score and energy to 0.
 * Callers then push new values through UpdateScore and UpdateEnergy, or drain the bar with
 * ScaleEnergyToEmpty.
 */
using DrareRo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[CUIInfo(PrefabName = "Resources/Prefab/UI/UI_Game.prefab", IsSigleton = true, IsAnimationUI = false, Description = "游戏")]
public class VUI_Game : CUIBase<VUI_Game>
{
    #region UI控件变量
    private Text Score_Text;
    private RectTransform Mask_RectTransform;
    private float _MaxHeight;

    private VPlayer _PlayerController;
    #endregion

    #region Unity回调
    void Awake()
    {
        Score_Text = transform.FindChildComponent<Text>("Score");
        Mask_RectTransform = transform.FindChildComponent<RectTransform>("Background/FillArea/Mask");

        // The full height is captured once at wake, and every later target size is computed
        // against it.
        _MaxHeight = Mask_RectTransform.rect.height;

        UpdateScore(0);
        UpdateEnergy(0);

        InitEvent();
    }
    #endregion
    #region 自定义
    private void InitEvent()
    {

    }
    void Start()
    {
        _PlayerController = GameObject.Find("Player").GetComponent<VPlayer>();
    }
    public void UpdateScore(int Score)
    {
        Score_Text.text = Score.ToString();
    }
    public void UpdateEnergy(float EnergyRatio)
    {
        // Killing running tweens first lets a new target replace one still in flight, so two
        // tweens are not driving sizeDelta at once.
        Mask_RectTransform.DOKill();
        Mask_RectTransform.DOSizeDelta(ComputeSize(EnergyRatio), 0.3f);
    }
    private Vector2 ComputeSize(float EnergyRatio)
    {
        var size = Mask_RectTransform.sizeDelta;
        // The offset runs from -_MaxHeight at ratio 0 to 0 at ratio 1. With _MaxHeight 200 and
        // ratio 0.25, it is -150.
        size.y = -_MaxHeight * (1 - EnergyRatio);
        return size;
    }
    public void ScaleEnergyToEmpty(float time, TweenCallback Callback)
    {
        Mask_RectTransform.DOSizeDelta(ComputeSize(0), time).OnComplete(Callback);
    }
    #endregion
    #region 响应
    #endregion
}
