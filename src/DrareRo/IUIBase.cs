using DG.Tweening;

namespace DrareRo
{
    /// <summary>
    /// UI接口
    /// </summary>
    public interface IUIBase
    {
        /// <summary>
        /// 是否被挂接在布局控制器
        /// </summary>
        bool IsInLayoutManager
        {
            set;get;
        }


        /// <summary>
        /// UI创建动画
        /// </summary>
        void AnimOnCreate();

        /// <summary>
        /// UI隐藏动画
        /// </summary>
        void AnimOnHide();

        /// <summary>
        /// UI显示动画
        /// </summary>
        void AnimOnShow();

        /// <summary>
        /// UI销毁动画
        /// </summary>
        void AnimOnDestroy(TweenCallback callback = null);

        /// <summary>
        /// 显示UI
        /// </summary>
        void ShowUI();

        /// <summary>
        /// 隐藏UI
        /// </summary>
        void HideUI();
    }
}
