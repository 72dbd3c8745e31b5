// A plain stand-in for the Unity engine's UI, event system and TextMeshPro, not those packages:
// the members the game's scripts call. Pointer events are dispatched by Host.
using System;

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        float current, max = 1f;
        public float maxValue { get => max; set { max = value; this.value = current; } }
        /// <summary>Kept within 0 and maxValue.</summary>
        public float value { get => current; set => current = Math.Min(Math.Max(value, 0f), max); }
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f);
        public bool raycastTarget = true;
    }

    /// <summary>What a click on it does, set by the host.</summary>
    public class Button : Component
    {
        public Action onClick;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public GameObject pointerDrag;
    }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler { void OnDrop(PointerEventData eventData); }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
