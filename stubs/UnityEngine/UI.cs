// Stand-in for Unity's UnityEvent and UI: Image, Text, Button (onClick), ScrollRect and the pointer
// and drag handler interfaces. The host clicks a Button through Host.Click.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase CloneFor(Dictionary<Object, Object> map);
    }

    /// <summary>Listeners run in the order they were added; a clone points listeners on cloned objects at the clones.</summary>
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        /// <summary>As in Unity, a listener whose target object has been destroyed is skipped.</summary>
        public void Invoke() { foreach (var l in listeners.ToArray()) if (!(l.Target is Object o) || o) l(); }

        internal override UnityEventBase CloneFor(Dictionary<Object, Object> map)
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType(), true);
            foreach (var l in listeners)
                if (l.Target is Object o && map.TryGetValue(o, out var target))
                    copy.listeners.Add((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, l.Method));
                else if (l.Target is Object) copy.listeners.Add(l);
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public void SetNativeSize()
        {
            if (sprite != null && rectTransform != null) rectTransform.sizeDelta = sprite.rect.size;
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 position;
        /// <summary>How far the pointer moved since the last event, in screen pixels.</summary>
        public Vector2 delta;
    }

    public class EventTrigger : MonoBehaviour { }
}
