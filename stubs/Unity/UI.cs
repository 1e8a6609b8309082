// Stand-in for the Unity engine's UI (not the real engine): buttons, images, texts, input
// fields, scroll views, events and the pointer handler interfaces.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    /// <summary>
    /// Imitates Unity's UI types as plain fields with no rendering, layout or input. Invoke walks a
    /// copy of the listener list, so listeners added or removed during a call only affect later
    /// calls.
    /// </summary>
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        readonly ButtonClickedEvent clicked = new ButtonClickedEvent();
        public bool interactable = true;

        public ButtonClickedEvent onClick => clicked;
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public bool horizontal = true;
        public bool vertical = true;
        public float horizontalNormalizedPosition;
        public float verticalNormalizedPosition;
        public Vector2 velocity;

        public void StopMovement() => velocity = Vector2.zero;
    }

    public class VerticalLayoutGroup : MonoBehaviour
    {
        public float spacing;
    }
}
