using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The move stick: the finger's offset from where it pressed, over the stick's radius, at most
/// length 1.
/// </summary>
public class MoveController : MonoBehaviour, IDragHandler, IPointerUpHandler
{
    public float radius = 100;
    private Vector2 inputDirection;

    public Vector2 InputDirection
    {
        get { return inputDirection; }
    }

    public void OnDrag(PointerEventData eventData)
    {
        inputDirection = Vector2.ClampMagnitude((eventData.position - eventData.pressPosition) / radius, 1);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        inputDirection = Vector2.zero;
    }

    /// <summary>
    /// The player runs while the stick is pushed to its rim.
    /// </summary>
    public bool IsRun()
    {
        return inputDirection.magnitude >= 0.999f;
    }
}
