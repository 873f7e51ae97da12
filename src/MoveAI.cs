/*
 * Moves the object around a square of four corners at height 10, at one unit per second. One of
 * four flags is set at a time and picks the corner being headed for; on landing at a corner, the
 * flags switch to the next one. Each side is 40 units, so a lap takes about 160 seconds.
 */
using UnityEngine;


public class MoveAI : MonoBehaviour
{
    Vector3 position1;
    Vector3 position2;
    Vector3 position3;
    Vector3 position4;

    bool p1;
    bool p2;
    bool p3;
    bool p4;


    // Use this for initialization
    void Start()
    {
        position1 = new Vector3(20, 10, -20);
        position2 = new Vector3(-20, 10, -20);
        position3 = new Vector3(-20, 10, 20);
        position4 = new Vector3(20, 10, 20);
        // Starting on position1 with p1 set makes the first leg head for position2.
        this.transform.position = position1;
        p1 = true;
        p2 = false;
        p3 = false;
        p4 = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (p1)
        {
            this.transform.position = Vector3.MoveTowards(this.transform.position, position2, Time.deltaTime);
        }
        if (p2)
        {
            this.transform.position = Vector3.MoveTowards(this.transform.position, position3, Time.deltaTime);
        }
        if (p3)
        {
            this.transform.position = Vector3.MoveTowards(this.transform.position, position4, Time.deltaTime);
        }
        if (p4)
        {
            this.transform.position = Vector3.MoveTowards(this.transform.position, position1, Time.deltaTime);
        }

        // MoveTowards stops exactly on the target once it is within one frame's step, so this
        // equality holds on arrival and switches the flags before the next frame.
        if (this.transform.position == position1)
        {
            p1 = true;
            p2 = false;
            p3 = false;
            p4 = false;
        }

        if (this.transform.position == position2)
        {
            p2 = true;
            p1 = false;
            p3 = false;
            p4 = false;
        }

        if (this.transform.position == position3)
        {
            p3 = true;
            p1 = false;
            p2 = false;
            p4 = false;
        }

        if (this.transform.position == position4)
        {
            p4 = true;
            p1 = false;
            p2 = false;
            p3 = false;
        }
    }
}
