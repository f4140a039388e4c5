/*
 * Shows a loading message with a spinning icon. Show creates the singleton panel and sets its
 * text, and Hide destroys it.
 */
using DrareRo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[CUIInfo(PrefabName = "Resources/Prefab/UI/UI_Loading.prefab", IsSigleton = true, IsAnimationUI = false, Description = "广告加载页")]
public class VUI_Loading : CUIBase<VUI_Loading>
{
    private Text content;
    private RectTransform loading;

    public static void Show(string content)
    {
        var Instance = CUIBase<VUI_Loading>.CreateUI();
        // The text is written right after CreateUI, so content must already have been assigned by
        // Awake during creation.
        Instance.content.text = content;
    }

    public static void Hide()
    {
        CUIBase<VUI_Loading>.DestroyUI();
    }

    void Awake()
    {
        content = transform.FindChildComponent<Text>("Back/content");
        loading = transform.FindChildComponent<RectTransform>("Back/loading");
        // Adds a full turn every 10 seconds at constant speed and repeats without end.
        loading.DORotate(new Vector3(0, 0, 360), 10, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1);
    }
}
