/*
 * Start sets the current page and begins easing toward it. Each Update moves the content part of
 * the way toward that page and snaps it exactly once it is within 0.25. A drag end picks the
 * nearest page, clamps it and passes it to the registered action. Every page is taken to be as
 * large as the content's first child.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Snaps the ScrollRect on the same object to whole pages, one child of its content a page, along
/// the axis it scrolls.
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class ScrollSnapRect : MonoBehaviour, IEndDragHandler
{
    public int startingPage = 0;
    public int _currentPage;
    private const float decelerationRate = 10f;

    private ScrollRect scrollRect;
    private Action<int> onActionEndDrag;
    private bool lerp;

    void Awake()
    {
        scrollRect = GetComponent<ScrollRect>();
    }

    void Start()
    {
        _currentPage = startingPage;
        lerp = true;
    }

    void Update()
    {
        if (!lerp || scrollRect.content.childCount == 0)
            return;

        Vector2 target = GetPagePosition(_currentPage);
        // The factor 10 × deltaTime, about 0.17 at 60 frames a second, closes roughly a sixth of
        // the remaining gap each frame.
        scrollRect.content.anchoredPosition = Vector2.Lerp(scrollRect.content.anchoredPosition, target, decelerationRate * Time.deltaTime);
        if (Vector2.Distance(scrollRect.content.anchoredPosition, target) < 0.25f)
        {
            scrollRect.content.anchoredPosition = target;
            lerp = false;
        }
    }

    public void SetOnActionEndDrag(Action<int> action)
    {
        onActionEndDrag = action;
    }

    public void LerpToPage(int page)
    {
        // The page is clamped to 0 through childCount − 1, and to 0 when there are no children.
        _currentPage = Mathf.Clamp(page, 0, Mathf.Max(0, scrollRect.content.childCount - 1));
        lerp = true;
        if (onActionEndDrag != null)
            onActionEndDrag(_currentPage);
    }

    public int GetNearestPage()
    {
        float size = GetPageSize();
        Vector2 position = scrollRect.content.anchoredPosition;
        // Later pages lie at negative x when scrolling horizontally and at positive y when
        // scrolling vertically: with a height of 200, y = 430 gives 2.15, which rounds to page 2.
        float offset = scrollRect.horizontal ? -position.x : position.y;
        int page = size > 0 ? Mathf.RoundToInt(offset / size) : 0;
        return Mathf.Clamp(page, 0, Mathf.Max(0, scrollRect.content.childCount - 1));
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        LerpToPage(GetNearestPage());
    }

    private float GetPageSize()
    {
        if (scrollRect.content.childCount == 0)
            return 0;
        Vector2 size = scrollRect.content.GetChild(0).GetComponent<RectTransform>().sizeDelta;
        return scrollRect.horizontal ? size.x : size.y;
    }

    private Vector2 GetPagePosition(int page)
    {
        float offset = page * GetPageSize();
        return scrollRect.horizontal ? new Vector2(-offset, 0) : new Vector2(0, offset);
    }
}
