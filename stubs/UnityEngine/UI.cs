// Stand-in for Unity's UI package (Graphic, Text, Image, Button, Toggle, Canvas), its events and
// pointer event interfaces, the input devices (mouse set by the host; no touches in the editor),
// and the devices that only print what they are asked: audio playback and the Android activity.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Canvas : Behaviour { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Host.Print("[audio] " + (clip != null ? clip.name : "(no clip)"));
    }

    public class AndroidJavaObject
    {
        readonly string _Name;
        public AndroidJavaObject(string className) { _Name = className; }
        public void Call(string methodName, params object[] args) => Host.Print("[android] " + _Name + "." + methodName + "(" + string.Join(", ", args) + ")");
        /// <summary>
        /// Builds a T by passing the string "class.field" to its constructor, instead of reading a
        /// Java static field as Unity does through JNI.
        /// </summary>
        public T GetStatic<T>(string fieldName) => (T)Activator.CreateInstance(typeof(T), _Name + "." + fieldName);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static bool _Pressed, _Was, _Down, _Up;
        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Only the left button (0) is modelled; buttons 1 and 2 always report false, while Unity
        /// tracks them too.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && _Pressed;
        public static bool GetMouseButtonDown(int button) => button == 0 && _Down;
        public static bool GetMouseButtonUp(int button) => button == 0 && _Up;
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");

        /// <summary>The host moves the mouse and holds or releases its left button.</summary>
        public static void SetMouse(Vector3 position, bool pressed) { mousePosition = position; _Pressed = pressed; }

        internal static void BeginFrame()
        {
            _Down = _Pressed && !_Was;
            _Up = !_Pressed && _Was;
            _Was = _Pressed;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> _Calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => _Calls.Add(call);
        public void RemoveListener(UnityAction call) => _Calls.Remove(call);
        public void RemoveAllListeners() => _Calls.Clear();
        public void Invoke() { foreach (var c in _Calls.ToArray()) c(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> _Calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => _Calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => _Calls.Remove(call);
        public void RemoveAllListeners() => _Calls.Clear();
        public void Invoke(T0 arg) { foreach (var c in _Calls.ToArray()) c(arg); }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public Material material;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        /// <summary>
        /// Looks up the Image on the same object at each read and cannot be set; Unity's
        /// Selectable.image is the target graphic cast to Image and has a setter.
        /// </summary>
        public Image image => GetComponent<Image>();
        internal bool Clickable => interactable && isActiveAndEnabled;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();
        public void OnPointerClick(PointerEventData eventData)
        {
            if (Clickable) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        bool _IsOn;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        /// <summary>A change raises onValueChanged.</summary>
        public bool isOn
        {
            get => _IsOn;
            set { if (_IsOn == value) return; _IsOn = value; onValueChanged.Invoke(value); }
        }
        public void OnPointerClick(PointerEventData eventData)
        {
            if (Clickable) isOn = !isOn;
        }
    }
}
