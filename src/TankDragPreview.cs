/*
 * Passes UI drag events on to a RotateCar, measuring each drag from where it began so the rotation
 * follows the total horizontal distance.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TankDragPreview : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private Vector2 m_StartingPosition;
    public RotateCar tankRotator;

    public void OnBeginDrag(PointerEventData eventData)
    {
        // The start position is kept here from the event data, because RotateCar's own start comes
        // from Input.mousePosition.
        m_StartingPosition = eventData.position;
        tankRotator.BeginDrag();
    }

    public void OnDrag(PointerEventData eventData)
    {
        tankRotator.DragRotation(m_StartingPosition.x, eventData.position.x);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        tankRotator.EndDrag(m_StartingPosition.x, eventData.position.x);
    }

}
