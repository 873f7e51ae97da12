using System;
using UnityEngine;

/// <summary>
/// Starts the woodcock hunt when the scene starts and ticks it once a second, with the time in Unix
/// seconds: the wall clock at start plus the scene's time.
/// </summary>
public class GameClock : MonoBehaviour
{
    public WoodcockSpawnScript woodcockSpawn;
    private long startTime;
    private float sceneStart;
    private float nextTick;

    void Start()
    {
        startTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        sceneStart = Time.time;
        nextTick = sceneStart + 1;
        woodcockSpawn.StartGame(startTime);
    }

    void Update()
    {
        if (Time.time >= nextTick)
        {
            nextTick += 1;
            woodcockSpawn.StartFly(startTime + (long)(Time.time - sceneStart));
        }
    }
}
