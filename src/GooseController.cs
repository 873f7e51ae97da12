using UnityEngine;

/// <summary>
/// Holds the goose hunt's controls, shown while the player is in the goose area.
/// </summary>
public class GooseController : MonoBehaviour
{
    public GameObject[] controls;

    void ActivateControll(bool value)
    {
        foreach (GameObject control in controls)
        {
            control.SetActive(value);
        }
    }
}
