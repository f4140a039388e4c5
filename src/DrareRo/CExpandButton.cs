/*
 * Adds a cooldown to a Button using a DOTween colour fade on its Image.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


namespace DrareRo
{
    public static class CExpandButton
    {
        /// <summary>
        /// 调用后 进入非交互状态，并变为黑色，渐变为原色，渐变时间后恢复可交互
        /// </summary>
        /// <param name="target"></param>
        /// <param name="time">渐变时间</param>
        public static void DelayToAction(this Button target,float time)
        {
            Image image = target.GetComponent<Image>();
            // Completing any running tween first restores the real colour before it is read below,
            // so repeated calls never capture black as the original; its callback re-enables the
            // button, so the button is locked only after it.
            image.DOKill(true);
            target.interactable = false;
            var color = image.color;
            image.color = Color.black;
            image.DOColor(color, time).OnComplete(()=> { target.interactable = true; });
        }
    }

}
