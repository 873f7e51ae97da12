/*
 * Checks how the player looks around, moves, aims through the scope, makes sounds and dies, on a
 * freshly built scene. Each test drives the scene through its touch, stick and message helpers,
 * then asserts on the player's yaw and position, the camera's pitch, field of view and bob, the
 * controller's height, the sounds played, the analytics events and the saved values. Input shows
 * its effect only after a following Engine.Frame or Engine.Run, so each assertion on rotation or
 * position comes after one. Most tests step one frame before giving any input.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerTests : HuntTest
{
    [Fact]
    public void DraggingTheLookAreaYawsThePlayerAndPitchesTheCameraWithinLimits()
    {
        Engine.Frame(0.05f);
        scene.Look(10, 0);
        scene.Look(0, 25);
        Engine.Frame(0.05f);
        // 10 px × sensitivity 1.2 is past the swipe length 1, so it turns 30% further.
        Assert.Equal(270 + 12 * 1.3f, HuntScene.Yaw(player), 2);
        // The first 25 px upward drag leaves pitch at 30. A further upward drag and a downward one
        // both still read 30.
        Assert.Equal(30, scene.Pitch(), 2);
        scene.Look(0, 20);
        Engine.Frame(0.05f);
        Assert.Equal(30, scene.Pitch(), 2);
        scene.Look(0, -50);
        Engine.Frame(0.05f);
        Assert.Equal(30, scene.Pitch(), 2);
    }

    [Fact]
    public void SavedSettingsMessagesAndTheScopedSvdSetTheTurnRate()
    {
        PlayerPrefs.SetFloat(Global.PARAMETER_CAMERA_SENSITIVITY, 2);
        PlayerPrefs.SetFloat(Global.PARAMETER_MOUSE_LENGTH, 50);
        Engine.Frame(0.05f);
        // With sensitivity 2 and swipe length 50, a 10 px drag gives 20, which is under the
        // length, so there is no 30% boost: 270 + 20 = 290.
        Assert.Equal(290, Turn(10), 2);
        scene.look.SendMessage("SetSensitivity", 1f);
        scene.look.SendMessage("SetCameraSpeed", 5f);
        // After the two messages, 10 px at sensitivity 1 turns 10 × 1.3 = 13 degrees, so the drag
        // again counts as past the swipe length.
        Assert.Equal(270 + 13, Turn(10), 2);
        new Svd().SetEquip(true);
        scene.scope.Scoped();
        // With the Svd equipped and the scope up, the same 10 px drag turns only 1 degree.
        Assert.Equal(271, Turn(10), 2);
    }

    /// <summary>
    /// Returns the yaw right after a drag of dx, then drags back by -dx so that the next call
    /// starts from the same heading. The expected values take that heading as 270.
    /// </summary>
    float Turn(float dx)
    {
        scene.Look(dx, 0);
        Engine.Frame(0.05f);
        float yaw = HuntScene.Yaw(player);
        scene.Look(-dx, 0);
        Engine.Frame(0.05f);
        return yaw;
    }

    [Fact]
    public void TheCameraHoldsTheDeadPlayerAndRestoresItsRotation()
    {
        Engine.Frame(0.05f);
        scene.look.RotateAfterDie(Quaternion.Euler(0, 90, 0));
        scene.Look(30, 0);
        Engine.Frame(0.05f);
        Assert.Equal(90, HuntScene.Yaw(player), 2);
        scene.look.RestoreRotate();
        Engine.Frame(0.05f);
        Assert.Equal(160, HuntScene.Yaw(player), 2);
        scene.look.setAngle(200);
        Engine.Frame(0.05f);
        Assert.Equal(200, scene.look.GetAngle());
        Assert.Equal(200, HuntScene.Yaw(player), 2);
        scene.look.RestoreRotateDefault();
        // RestoreRotateDefault takes effect without a frame and leaves the yaw at a whole multiple
        // of 360.
        Assert.Equal(0, HuntScene.Yaw(player) % 360, 2);
        scene.look.IsDead = false;
        Engine.Frame(0.05f);
        // The test expects the 30 px drag made while dead to apply only now: 30 × 1.2 × 1.3 =
        // 46.8, so the yaw is 246.8.
        Assert.Equal(200 + 30 * 1.2f * 1.3f, HuntScene.Yaw(player), 2);
    }

    [Fact]
    public void TheStickWalksAndRunsThePlayerAlongTheGround()
    {
        Engine.Frame(0.05f);
        Assert.Equal(0, Events(Analytics.MESSAGE_USED_MOVE));
        scene.Stick(0, 50);
        // A stick pushed 50 px walks about 3 units in one second.
        Assert.Equal(3, Walked(1), 1);
        // Past the rim the stick holds at length 1 and the player runs at twice the speed.
        scene.Stick(0, 150);
        Assert.Equal(6, Walked(1), 1);
        Assert.Equal(HuntScene.PlayerStart.y, player.position.y, 3);
        // The two seconds cover about 3 + 6 = 9 units. At the starting yaw of 270 forward is world
        // -x, so x must drop by more than 8.5.
        Assert.True(player.position.x < HuntScene.PlayerStart.x - 8.5f);
        // Two stick pushes still send the move event only once.
        Assert.Equal(1, Events(Analytics.MESSAGE_USED_MOVE));
    }

    [Fact]
    public void ScopeWaterAndSittingSlowOrStopThePlayer()
    {
        scene.Stick(0, 50);
        scene.scope.Scoped();
        // With the scope up, the 3 units a second of walking halve to 1.5.
        Assert.Equal(1.5f, Walked(1), 1);
        scene.scope.Scoped();
        Until(() => player.position.x < 134);
        // Past x 134 the walk is 2.1, 70% of the 3 on dry ground.
        Assert.Equal(2.1f, Walked(1), 1);
        scene.player.SendMessage("SeetDown", true);
        // SeetDown true sets the controller height to 4 and stops walking; false restores 7 and
        // the 2.1 pace.
        Assert.Equal(4, scene.controller.height);
        Assert.Equal(0, Walked(1), 3);
        scene.player.SendMessage("SeetDown", false);
        Assert.Equal(7, scene.controller.height);
        Assert.Equal(2.1f, Walked(1), 1);
    }

    [Fact]
    public void GravityPullsThePlayerDownUntilItLands()
    {
        player.position = new Vector3(155, 20, 545.8f);
        Engine.Run(0.5f);
        Assert.InRange(player.position.y, 3.6f, 19.5f);
        Engine.Run(3);
        // The controller rests its centre at half its height, so a height of 7 lands the player at
        // y 3.5.
        Assert.Equal(3.5f, player.position.y, 3);
        Assert.True(scene.controller.isGrounded);
    }

    [Fact]
    public void FootstepsSoundAndTheCameraBobsWhileWalkingButNotInWater()
    {
        Engine.Frame(0.05f);
        Vector3 rest = scene.camera.transform.localPosition;
        scene.Stick(0, 50);
        Engine.Run(3);
        // Three seconds of walking give two to five footsteps, each the clip named Step2.
        Assert.InRange(scene.footsteps.played.Count, 2, 5);
        Assert.All(scene.footsteps.played, clip => Assert.Equal("Step2", clip.name));
        Assert.NotEqual(rest, scene.camera.transform.localPosition);
        Until(() => player.position.x < 134);
        int steps = scene.footsteps.played.Count;
        Engine.Run(3);
        // Past x 134 three more seconds add no footsteps.
        Assert.Equal(steps, scene.footsteps.played.Count);
    }

    [Fact]
    public void TheScopeZoomsSlowsAndLeavesWhileRunning()
    {
        Engine.Frame(0.05f);
        scene.scope.SendMessage("Scoped");
        Assert.True(scene.scope.isScoped);
        // Scoping narrows the field of view to 20; unscoped it is 60.
        Assert.Equal(20, scene.camera.fieldOfView);
        scene.Stick(0, 100);
        Engine.Frame(0.05f);
        scene.scope.Scoped();
        Assert.False(scene.scope.isScoped);
        Assert.Equal(60, scene.camera.fieldOfView);
        // Facing yaw 0 the player runs along the world Z axis.
        scene.look.setAngle(0);
        Engine.Run(0.1f);
        // While running, Scoped does not raise the scope.
        scene.scope.Scoped();
        Assert.False(scene.scope.isScoped);
        scene.ReleaseStick();
        Engine.Frame(0.05f);
        // StandUp(true) raises the scope, and StandUp(false) lowers it and restores the field of
        // view to 60.
        scene.woodcockSpawn.StandUp(true);
        Assert.True(scene.scope.isScoped);
        scene.woodcockSpawn.StandUp(false);
        Assert.False(scene.scope.isScoped);
        Assert.Equal(60, scene.camera.fieldOfView);
    }

    [Fact]
    public void WalkingInAndOutOfTheGooseAreaShowsAndHidesItsControls()
    {
        scene.Stick(0, 100);
        // The controls appear once x drops below 109 and hide once x passes 111 again. The enter
        // event is counted once.
        Until(() => player.position.x < 109);
        Assert.All(scene.gooseControls, control => Assert.True(control.activeSelf));
        scene.Stick(0, -100);
        Until(() => player.position.x > 111);
        Assert.All(scene.gooseControls, control => Assert.False(control.activeSelf));
        Assert.Equal(1, Events(Analytics.MESSAGE_GOOSE_ENTER));
    }

    [Fact]
    public void DeathFadesOutAndRespawnPutsThePlayerBackAndLoadsTheLoadingScene()
    {
        Engine.Frame(0.05f);
        Transform boar = scene.boarSpawn.transform.GetChild(0);
        Vector3 boarStart = boar.position;
        // The boar is moved 30 units and hidden so that Death can be seen to restore both.
        boar.position += new Vector3(30, 0, 0);
        boar.gameObject.SetActive(false);
        scene.scope.Scoped();
        scene.move.Fade();
        Assert.False(scene.scope.gameObject.activeSelf);
        Assert.True(scene.move.IsDead);
        Engine.Run(1.2f);
        // Fade brings the overlay to fully opaque within 1.2 seconds.
        Assert.Equal(1, scene.overlay.alpha);

        scene.move.Death();
        Assert.True(scene.scope.gameObject.activeSelf);
        Assert.False(scene.scope.isScoped);
        Assert.False(scene.move.IsDead);
        // Death puts the player back at a fixed point with a standing height of 7 and drops the
        // scope. It also saves Home as the target scene and makes Loading the active scene.
        Assert.Equal(new Vector3(155, 29.05f, 545.8f), player.position);
        Assert.Equal(7, scene.controller.height);
        Assert.Equal(boarStart, boar.position);
        Assert.True(boar.gameObject.activeSelf);
        Assert.Equal(1, Events("player_dead"));
        Assert.Equal("Home", PlayerPrefs.GetString(Global.SCENE_TARGET_NAME));
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Engine.Run(1.2f);
        // After 1.2 seconds more the overlay is clear again.
        Assert.Equal(0, scene.overlay.alpha);
    }
}
