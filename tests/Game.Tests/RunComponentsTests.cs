using UnityEngine;
using Xunit;

// The run's small components: self-destroying effects, followers, the player's jump, the camera shake, knocked-off obstacles.
[Collection("Engine")]
public class RunComponentsTests
{
    public RunComponentsTests()
    {
        Engine.Reset();
        PostionFallow.EnableSmoothFalow = true;
    }

    [Fact]
    public void DestorySelfObjectIsGoneAfterItsDelay()
    {
        var fireball = new GameObject("fireball");
        fireball.AddComponent<DestorySelf>().DelayTime = 2f;
        Engine.Step(1.5f);
        Assert.True(fireball != null);
        Engine.Step(1f);
        Assert.True(fireball == null);
    }

    [Fact]
    public void FollowerTrailsItsSlotSidewaysAndKeepsUpForward()
    {
        var slot = new GameObject("slot").transform;
        var zombie = new GameObject("zombie").AddComponent<PostionFallow>();
        zombie.target = slot;
        zombie.HorizoinDamping = 3;
        Engine.Step(0.1f);
        Assert.True(zombie.transform.position == Vector3.zero);

        slot.position = new Vector3(5, 0, 20);
        Engine.Step(0.1f);
        Assert.Equal(20f, zombie.transform.position.z, 3);
        Assert.InRange(zombie.transform.position.x, 0.1f, 4f);

        Engine.Step(3f);
        Assert.Equal(5f, zombie.transform.position.x, 1);

        zombie.DisableDeltaPosition();
        slot.position = new Vector3(-5, 0, 40);
        Engine.Step(0.05f);
        Assert.True(zombie.transform.position == new Vector3(-5, 0, 40));
    }

    [Fact]
    public void JumpRisesAndLandsBackOnTheRoad()
    {
        var ctr = new GameObject("player").AddComponent<ThirdPersonController>();
        ctr.gravity = 50;
        Engine.Step(0.1f);
        ctr.DidJump();
        Engine.Step(0.3f);
        Assert.True(ctr.transform.localPosition.y > 1f);
        Engine.Step(1f);
        Assert.Equal(0f, ctr.transform.localPosition.y);

        ctr.FixedY = false;
        ctr.transform.Translate(Vector3.up * -3);
        Engine.Step(0.5f);
        Assert.Equal(-3f, ctr.transform.localPosition.y, 3);
    }

    [Fact]
    public void CameraShakeMovesTheCameraForAWhileThenPutsItBack()
    {
        var cam = new GameObject("cam").AddComponent<CameraShake>();
        cam.transform.localPosition = new Vector3(0, 10, -10);
        CameraShake.Instance.StartShake(1f);
        Engine.Step(0.2f);
        Assert.True(cam.transform.localPosition != new Vector3(0, 10, -10));
        Engine.Step(1f);
        Assert.True(cam.transform.localPosition == new Vector3(0, 10, -10));
    }

    [Fact]
    public void KnockedObstacleFliesAsideAndIsGone()
    {
        var obs = new GameObject("barrel");
        obs.transform.localPosition = new Vector3(2, 0, 50);
        var fly = obs.AddComponent<DropSthFly>();
        fly.SetFlyAnima(obs.transform.localPosition);
        Engine.Step(0.5f);
        fly.SetFlyAnima(obs.transform.localPosition);
        Assert.True(obs.transform.localPosition.x > 4f && obs.transform.localPosition.y > 2f);
        Engine.Step(1f);
        Assert.False(obs.activeSelf);
        Assert.True(obs.transform.localPosition == new Vector3(2, 0, 50));
    }
}
