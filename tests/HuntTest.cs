using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, as Unity's is: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh scene, built as the game builds it, and empty PlayerPrefs.</summary>
public abstract class HuntTest
{
    protected readonly HuntScene scene;

    protected HuntTest()
    {
        Engine.Reset();
        scene = new HuntScene();
    }

    protected Transform player => scene.player.transform;

    protected static int Events(string name) => UnityEngine.Analytics.Analytics.events.Count(e => e == name);

    /// <summary>How far the player gets over the ground in this time.</summary>
    protected float Walked(float seconds)
    {
        Vector3 from = player.position;
        Engine.Run(seconds);
        return new Vector3(player.position.x - from.x, 0, player.position.z - from.z).magnitude;
    }

    protected static void AssertNear(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
    {
        Assert.True((actual - expected).magnitude < tolerance, $"expected {expected}, got {actual}");
    }

    protected static void Until(Func<bool> condition)
    {
        for (int frame = 0; frame < 2000 && !condition(); frame++) Engine.Frame(0.05f);
        Assert.True(condition());
    }
}
