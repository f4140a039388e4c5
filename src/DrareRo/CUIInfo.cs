/*
 * An attribute on a UI class that CUIBase reads for the prefab path and for whether the UI is
 * single and animated.
 */
namespace DrareRo
{
    /// <summary>
    /// UI类的信息：预制体路径、是否单例、是否有创建/销毁动画、描述
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class CUIInfo : System.Attribute
    {
        public string PrefabName;
        public bool IsSigleton;
        public bool IsAnimationUI;
        public string Description;
    }
}
