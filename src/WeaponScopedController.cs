using UnityEngine;

/// <summary>
/// The weapon's scope: narrows the camera's field of view and slows the player while scoped; no
/// scope while running.
/// </summary>
public class WeaponScopedController : MonoBehaviour
{
    public bool isScoped;
    public Camera weaponCamera;
    public MoveScript moveScript;
    public float scopedFieldOfView = 20;
    private float fieldOfView;
    private bool isRun;

    /// <summary>
    /// Toggles the scope.
    /// </summary>
    public void Scoped()
    {
        if (isScoped || !isRun)
        {
            SetScoped(!isScoped);
        }
    }

    public void Unscoped()
    {
        if (isScoped)
        {
            SetScoped(false);
        }
    }

    public void RunStart()
    {
        isRun = true;
        Unscoped();
    }

    public void RunStop()
    {
        isRun = false;
    }

    private void SetScoped(bool value)
    {
        if (value)
        {
            fieldOfView = weaponCamera.fieldOfView;
            weaponCamera.fieldOfView = scopedFieldOfView;
        }
        else
        {
            weaponCamera.fieldOfView = fieldOfView;
        }
        isScoped = value;
        moveScript.WeaponScoped(value);
    }
}
