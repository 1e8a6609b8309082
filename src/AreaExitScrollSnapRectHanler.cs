/*
 * Locks a vertical ScrollRect when the pointer leaves its area: exit halts motion, disables
 * vertical scrolling and snaps to the nearest page, while entering re-enables scrolling and sets
 * isCanDrag.
 */
using UnityEngine.EventSystems;

public class AreaExitScrollSnapRectHanler : UnityEngine.MonoBehaviour, IPointerExitHandler, IPointerEnterHandler
{
    public ScrollSnapRect scrollSnapRect;
    public UnityEngine.UI.ScrollRect scrollRect;
    public bool isCanDrag = true;

    public void OnPointerEnter (PointerEventData eventData)
    {
        isCanDrag = true;
        scrollRect.vertical = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        scrollRect.StopMovement();
        scrollRect.vertical = false;
        scrollSnapRect.LerpToPage(scrollSnapRect.GetNearestPage());
        isCanDrag = false;
    }
}
