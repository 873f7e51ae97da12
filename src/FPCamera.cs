/*
 * Turns the player's view from a virtual look joystick: each frame the joystick delta is scaled,
 * smoothed and added to a running pitch and yaw. Pitch goes to this camera and yaw to its parent
 * character. A base yaw quaternion built from angle is multiplied onto the yaw. While dead, only
 * that base rotation is applied, and RotateAfterDie, RestoreRotate and setAngle replace it.
 */
using UnityEngine;

public class FPCamera : MonoBehaviour
{
    Vector2 joystickLook;
    Vector2 smoothV;
    public float sensitivity = 1.2f;
    public float smoothing = 1.0f;
    public UncertrainJoystick virtualJoystick;
    public float length = 1f;
    public WeaponScopedController scopedController;
    public float angle = 270;
    private GameObject character;
    private Quaternion rotate;
    private bool isDead;

    public bool IsDead
    {
        get { return isDead; }
        set { isDead = value; }
    }

    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.HasKey(Global.PARAMETER_CAMERA_SENSITIVITY))
        {
            // Saved settings override the Inspector defaults; SetSensitivity and SetCameraSpeed
            // change them later but don't write them back.
            sensitivity = PlayerPrefs.GetFloat(Global.PARAMETER_CAMERA_SENSITIVITY);
        }
        if (PlayerPrefs.HasKey(Global.PARAMETER_MOUSE_LENGTH))
        {
            length = PlayerPrefs.GetFloat(Global.PARAMETER_MOUSE_LENGTH);
        }
        // The parent receives the yaw, so this object must be a child of the character.
        character = transform.parent.gameObject;
        rotate = Quaternion.Euler(0, angle, 0);
    }

    // Update is called once per frame
    void Update()
    {

        Vector2 joystickTmp = new Vector2(virtualJoystick.inputDirection.x, virtualJoystick.inputDirection.z);
        // The joystick is cleared right after reading, so each frame uses only the movement since
        // the last frame.
        virtualJoystick.Clear();
        float stikScoped = 1f;
        string weaponName = PlayerPrefs.GetString(Global.WEAPON_NAME, "weapon_16");
        if (weaponName.Equals("svd") && scopedController.isScoped)
        {
            // While the stored weapon name is "svd" and the scope is on, look speed drops to a
            // tenth.
            stikScoped = 0.1f;

        }

        joystickTmp = Vector2.Scale(joystickTmp, new Vector2(sensitivity * smoothing * stikScoped, sensitivity * smoothing * stikScoped));
        // The lerp factor is 1/smoothing, which Mathf.Lerp clamps to 0–1. With the default
        // smoothing of 1, smoothV simply equals the scaled input, e.g. input 2 × 1.2 = 2.4.
        smoothV.x = Mathf.Lerp(smoothV.x, joystickTmp.x, 1f / smoothing);
        smoothV.y = Mathf.Lerp(smoothV.y, joystickTmp.y, 1f / smoothing);
        // Horizontal deltas larger than length in either direction are boosted by 30%, e.g. 2.4
        // with length 1 becomes 3.12.
        if (smoothV.x > length || smoothV.x < -length)
        {
            smoothV.x *= 1.3f;
        }

        joystickLook += smoothV;

        if (!IsDead)
        {
            // Look up and down.
            //  Notice the (value, 0, 0) vector supplied to Vector3.right.
            if ((joystickLook.y >= -20f) && (joystickLook.y <= 45))
            {
                transform.localRotation = Quaternion.AngleAxis(-joystickLook.y, Vector3.right);
            }
            else {
                // Outside the -20 to 45 range, this frame's vertical step is taken back before the
                // pitch is applied.
                joystickLook.y -= smoothV.y;
                transform.localRotation = Quaternion.AngleAxis(-joystickLook.y, Vector3.right);
            }



            character.transform.localRotation =	Quaternion.AngleAxis(joystickLook.x, character.transform.up) * rotate;
            
        }
        else
        {
            character.transform.localRotation = rotate;
        }
    }

    void SetSensitivity(float value)
    {
        sensitivity = value;
    }

    void SetCameraSpeed(float value)
    {
        length = value;
    }

    public void RotateAfterDie(Quaternion rotate) {
        IsDead = true;
        this.rotate = rotate;
    }

    public void RestoreRotate() {
        // Sets a fixed base yaw of 160 without changing angle or IsDead, so GetAngle still returns
        // the old value.
        rotate = Quaternion.Euler(0, 160, 0);
    }

    public void RestoreRotateDefault() {
        character.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
    }

    public void setAngle(float value) {
        angle = value;
        rotate = Quaternion.Euler(0, angle, 0);
    }

    public float GetAngle() {
        return angle;
    }
}
