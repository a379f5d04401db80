// Stand-in for UnityEngine.UI.Extensions' ScrollSnap, a paged scroll view: the children of pages are
// its pages; a drag left or right moves one page, and a page change raises onPageChange.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
    public class ScrollSnap : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public Transform pages;
        public UnityEvent onPageChange = new UnityEvent();
        int m_Page;
        Vector2 m_DragStart;

        public int CurrentPage() => m_Page;

        public void ChangePage(int page)
        {
            page = Mathf.Clamp(page, 0, pages.childCount - 1);
            if (page == m_Page) return;
            m_Page = page;
            onPageChange.Invoke();
        }

        public void OnBeginDrag(PointerEventData eventData) { m_DragStart = eventData.position; }
        public void OnDrag(PointerEventData eventData) { }

        public void OnEndDrag(PointerEventData eventData)
        {
            float dx = eventData.position.x - m_DragStart.x;
            if (dx < -20) ChangePage(m_Page + 1);
            else if (dx > 20) ChangePage(m_Page - 1);
        }
    }
}
