using UnityEngine.EventSystems;
namespace DrareRo
{
    public delegate void DelegateTouchEvent(PointerEventData eventData);
}
