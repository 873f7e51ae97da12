/*
 * Checks the woodcock flock: when it takes off and lands, how hits kill birds, how the display
 * counts live birds down and up, how dead birds are hidden and come back, and how the flock is
 * rebuilt from saved values on a later visit. Spawn points are the children of the spawn object's
 * fourth child. A bird counts as moving when one frame changes its position.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WoodcockTests : HuntTest
{
    Vector3[] SpawnPoints()
    {
        Transform points = scene.woodcockSpawn.transform.GetChild(3);
        return Enumerable.Range(0, points.childCount).Select(i => points.GetChild(i).position).ToArray();
    }

    bool AtSpawnPoint(BirdFlyingScript bird) => SpawnPoints().Any(point => (point - bird.transform.position).magnitude < 1);

    static bool Moves(BirdFlyingScript bird)
    {
        Vector3 before = bird.transform.position;
        Engine.Frame(0.05f);
        return bird.transform.position != before;
    }

    [Fact]
    public void TheFlockTakesOffLandsAndTakesOffAgainLater()
    {
        Engine.Frame(0.05f);
        BirdFlyingScript[] birds = HuntScene.Birds();
        Assert.Equal(14, birds.Length);
        // All 14 birds start within 1 unit of a spawn point and stay still on the first frame.
        Assert.All(birds, bird => Assert.True(AtSpawnPoint(bird)));
        Assert.False(Moves(birds[0]));

        Engine.Run(1);
        Assert.Equal("14", scene.Display());
        Assert.True(Moves(birds[0]));
        Until(() => !Moves(birds[0]));
        float landed = Time.time;
        Assert.True(AtSpawnPoint(birds[0]));
        Until(() => Moves(birds[0]));
        // A landed bird waits at least 10 and at most about 30 seconds before taking off again.
        Assert.InRange(Time.time - landed, 10, 30.1f);
    }

    [Fact]
    public void HitsKillABirdWhichStopsAndIsHiddenAndTheDisplayCountsDown()
    {
        Engine.Run(1.1f);
        BirdFlyingScript[] birds = HuntScene.Birds();
        birds[0].SendMessage("Hit", 1);
        birds[0].SendMessage("Hit", 1);
        Assert.True(Moves(birds[0]));
        birds[0].SendMessage("Hit", 1);
        // Two hits of 1 leave the bird flying; the third stops it, and the display drops to 13.
        Assert.False(Moves(birds[0]));
        Assert.Equal("13", scene.Display());
        Assert.Equal(1, Events(Analytics.MESSAGE_PLAYER_KILL_WOODCOCK));

        Engine.Run(6.5f);
        Assert.True(birds[0].gameObject.activeSelf);
        Engine.Run(2);
        // A dead bird stays visible for at least 6.5 seconds and is hidden by 8.5.
        Assert.False(birds[0].gameObject.activeSelf);

        foreach (BirdFlyingScript bird in birds.Skip(1).Take(4)) bird.SendMessage("Hit", 3);
        Assert.Equal("9", scene.Display());
        foreach (BirdFlyingScript bird in birds.Skip(5)) bird.SendMessage("Hit", 3);
        Assert.Equal("0", scene.Display());
        // Killing all 14 birds sends the single-kill event only once, plus one kill_all_woodcock
        // event.
        Assert.Equal(1, Events(Analytics.MESSAGE_PLAYER_KILL_WOODCOCK));
        Assert.Equal(1, Events("kill_all_woodcock"));
    }

    [Fact]
    public void AHiddenDeadBirdReturnsAfterTimeSpawnTicks()
    {
        scene.woodcockSpawn.timeSpawn = 30;
        Engine.Run(1.1f);
        BirdFlyingScript bird = HuntScene.Birds()[0];
        bird.SendMessage("Hit", 3);
        Engine.Run(1);
        // One second after a kill the saved live count is already 13.
        Assert.Equal(13, PlayerPrefs.GetInt(Global.PARAMETER_WOODCOOCK_COUNT_LIVE_BIRD + HuntScene.Name));
        Until(() => !bird.gameObject.activeSelf);
        Until(() => bird.gameObject.activeSelf);
        // With timeSpawn 30 the hidden bird returns between 30 and 33 seconds of game time, at a
        // spawn point and flying.
        Assert.InRange(Time.time, 30, 33);
        Assert.True(AtSpawnPoint(bird));
        Assert.True(Moves(bird));
        Assert.Equal("14", scene.Display());
        // Two losses at once with a short spawn time: the last comes back by the timed respawn, and
        // the save must count it.
        scene.woodcockSpawn.timeSpawn = 5;
        foreach (BirdFlyingScript lost in HuntScene.Birds().Take(2)) lost.SendMessage("Hit", 3);
        Until(() => scene.Display() == "14");
        Assert.Equal(14, PlayerPrefs.GetInt(Global.PARAMETER_WOODCOOCK_COUNT_LIVE_BIRD + HuntScene.Name));
    }

    [Fact]
    public void ALaterVisitRebuildsTheFlockFromTheSaveWithABirdForEachTimeSpawnAway()
    {
        Engine.Run(1.1f);
        foreach (BirdFlyingScript bird in HuntScene.Birds().Take(5)) bird.SendMessage("Hit", 3);
        Engine.Run(1);
        string timeKey = Global.PARAMETER_WOODCOOCK_TIME + HuntScene.Name;
        // Two spawn times and a bit away: the wall clock does not move while frames are skipped.
        PlayerPrefs.SetInt(timeKey, PlayerPrefs.GetInt(timeKey) - 2 * 300 - 100);

        HuntScene later = new HuntScene();
        Engine.Run(1.1f);
        // 14 - 5 = 9 live birds were saved. Moving the saved time 700 seconds back covers two
        // whole 300-second spawn times, so 9 + 2 = 11 birds.
        Assert.Equal(11, HuntScene.Birds().Length);
        Assert.Equal("11", later.Display());
    }
}
