using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The on-screen steering wheel. Dragging a pointer round it turns it up to maxAngle either way;
/// letting go brings it back to the middle.
/// </summary>
public class SteerWheel : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float maxAngle = 90f;
    private float angle;
    private float pointerAngle;

    /// <summary>
    /// -1 is full left, 1 full right.
    /// </summary>
    public float SteerAngle { get { return angle / maxAngle; } }

    public void OnPointerDown(PointerEventData eventData)
    {
        pointerAngle = PointerAngle(eventData.position);
    }

    public void OnDrag(PointerEventData eventData)
    {
        float newAngle = PointerAngle(eventData.position);
        Turn(Mathf.Clamp(angle + Mathf.DeltaAngle(pointerAngle, newAngle), -maxAngle, maxAngle));
        pointerAngle = newAngle;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Turn(0);
    }

    /// <summary>
    /// Clockwise from straight up, so dragging clockwise steers right.
    /// </summary>
    private float PointerAngle(Vector2 position)
    {
        Vector2 d = position - (Vector2)transform.position;
        return Mathf.Atan2(d.x, d.y) * Mathf.Rad2Deg;
    }

    private void Turn(float newAngle)
    {
        angle = newAngle;
        transform.rotation = Quaternion.Euler(0, 0, -angle);
    }
}
