/*
 * Pops a timed notification. Show creates the singleton panel, writes the same text into both the
 * SizeContent and Content labels, and calls Run. Run brings the panel to the front, plays a short
 * scale bounce and destroys it after lastTime seconds (3 by default).
 */
using DrareRo;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[CUIInfo(PrefabName = "Resources/Prefab/UI/UI_Notify.prefab", IsSigleton = true, IsAnimationUI = true, Description = "通知UI")]
public class VUI_Notify : CUIBase<VUI_Notify>
{
    private Text SizeContent_text;
    private Text Content_Text;

    public static void Show(string content, float lastTime = 3f)
    {
        var notify = CUIBase<VUI_Notify>.CreateUI();
        notify.SizeContent_text.text = content;
        notify.Content_Text.text = content;

        notify.Run(lastTime);
    }

    void Awake()
    {
        SizeContent_text = transform.FindChildComponent<Text>("SizeContent");
        Content_Text = transform.FindChildComponent<Text>("Content");
    }

    void Run(float waitTime)
    {
        // An index equal to childCount is past the end, so the panel becomes the last sibling and
        // draws above the others.
        transform.SetSiblingIndex(transform.parent.childCount);
        transform.DOKill();
        transform.localScale = Vector3.one * 1.1f;
        transform.DOScale(1, 0.3f).SetEase(Ease.OutBack);

        // When Run is called again on the same instance, this drops the earlier countdown, so only
        // the latest lastTime applies.
        StopAllCoroutines();
        StartCoroutine(DelayToDestroy(waitTime));
    }

    IEnumerator DelayToDestroy(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        DestroyUI();
    }
}
