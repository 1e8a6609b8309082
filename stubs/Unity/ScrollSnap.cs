// Stand-in for the outside package UnityEngine.UI.Extensions (not the real package): the two
// scroll snaps the game names.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
    /// <summary>At the end of a drag it settles on the nearest page of its ScrollRect's content and raises EndDrag.</summary>
    public class HorizontalScrollSnap : MonoBehaviour, IEndDragHandler
    {
        public int _currentPage;
        public event Action<int> EndDrag;

        public void OnEndDrag(PointerEventData eventData)
        {
            RectTransform content = GetComponent<ScrollRect>().content;
            float width = content.childCount > 0 ? ((RectTransform)content.GetChild(0)).sizeDelta.x : 0;
            int page = width > 0 ? (int)Math.Round(-content.anchoredPosition.x / width) : 0;
            _currentPage = Math.Max(0, Math.Min(content.childCount - 1, page));
            content.anchoredPosition = new Vector2(-_currentPage * width, content.anchoredPosition.y);
            EndDrag?.Invoke(_currentPage);
        }
    }

    public class VerticalScrollSnap : MonoBehaviour { }
}
