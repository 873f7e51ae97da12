using UnityEngine;

/// <summary>
/// Keeps its boars (its children) and puts them back where they stood at the start.
/// </summary>
public class BoarSpawnScript : MonoBehaviour
{
    private Vector3[] startPositions;

    void Start()
    {
        startPositions = new Vector3[transform.childCount];
        for (int i = 0; i < startPositions.Length; i++)
        {
            startPositions[i] = transform.GetChild(i).position;
        }
    }

    public void Restore()
    {
        for (int i = 0; i < startPositions.Length; i++)
        {
            transform.GetChild(i).position = startPositions[i];
            transform.GetChild(i).gameObject.SetActive(true);
        }
    }
}
