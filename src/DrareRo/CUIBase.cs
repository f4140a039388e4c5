/*
 * Generic base for UI panels, where each subclass names itself as T and carries a CUIInfo
 * attribute read by reflection. CreateUI instantiates that attribute's prefab under the object
 * named Canvas, adds T to it, records it as UIInstance when marked single and plays the scale-in
 * tween for animated UIs. DestroyUI clears UIInstance at once and destroys the object, after the
 * 0.2-second scale-out when animated; show and hide only toggle the object's active state, the
 * animated versions wrapping this in the same tweens.
 */
using DG.Tweening;
using UnityEngine;

namespace DrareRo
{
    /// <summary>
    /// UI基类：按 CUIInfo 创建、销毁 UI，单例 UI 只创建一次
    /// </summary>
    public abstract class CUIBase<T> : MonoBehaviour, IUIBase where T : CUIBase<T>
    {
        /// <summary>
        /// 当前的单例UI (已销毁时等于 null)
        /// </summary>
        public static T UIInstance { get; private set; }

        public bool IsInLayoutManager { get; set; }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        private static CUIInfo Info
        {
            get { return (CUIInfo)System.Attribute.GetCustomAttribute(typeof(T), typeof(CUIInfo)); }
        }

        public static T CreateUI()
        {
            CUIInfo info = Info;
            // A single UI that still exists is returned as it is, without replaying its opening
            // animation.
            if (info.IsSigleton && UIInstance != null)
                return UIInstance;

            GameObject go = CResourcesManager.CreatePrefab(info.PrefabName);
            go.transform.SetParent(GameObject.Find("Canvas").transform, false);
            T ui = go.AddComponent<T>();
            if (info.IsSigleton)
                UIInstance = ui;
            if (info.IsAnimationUI)
                ui.AnimOnCreate();
            return ui;
        }

        public static void DestroyUI()
        {
            if (UIInstance != null)
                DestroyUI(UIInstance);
        }

        public static void DestroyUI(T ui)
        {
            if (ui == null)
                return;
            // Cleared at once, so a CreateUI during the destroy animation builds a new one.
            if (ui == UIInstance)
                UIInstance = null;
            if (Info.IsAnimationUI)
                ui.AnimOnDestroy(() => { if (ui != null) Destroy(ui.gameObject); });
            else
                Destroy(ui.gameObject);
        }

        public virtual void AnimOnCreate()
        {
            transform.localScale = Vector3.zero;
            transform.DOScale(1f, 0.2f);
        }

        public virtual void AnimOnDestroy(TweenCallback callback = null)
        {
            transform.DOScale(0f, 0.2f).OnComplete(callback);
        }

        public virtual void AnimOnShow()
        {
            ShowUI();
            AnimOnCreate();
        }

        public virtual void AnimOnHide()
        {
            AnimOnDestroy(HideUI);
        }

        public virtual void ShowUI()
        {
            gameObject.SetActive(true);
        }

        public virtual void HideUI()
        {
            gameObject.SetActive(false);
        }
    }
}
