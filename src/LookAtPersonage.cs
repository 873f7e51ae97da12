/*
 * Each frame keeps this object facing away from the player: it looks at the player, then turns
 * half round about its own up axis.
 */
using UnityEngine;

public class LookAtPersonage : MonoBehaviour {
    public GameObject player;

    // Update is called once per frame
    void Update () {
        if (player != null)
        {
            transform.LookAt(player.transform.position);
            transform.Rotate(0, 180, 0);
        }
    }
    public void setGameObject(GameObject player) {
        this.player = player;
    }
}
