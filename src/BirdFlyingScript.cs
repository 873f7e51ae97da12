using UnityEngine;

/// <summary>
/// Flies one bird to the target that its container sends, tells the container when it lands, and
/// passes hits on to it.
/// </summary>
public class BirdFlyingScript : MonoBehaviour
{
    public float speed = 15;
    private ISpawnScript spawnScript;
    private IBirdContainer container;
    private Vector3 target;
    private bool isFlying;
    private long time;

    /// <summary>
    /// The game time, set by the spawn script on each tick.
    /// </summary>
    public long Time
    {
        get { return time; }
        set { time = value; }
    }

    public void SetSpawnScript(ISpawnScript spawnScript)
    {
        this.spawnScript = spawnScript;
    }

    public void SetContainer(IBirdContainer container)
    {
        this.container = container;
    }

    void FlyToTarget(Vector3 position)
    {
        target = position;
        isFlying = true;
    }

    void Update()
    {
        // A dead bird stops where it was hit.
        if (!isFlying || !container.IsAlive)
        {
            isFlying = false;
            return;
        }
        transform.position = Vector3.MoveTowards(transform.position, target, speed * UnityEngine.Time.deltaTime);
        if (transform.position == target)
        {
            isFlying = false;
            container.MovingFinish(time);
        }
    }

    /// <summary>
    /// A shot's hit, with its energy; the spawn script is told when the hit kills the bird.
    /// </summary>
    void Hit(int energy)
    {
        if (!container.IsAlive)
        {
            return;
        }
        container.Death(time, energy);
        if (!container.IsAlive)
        {
            spawnScript.Death();
        }
    }
}
