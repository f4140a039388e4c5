/*
 * Floating text popup. It is not a singleton, so each Show call creates its own instance at the
 * given anchored position. That instance moves in a straight line for FlyTime seconds while a
 * separate one-second sequence scales it to 2 and back to 1. It is destroyed when the move ends.
 */
using DrareRo;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

[CUIInfo(PrefabName = "Resources/Prefab/UI/UI_AddScore.prefab", IsSigleton = false, IsAnimationUI = true, Description = "飞字")]
public class VUI_AddScore : CUIBase<VUI_AddScore>
{
   
    //文本描述
    private Text Content_Text;

    private void Awake()
    {
        //Content_Text
        Content_Text = CExpandTransform.FindChildComponent<Text>(transform, "Content");
    }

    public static void Show(string Content, Vector2 APos , Vector2 FlySpeed , float  FlyTime)
    {
        //实例化
        VUI_AddScore ui = CUIBase<VUI_AddScore>.CreateUI();
        ui.Content_Text.text = Content;
        ui.rectTransform.anchoredPosition = APos;

        // The target is start plus velocity times time; with the default overload that is (0,30) ×
        // 2 = 60 units up in 2 seconds.
        ui.rectTransform.DOAnchorPos(ui.rectTransform.anchoredPosition+ FlySpeed* FlyTime, FlyTime).OnComplete(ui.FlyEnd);

        Sequence ss = DOTween.Sequence();
        ss.Append(
            ui.rectTransform.DOScale(2f, 0.2f)
        );
        ss.Append(
            ui.rectTransform.DOScale(1f, 0.8f)
        );

    }

    void FlyEnd()
    {
        CUIBase<VUI_AddScore>.DestroyUI(this); 
    }

    //默认 每秒向上飞30个像素 时间 2s 
    public  static void Show( string Content, Vector2 APos)
    {
        Show(Content, APos, Vector2.up* 30f, 2f);
    }

    public static void ShowRandPos(string Content, Vector2 APos)
    {
        // Moves the start point up to 50 units in a random direction and takes the upward speed
        // from CMath.Rand(40, 80).
        Show(Content, APos + UnityEngine.Random.insideUnitCircle * 50,  Vector2.up * CMath.Rand(40, 80), 2f);
    }
}
