using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests {

    [Fact]
    public void DrivingFollowsTheStyleShown()
    {
        Play.Match(android: true);
        var car = Play.Of<VehicleController>("Player");
        var engine = Play.Of<AudioSource>("Engine");
        Assert.False(Play.Of<VehicleStandardInput>("Player").enabled);
        Play.Act("VehicleControl.VelocityInput -1", "VehicleControl.SteerInput -1", "wait 0.05");
        Assert.Equal((-1f, -1f, 1f, 1.1f), (car.throttleInput, car.steerInput, engine.volume, engine.pitch));
        Play.Act("VehicleControl.VelocityInput 0");
        Assert.Equal((1 / 3f, 1f), (engine.volume, engine.pitch));
        Play.Act("GameManager.ControlsHandling 1", "GameManager.ControlsHandling Resume", "tilt 0.1", "wait 0.05");
        Assert.Equal(0.5f, car.steerInput, 3);
        Play.Act("GameManager.ControlsHandling 2", "GameManager.ControlsHandling Resume", "wheel 100", "wait 0.05");
        Assert.Equal(0.5f, car.steerInput, 3);
        Play.Get("Player").transform.Rotate(new Vector3(0, 0, 90));
        Play.Act("VehicleControl.Reset", "VehicleControl.StopAudioSource", "VehicleControl.VelocityInput 1");
        Assert.Equal(Quaternion.identity, Play.Get("Player").transform.rotation);
        Assert.Equal(1 / 3f, engine.volume);

        Play.Match(android: false);
        Assert.True(Play.Of<VehicleStandardInput>("Player").enabled);
    }

    [Fact]
    public void RiderPlaysTheSideHitAtMostOnceInTwoSeconds()
    {
        Play.Match();
        var rider = Play.Of<Animation>("Rider");
        Play.Act("ram 0 5 0");
        Assert.Null(rider.playing);
        foreach (var (car, side) in new[] { ("0", "Forward"), ("1", "Back"), ("2", "Right"), ("3", "Left") })
        {
            Play.Act("ram " + car + " -15 0");
            Assert.Equal(side, rider.playing);
            Play.Act("ram 0 15 0", "wait 2.1");
            Assert.Equal(side, rider.playing);
        }
    }

    [Fact]
    public void CancellingTheDeathOfferFailsTheLevel()
    {
        Play.Match();
        Play.Act("ram 0 0 100", "wait 1", "GameManager.ControlsHandling CancelVideo");
        Assert.False(Play.Panel(1));
        Assert.True(Play.Panel(3));
        Assert.Equal("fail", Play.Of<AudioSource>("Sound").last_played.name);
    }
}
