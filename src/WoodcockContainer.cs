/*
 * Holds the state of one woodcock: its current flight leg, take-off and death times, alive and
 * flying flags, and hit points. The constructor picks a random start point and a different finish
 * point from the list it is given. FlyToFinish sends the finish to the bird's flying script, and
 * MovingFinish makes that finish the next start and schedules the next take-off. The two Death
 * overloads mark the bird dead, either at once or once its hit points run out.
 */
using System.Collections;
using UnityEngine;



public class WoodcockContainer : IAnimalContainer, IBirdContainer
{


    private Vector3 startPosition;
    private Vector3 finishPosition;
    private bool isAlive;
    private long timeStartFlying;
    private long timeDeath;
    private int timeWaitFlying;
    private int timeSpawn;
    public bool isFly;
    ArrayList position;
    private GameObject prefab;
    private BirdFlyingScript flyingScript;
    private int hitPoint;

    /// <summary>
    /// point needs at least two different positions, since the finish is redrawn until it differs
    /// from the start.
    /// </summary>
    public WoodcockContainer(bool isAlive, long timeStartFlying, long timeDeath, int timeWaitFlying, int timeSpawn, ArrayList point)
    {
        this.isAlive = isAlive;
        this.timeStartFlying = timeStartFlying;
        this.timeDeath = timeDeath;
        this.timeWaitFlying = timeWaitFlying;
        this.timeSpawn = timeSpawn;
        position = point;
        GetStartPosition();
        GetFinishPosition(startPosition);
        hitPoint = 3;
    }

    public void SetPrefab(GameObject prefab) {
        this.prefab = prefab;
        // Hands this container to the prefab's BirdFlyingScript.
        prefab.GetComponent<BirdFlyingScript>().SetContainer(this);
    }

    public GameObject GetPrefab() {
        return prefab;
    }

    public BirdFlyingScript GetFlyingScript() {
        return flyingScript;
    }


    public Vector3 StartPosition
    {
        get { return startPosition; }
        set { startPosition = value; }
    }
    public Vector3 FinishPosition
    {
        get { return finishPosition; }
        set { finishPosition = value; }
    }
    public bool IsAlive
    {
        get { return isAlive; }
        set { isAlive = value; }
    }

    public long TimeStartFlying
    {
        get { return timeStartFlying; }
        set { timeStartFlying = value; }
    }
    public long TimeDeath
    {
        get { return timeDeath; }
        set { timeDeath = value; }
    }
    public int TimeWaitFlying
    {
        get { return timeWaitFlying; }
        set { timeWaitFlying = value; }
    }
    public int TimeSpawn
    {
        get { return timeSpawn; }
        set { timeSpawn = value; }
    }

    public BirdFlyingScript FlyingScript{
        get { return flyingScript; }
        set { flyingScript = value; }
    }

    public int HitPoint
    {
        get { return hitPoint; }
        set { hitPoint = value; }
    }

    public void FlyToFinish() {
        // FlyingScript must be set first; isFly then keeps StartFly from launching the bird again
        // mid-flight.
        flyingScript.SendMessage("FlyToTarget", finishPosition);
        isFly = true;
    }

    private void InitPosition() {
        position = new ArrayList();
        // Integer Random.Range excludes the max, so each height is 35 to 49.
        position.Add(new Vector3(333.6f, Random.Range(35, 50), 515.6f));
        position.Add(new Vector3(405.8f, Random.Range(35, 50), 567.3f));
        position.Add(new Vector3(442.1f, Random.Range(35, 50), 632.3f));
        position.Add(new Vector3(474.8f, Random.Range(35, 50), 706.7f));
        position.Add(new Vector3(441.1f, Random.Range(35, 50), 768.8f));
        position.Add(new Vector3(428f, Random.Range(35, 50), 839.8f));
        position.Add(new Vector3(358.7f, Random.Range(35, 50), 837.7f));
        position.Add(new Vector3(306f, Random.Range(35, 50), 860.8f));
        position.Add(new Vector3(237.1f, Random.Range(35, 50), 835.3f));
        position.Add(new Vector3(189f, Random.Range(35, 50), 750.2f));
        position.Add(new Vector3(168.4f, Random.Range(35, 50), 687.8f));
        position.Add(new Vector3(167.1f, Random.Range(35, 50), 619.2f));
        position.Add(new Vector3(197.3f, Random.Range(35, 50), 563.1f));
        position.Add(new Vector3(248.7f, Random.Range(35, 50), 515f));
    }

    private void GetStartPosition()
    {
        // The index runs from 0 to Count-1, because integer Random.Range excludes the max.
        startPosition = (Vector3)position[Random.Range(0, position.Count)];
    }
    private void GetFinishPosition(Vector3 startPosition)
    {
        finishPosition = (Vector3)position[Random.Range(0, position.Count)];
        while (finishPosition == startPosition)
        {
            finishPosition = (Vector3)position[Random.Range(0, position.Count)];
        }
    }

    public void MovingFinish(long time)
    {
        startPosition = finishPosition;
        GetFinishPosition(startPosition);
        isFly = false;
        // The next take-off is 10 to 29 time units away, e.g. finishing at 100 gives 110–129.
        timeStartFlying = time + Random.Range(10, 30);
    }

    public void Death(long time)
    {
        timeDeath = time;
        isAlive = false;
        isFly = false;
    }

    public void Death(long time, int energy)
    {
        // Example: with 3 hit points, energy 2 leaves 1 and the bird lives; a second hit of 2
        // gives -1 and kills it at that time.
        HitPoint -= energy;
        if (HitPoint <= 0)
        {
            timeDeath = time;
            isAlive = false;
            isFly = false;
        }
    }
}
