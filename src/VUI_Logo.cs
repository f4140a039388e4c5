/*
 * Plays the logo intro. Awake makes the background and logo fully transparent. Show then fades
 * both in, holds, fades the logo out and finally invokes the callback.
 */
using DrareRo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
 
[CUIInfo(PrefabName = "Resources/Prefab/UI/UI_Logo.prefab", IsSigleton = true, IsAnimationUI = true, Description = "LOGO界面")]
public class VUI_Logo : CUIBase<VUI_Logo>
{
    #region UI控件变量
    private Image Back_Image;
    private Image Logo_Image;
    #endregion

    #region Unity回调
    void Awake()
    {
        Back_Image = transform.FindChildComponent<Image>("Back");
        Logo_Image = transform.FindChildComponent<Image>("Logo");
        Back_Image.SetAlpha(0);
        Logo_Image.SetAlpha(0);
    }
    #endregion
    #region 自定义
    public void Show(System.Action callback)
    {
        var Duration = 1f;
        // The background fade runs alongside the sequence rather than inside it, so it finishes
        // together with the logo fade-in and the background stays opaque. With Duration 1, the
        // callback fires after about 3 seconds.
        Back_Image.DOFade(1, Duration);
        Sequence s = DOTween.Sequence();
        s.Append(Logo_Image.DOFade(1, Duration));
        s.AppendInterval(Duration);
        s.Append(Logo_Image.DOFade(0, Duration));
        s.AppendCallback(() =>
        {
            if (callback != null)
                callback();
        });
    }
    #endregion
    #region 响应

    #endregion
}
