/*
 * Passes the event system's pointer down, up, enter and exit calls on this GameObject on to C#
 * events, so other code can subscribe instead of implementing the handler interfaces itself.
 */
using UnityEngine.EventSystems;

namespace DrareRo
{

    /// <summary>
    /// Shared by all four events; handlers get the event data unchanged.
    /// </summary>
    public delegate void DelegateTouchEvent(PointerEventData eventData);

    public class CTouchEvent : UnityEngine.MonoBehaviour,
        IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {        
        public event DelegateTouchEvent OnTouchDown; 
        public event DelegateTouchEvent OnTouchUp;  
        public event DelegateTouchEvent OnTouchEnter;   
        public event DelegateTouchEvent OnTouchExit;  

        public void OnPointerDown(PointerEventData eventData)
        {
            // Raising an event with no subscribers would throw, so the call is skipped.
            if(OnTouchDown!=null)
            {
                OnTouchDown(eventData);
            }
        }

        /// <summary>
        /// Unity sends the up event to the object that got the down, even if the pointer has moved
        /// off it.
        /// </summary>
        public void OnPointerUp(PointerEventData eventData)
        {
            if (OnTouchUp != null)
            {
                OnTouchUp(eventData);
            }
        }


        public void OnPointerEnter(PointerEventData eventData)
        {
            if (OnTouchEnter != null)
            {
                OnTouchEnter(eventData);
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (OnTouchExit != null)
            {
                OnTouchExit(eventData);
            }
        }
    }
}
