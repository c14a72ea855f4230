using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Snaps the horizontal ScrollRect on its object to whole pages (the content's children). A drag further than
/// SwipeThreshold of a page turns one page that way. onDragStart runs when a drag begins, onRelease(page) when a
/// page is chosen, onLerpComplete once the content has reached it.
/// </summary>
public class ScrollSnap : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    [System.Serializable]
    public class OnReleaseEvent : UnityEvent<int> { }

    public float LerpSpeed = 10f;
    public float SwipeThreshold = 0.1f;

    public UnityEvent onDragStart = new UnityEvent();
    public OnReleaseEvent onRelease = new OnReleaseEvent();
    public UnityEvent onLerpComplete = new UnityEvent();

    private ScrollRect _scrollRect;
    private float _dragStart;
    private float _target;
    private bool _lerping;
    private int _index;

    private ScrollRect ScrollRect
    {
        get { return _scrollRect ?? (_scrollRect = GetComponent<ScrollRect>()); }
    }

    private int PageCount
    {
        get { return ScrollRect.content.childCount; }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        _lerping = false;
        _dragStart = ScrollRect.horizontalNormalizedPosition;
        onDragStart.Invoke();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        float pages = (ScrollRect.horizontalNormalizedPosition - _dragStart) * (PageCount - 1);
        int index = _index;
        if (Mathf.Abs(pages) > SwipeThreshold)
            index += pages > 0 ? 1 : -1;
        SnapToIndex(index);
    }

    public void SnapToIndex(int inIndex)
    {
        _index = Mathf.Clamp(inIndex, 0, PageCount - 1);
        _target = PageCount > 1 ? (float)_index / (PageCount - 1) : 0;
        _lerping = true;
        onRelease.Invoke(_index);
    }

    void Update()
    {
        if (!_lerping)
            return;
        float position = Mathf.Lerp(ScrollRect.horizontalNormalizedPosition, _target, LerpSpeed * Time.deltaTime);
        if (Mathf.Abs(position - _target) < 0.001f)
        {
            position = _target;
            _lerping = false;
        }
        ScrollRect.horizontalNormalizedPosition = position;
        if (!_lerping)
            onLerpComplete.Invoke();
    }
}
