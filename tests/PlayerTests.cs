/*
 * Drives a Scene frame by frame and checks the player's look, walk, run, sit, jump, slope and
 * camera sway against the config values. Each test builds its own Scene, whose constructor resets
 * the stub's ground, input and component lists.
 */
using System;
using UnityEngine;
using Xunit;

// One class, so that the scenes, which share the stand-in's static state, run one at a time.
public class PlayerTests
{
    /// <summary>
    /// Ten frames of 0.1 seconds make one second. The keys stay held throughout, so a press is seen
    /// only on the first frame and a release only on a later call.
    /// </summary>
    static Vector3 Walk(Scene scene, float x, float y, params KeyCode[] keys)
    {
        for (var i = 0; i < 10; i++) scene.Frame(x, y, 0, 0, keys);
        return scene.controller.transform.position;
    }

    [Fact]
    public void LookTurnsYawBySensivityAndClampsPitch()
    {
        var scene = new Scene();
        // The test expects 50 of Mouse X to turn the camera 5 degrees of yaw.
        scene.Frame(0, 0, 50, 0);
        Assert.Equal(5, MathF.Atan2(scene.cam.forward.x, scene.cam.forward.z) * 180 / MathF.PI, 2);
        // A pitch of 5000 is far past any limit, so the forward vector's height must equal the
        // sine of maxX.
        scene.Frame(0, 0, 0, 5000);
        Assert.Equal(MathF.Sin(scene.camConfig.maxX * MathF.PI / 180), scene.cam.forward.y, 3);
    }

    /// <summary>
    /// At 5 degrees per 50, a look of 900 turns 90 degrees, so forward goes along +x, and 1800
    /// turns 180 degrees, along -z. The position is divided by its length, so speed does not
    /// matter.
    /// </summary>
    [Theory]
    [InlineData(900, 1, 0)]
    [InlineData(1800, 0, -1)]
    public void WalkGoesTheWayTheCameraFaces(float lookX, float x, float z)
    {
        var scene = new Scene();
        scene.Frame(0, 0, lookX, 0);
        var position = Walk(scene, 0, 1);
        var distance = new Vector2(position.x, position.z).magnitude;
        Assert.Equal(x, position.x / distance, 3);
        Assert.Equal(z, position.z / distance, 3);
    }

    [Fact]
    public void CanMoveHoldsThePlayerAndSpeedMultiplierScalesTheSpeed()
    {
        var walked = Walk(new Scene(), 0, 1).z;
        var scene = new Scene();
        scene.character.SpeedMultiplier = 2;
        Assert.Equal(2 * walked, Walk(scene, 0, 1).z, 3);
        scene = new Scene();
        scene.playerController.canMove = false;
        Assert.Equal(0, Walk(scene, 0, 1).z);
    }

    [Fact]
    public void RunIsFasterAndSitSlowerThanWalk()
    {
        var scene = new Scene();
        var walked = Walk(scene, 0, 1).z;
        Assert.Equal(walked * scene.playerConfig.runSpeed / scene.playerConfig.speed, Walk(new Scene(), 0, 1, KeyCode.LeftShift).z, 3);
        Assert.InRange(Walk(new Scene(), 0, 1, KeyCode.LeftControl).z, 0.1f, walked - 1);
    }

    [Fact]
    public void JumpRisesAndLandsAndDoesNothingInTheAir()
    {
        var scene = new Scene();
        var config = scene.playerConfig;
        // Host.Frame runs Updates before coroutine steps, so the Space press read in the first
        // frame takes effect in the second.
        scene.Frame(0, 0, 0, 0, KeyCode.Space);
        scene.Frame(0, 0, 0, 0);
        Assert.Equal(config.jumpVelocity, scene.playerController.YAspect);
        // A second press in the air must not jump again. YAspect only loses gravity twice: 5 + 2 ×
        // (-9.81) × 0.1 = 3.038.
        scene.Frame(0, 0, 0, 0, KeyCode.Space);
        scene.Frame(0, 0, 0, 0);
        Assert.Equal(config.jumpVelocity + 2 * config.gravity * Time.deltaTime, scene.playerController.YAspect, 3);
        Assert.True(scene.controller.transform.position.y > 2);

        Assert.Equal(1, Walk(scene, 0, 0).y, 3);
        Assert.True(scene.controller.isGrounded);
        Assert.Equal(0, scene.playerController.YAspect);
    }

    [Fact]
    public void SitCrouchesAndStandsOnlyWhenTheSpaceAboveIsFree()
    {
        var scene = new Scene();
        var camY = scene.cam.position.y;
        // The camera drops by sitCenter, from 1.6 to 1.1.
        Walk(scene, 0, 0, KeyCode.LeftControl);
        Assert.Equal(scene.playerConfig.sitHeight, scene.controller.height);
        Assert.Equal(camY + scene.playerConfig.sitCenter, scene.cam.position.y, 3);

        // A second controller at y 2.5 acts as a roof that must keep the player sitting. Moved 5
        // units along x, it no longer overlaps, and the player stands at height 2 again.
        var roof = new GameObject().AddComponent<CharacterController>();
        roof.transform.position = new Vector3(0, 2.5f, 0);
        Walk(scene, 0, 0);
        Assert.Equal(scene.playerConfig.sitHeight, scene.controller.height);
        roof.transform.position = new Vector3(5, 2.5f, 0);
        Walk(scene, 0, 0);
        Assert.Equal(2, scene.controller.height);
        Assert.Equal(camY, scene.cam.position.y, 3);
    }

    [Fact]
    public void WalkDownASlopeStaysOnTheGround()
    {
        var scene = new Scene();
        // Set after new Scene, since NewScene resets the normal. The plane is y = 0.5z, so moving
        // toward -z goes downhill, and standing height gives y = 1 + z/2.
        Physics.groundNormal = new Vector3(0, 1, -0.5f);
        for (var i = 0; i < 10; i++)
        {
            scene.Frame(0, -1, 0, 0);
            Assert.True(scene.controller.isGrounded);
        }
        var position = scene.controller.transform.position;
        Assert.True(position.z < -1);
        Assert.Equal(1 + position.z / 2, position.y, 3);
    }

    [Fact]
    public void CamRotaterSwaysOnlyWhileWalking()
    {
        var scene = new Scene();
        // With no move the roll angle is exactly 0, so up.x is exactly 0.
        Walk(scene, 0, 0);
        Assert.Equal(0, scene.camRotater.transform.up.x);
        Walk(scene, 0, 1);
        Assert.NotEqual(0, scene.camRotater.transform.up.x, 2);
    }

    [Fact]
    public void AfterOnDisableInputMovesNothing()
    {
        var scene = new Scene();
        scene.bootstraper.OnDisable();
        Assert.Equal(0, Walk(scene, 0, 1).z);
    }
}
