using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The look area: touch drags add up in inputDirection (screen x into x, screen y into z) until
/// the camera reads and clears it.
/// </summary>
public class UncertrainJoystick : MonoBehaviour, IDragHandler
{
    public Vector3 inputDirection;

    public void OnDrag(PointerEventData eventData)
    {
        inputDirection += new Vector3(eventData.delta.x, 0, eventData.delta.y);
    }

    public void Clear()
    {
        inputDirection = Vector3.zero;
    }
}
