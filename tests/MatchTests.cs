/*
 * Checks a match scene from the outside: each test starts a match with Play.Match, passing a mode,
 * level, steering style or platform, and drives it through Play.Act strings. The strings include
 * rams ("ram car a b"), waits in seconds, button names sent to GameManager.ControlsHandling,
 * slider moves and key holds. Results are read back from component fields, shown panels and
 * objects, saved PlayerPrefs through DataStorage, and recorded ad, sound and URL state. Settings
 * saved before a step that reads them, as in the win tests, change what that step does.
 */
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests {

    #region helpers
    /// <summary>
    /// forward.x is sin(yaw) when the object turns only about y: a 30° turn gives (0.5, 0, 0.87)
    /// and so 0.5.
    /// </summary>
    static float Yaw(string name)
    {
        return Play.Get(name).transform.forward.x;
    }

    /// <summary>
    /// Asin folds turns past 90°: a 100° turn reads back as 80°, so only changes within ±90°
    /// compare correctly.
    /// </summary>
    static double Degrees(string name)
    {
        return System.Math.Asin(Yaw(name)) * 180 / System.Math.PI;
    }

    /// <summary>
    /// Reads the fill of the Image on the second child of the car's first child; GetChild keeps the
    /// order in which the children were added.
    /// </summary>
    static float CarHealth(int car)
    {
        return Play.Get("AICar" + car).transform.GetChild(0).GetChild(1).GetComponent<Image>().fillAmount;
    }

    /// <summary>
    /// Name of the clip that the "Sound" source played last, so only the latest sound can be
    /// checked.
    /// </summary>
    static string LastSound()
    {
        return Play.Of<AudioSource>("Sound").last_played.name;
    }
    #endregion

    [Fact]
    public void DrivingFollowsTheStyleShown()
    {
        // An Android match turns off keyboard driving, so input must come through VehicleControl.
        Play.Match(android: true);
        var car = Play.Of<VehicleController>("Player");
        var engine = Play.Of<AudioSource>("Engine");
        Assert.False(Play.Of<VehicleStandardInput>("Player").enabled);
        // The 0.05 s wait lets a frame apply the input: full reverse with full left lock gives
        // engine volume 1 and pitch 1.1.
        Play.Act("VehicleControl.VelocityInput -1", "VehicleControl.SteerInput -1", "wait 0.05");
        Assert.Equal((-1f, -1f, 1f, 1.1f), (car.throttleInput, car.steerInput, engine.volume, engine.pitch));
        // Releasing the pedal drops the engine back to idle: volume 1/3, pitch 1.
        Play.Act("VehicleControl.VelocityInput 0");
        Assert.Equal((1 / 3f, 1f), (engine.volume, engine.pitch));
        // Style 1 steers by tilt and style 2 by wheel; in each case Resume follows the style
        // change, and half steer (0.5, to three places) comes from a tilt of 0.1 or a wheel turn
        // of 100.
        Play.Act("GameManager.ControlsHandling 1", "GameManager.ControlsHandling Resume", "tilt 0.1", "wait 0.05");
        Assert.Equal(0.5f, car.steerInput, 3);
        Play.Act("GameManager.ControlsHandling 2", "GameManager.ControlsHandling Resume", "wheel 100", "wait 0.05");
        Assert.Equal(0.5f, car.steerInput, 3);
        // A 90° roll about z, which Reset must undo back to identity.
        Play.Get("Player").transform.Rotate(new Vector3(0, 0, 90));
        Play.Act("VehicleControl.Reset", "VehicleControl.StopAudioSource", "VehicleControl.VelocityInput 1");
        Assert.Equal(Quaternion.identity, Play.Get("Player").transform.rotation);
        // Read straight after VelocityInput 1 with no wait, the volume is still the idle 1/3.
        Assert.Equal(1 / 3f, engine.volume);

        Play.Match(android: false);
        Assert.True(Play.Of<VehicleStandardInput>("Player").enabled);
    }

    [Fact]
    public void RiderPlaysTheSideHitAtMostOnceInTwoSeconds()
    {
        Play.Match();
        var rider = Play.Of<Animation>("Rider");
        // A ram with 5 as its second number starts no animation, while ±15 below does.
        Play.Act("ram 0 5 0");
        Assert.Null(rider.playing);
        // Each car index maps to one side animation.
        foreach (var (car, side) in new[] { ("0", "Forward"), ("1", "Back"), ("2", "Right"), ("3", "Left") })
        {
            Play.Act("ram " + car + " -15 0");
            Assert.Equal(side, rider.playing);
            // The ram from car 0 lands inside the two-second window, so the animation stays on the
            // previous side; the 2.1 s wait reopens the window for the next pass.
            Play.Act("ram 0 15 0", "wait 2.1");
            Assert.Equal(side, rider.playing);
        }
    }

    [Fact]
    public void CancellingTheDeathOfferFailsTheLevel()
    {
        Play.Match();
        // A third number of 100 empties the player's health; a second later the offer is on panel
        // 1, and cancelling it moves to panel 3 with the "fail" sound.
        Play.Act("ram 0 0 100", "wait 1", "GameManager.ControlsHandling CancelVideo");
        Assert.False(Play.Panel(1));
        Assert.True(Play.Panel(3));
        Assert.Equal("fail", LastSound());
    }

    [Fact]
    public void MatchSetsUpTheModeAndStyle()
    {
        Play.Match(mode: 1, style: 2);
        // Mode 1 starts the player at z = -5 in the whirlpool arena.
        Assert.Equal(new Vector3(0, 0, -5), Play.Get("Player").transform.position);
        Assert.Equal((false, true), (Play.Shown("UnderwaterArena"), Play.Shown("WhirlpoolArena")));
        Assert.StartsWith("paint", Play.Of<Renderer>("Body").material.name);
        // Style 2 keeps only Pedals and Wheel under VehicleControls, in the order in which they
        // were added.
        Assert.Equal(new[] { "Pedals", "Wheel" }, Engine.Live().Where(g => g.transform.parent == Play.Get("VehicleControls").transform).Select(g => g.name));
        Assert.Equal("style2_pressed", Play.Of<GameManager>("EventHandling").pause_btns[2].GetComponent<Image>().sprite.name);
        Assert.Equal(1, DataStorage.AdsCriteria());
        double turned = Degrees("WhirlpoolArena");
        // No video is loaded this early, so Repair opens the "none loaded" panel and pauses the
        // game (see RepairPlaysAVideoOrSaysNoneIsLoaded), and the arena does not turn during that
        // second.
        Play.Act("GameManager.ControlsHandling Repair", "wait 1");
        Assert.Equal(turned, Degrees("WhirlpoolArena"), 0.1);
        // After Ok the arena turns 5° in one second; the tolerance of 0.1 is in degrees.
        Play.Act("GameManager.ControlsHandling Ok", "wait 1");
        Assert.Equal(turned + 5, Degrees("WhirlpoolArena"), 0.1);
        Assert.True(RewardedVideoHandler.instance.isRewardLoaded());
    }

    [Fact]
    public void RammingHurtsBothAndHealthThresholdsAct()
    {
        Play.Match(level: 2);
        // On level 2 this ram leaves the player at half health and car 0 at 0.875.
        Play.Act("ram 0 10 40");
        Assert.Equal((0.5f, 0.875f), (Play.Of<Image>("HealthBar").fillAmount, CarHealth(0)));
        // At half health on level 2 a pickup appears, and taking it restores full health.
        Assert.True(Play.Shown("UnderwaterPickup"));
        Play.Act("pickup");
        Assert.Equal((1f, false, "pickup"), (Play.Of<Image>("HealthBar").fillAmount, Play.Shown("UnderwaterPickup"), LastSound()));
        // Further damage brings up the Repair button and hides the Bumper.
        Play.Act("ram 1 0 60");
        Assert.Equal((true, false), (Play.Shown("Repair"), Play.Shown("Bumper")));
        // By the end the death offer is up, every AI car is frozen as kinematic, the player is
        // paused, car 2 has lost no health from the late ram, and the engine and music are silent.
        Play.Act("ram 1 0 20", "wait 1", "ram 2 50 50");
        Assert.True(Play.Panel(1));
        Assert.All(GameObject.FindGameObjectsWithTag("AICar"), car => Assert.True(car.GetComponent<Rigidbody>().isKinematic));
        Assert.True(Play.Of<RigidbodyPause>("Player").pause);
        Assert.Equal((1f, "00:00", 0f, 0f), (CarHealth(2), Play.Of<Text>("Timer").text, Play.Of<AudioSource>("Engine").volume, Play.Of<AudioSource>("Music").volume));
    }

    [Fact]
    public void NoPickupOnLevelsZeroAndOne()
    {
        Play.Match(level: 1);
        // The same half health as on level 2, but levels 0 and 1 spawn no pickup.
        Play.Act("ram 0 0 45");
        Assert.Equal(0.5f, Play.Of<Image>("HealthBar").fillAmount);
        Assert.False(Play.Shown("UnderwaterPickup"));
    }

    [Fact]
    public void LastEnemyDownWinsTheLevel()
    {
        Play.Match(level: 3);
        // A second number of 100 destroys the car rammed.
        Play.Act("ram 0 100 0");
        Assert.False(Play.Shown("AICar0"));
        Play.Act("ram 1 100 0", "ram 2 100 0");
        Assert.False(Play.Panel(4));
        Play.Act("ram 3 100 0");
        // Beating the last car on level 3 unlocks level 4 at once, and an end time of 00:00 is
        // under 30 × (3 + 1) = 120 s, so the top medal shows.
        Assert.Equal((4, "00:00", true), (DataStorage.UnderWaterLevel(), Play.Of<Text>("EndTime").text, Play.Shown("EndMedal2")));
        // The win panels wait two seconds: still hidden at 1.8 s, shown at 2.0 s, and level 3
        // gives no rating prompt.
        Play.Act("wait 1.8");
        Assert.False(Play.Panel(4));
        Play.Act("wait 0.2");
        Assert.Equal((true, true, false, "complete"), (Play.Panel(4), Play.Panel(7), Play.Panel(5), LastSound()));
    }

    /// <summary>
    /// Only the highest unlocked level of the mode played unlocks the next one, never past 9; the
    /// rating prompt comes on levels 2 and 6 until rated.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 0, 1, 0, false)]
    [InlineData(1, 0, 0, 0, 1, false)]
    [InlineData(0, 2, 5, 5, 0, true)]
    [InlineData(0, 9, 9, 9, 0, false)]
    public void WinUnlocksTheNextLevel(int mode, int level, int unlocked, int underwater, int whirlpool, bool rating)
    {
        Play.Match(mode, level);
        // Set after the match starts, this value is the one read at the moment of the win. Row 3
        // traced: level 2 is below the unlocked 5, so 5 stays.
        PlayerPrefs.SetInt(mode == 0 ? "UnderWaterLevel" : "WhirlPoolLevel", unlocked);
        Play.DefeatAll();
        Play.Act("wait 2");
        Assert.Equal((underwater, whirlpool), (DataStorage.UnderWaterLevel(), DataStorage.WhirlPoolLevel()));
        // Level 9 shows panel 6 instead of the next-level panel 4.
        Assert.Equal((level != 9, level == 9, rating), (Play.Panel(4), Play.Panel(6), Play.Panel(5)));
    }

    [Fact]
    public void RatedPlayersAreNotAskedAgain()
    {
        Play.Match(level: 6);
        // Setting a rating before the win suppresses the level-6 prompt.
        DataStorage.Rating(1);
        Play.DefeatAll();
        Assert.False(Play.Panel(5));
    }

    [Fact]
    public void WatchingTheOfferedVideoRestoresHealth()
    {
        Play.Match();
        // The first wait lets a video load before the death offer.
        Play.Act("wait 2", "ram 0 0 80", "wait 1", "ram 1 0 20", "GameManager.ControlsHandling WatchVideo");
        // The offer panel stays up until a frame later, when the finished video restores health
        // and unpauses.
        Assert.True(Play.Panel(1));
        Play.Act("wait 0.05");
        Assert.Equal((false, 1f, false, false), (Play.Panel(1), Play.Of<Image>("HealthBar").fillAmount, Play.Shown("Repair"), Play.Of<RigidbodyPause>("Player").pause));
        // The timer kept all waits: 2 + 1 + 0.05 + 1 = 4.05 s, shown as 00:04.
        Play.Act("wait 1");
        Assert.Equal("00:04", Play.Of<Text>("Timer").text);
    }

    [Fact]
    public void OfferedVideoThatFailsToLoadFailsTheLevel()
    {
        Play.Match();
        // Without the initial two-second wait no video has loaded, so the offer falls straight
        // through to the fail panel.
        Play.Act("ram 0 0 100", "GameManager.ControlsHandling WatchVideo", "wait 0.05");
        Assert.Equal((false, true), (Play.Panel(1), Play.Panel(3)));
    }

    [Fact]
    public void RepairPlaysAVideoOrSaysNoneIsLoaded()
    {
        Play.Match();
        // With no video loaded yet, Repair shows panel 2 and pauses; Ok undoes both.
        Play.Act("ram 0 0 80", "GameManager.ControlsHandling Repair");
        Assert.Equal((true, true), (Play.Panel(2), Play.Of<RigidbodyPause>("Player").pause));
        Play.Act("GameManager.ControlsHandling Ok");
        Assert.Equal((false, false), (Play.Panel(2), Play.Of<RigidbodyPause>("Player").pause));
        // After two seconds a video is ready, so Repair pauses only until the video finishes a
        // frame later.
        Play.Act("wait 2", "GameManager.ControlsHandling Repair");
        Assert.True(Play.Of<RigidbodyPause>("Player").pause);
        Play.Act("wait 0.05");
        Assert.Equal((1f, false, false), (Play.Of<Image>("HealthBar").fillAmount, Play.Shown("Repair"), Play.Of<RigidbodyPause>("Player").pause));
    }

    [Fact]
    public void PauseMenuStopsAndResumes()
    {
        Play.Match();
        // The game time stops while paused, so after 1 s of play and 1 s paused the timer still
        // reads 00:01; pausing also shows the end-of-game interstitial.
        Play.Act("wait 1", "GameManager.ControlsHandling Pause", "wait 1");
        Assert.Equal((true, 0f, "00:01", 0f), (Play.Panel(0), Time.timeScale, Play.Of<Text>("Timer").text, Play.Of<AudioSource>("Engine").volume));
        Assert.Equal(MoPubAds._interstitialOnGpEndId, MoPubAds.shown.Last());
        // Music volume is saved and applied on Resume, and style 0 shows the left and right steer
        // buttons instead of the wheel.
        Play.Act("slider MusicSlider 0.2", "GameManager.ControlsHandling 0", "GameManager.ControlsHandling Resume");
        Assert.Equal((false, 1f, 1 / 3f, 0.2f, 0.2f), (Play.Panel(0), Time.timeScale, Play.Of<AudioSource>("Engine").volume, DataStorage.MusicVolume(), Play.Of<AudioSource>("Music").volume));
        Assert.Equal((true, false, 0), (Play.Shown("SteerLeft"), Play.Shown("Wheel"), DataStorage.SteeringSelection()));
        Play.Act("GameManager.ControlsHandling Game1");
        Assert.EndsWith("game1", Application.opened_url);
    }

    [Fact]
    public void PauseMenuLinksAndScenes()
    {
        Play.Match(level: 3);
        Play.DefeatAll();
        Play.Act("wait 2", "GameManager.ControlsHandling Ad");
        // Ad closes panel 7 and opens the store page.
        Assert.Equal((false, "https://play.google.com/store/apps/details?id=com.example.game4"), (Play.Panel(7), Application.opened_url));
        Play.Act("GameManager.ControlsHandling Next");
        // Next loads scene 3, which moves on to the match scene 4 a frame later (see
        // LoadingHidesTheBannerAndLoadsTheMatch), and sets level 4 as current.
        Assert.Equal((3, 4), (Application.loadedLevel, DataStorage.current_level));
        Play.Act("wait 0.05", "GameManager.ControlsHandling Restart");
        Assert.Equal((4, false), (Application.loadedLevel, Play.Panel(4)));
        Play.Act("GameManager.ControlsHandling Home");
        Assert.Equal(0, Application.loadedLevel);
    }

    /// <summary>
    /// On level n the medals drop to 2 at 30(n+1) s and to 1 at 60(n+1) s.
    /// </summary>
    [Fact]
    public void MedalsDropWithTime()
    {
        Play.Match(level: 1);
        Play.Act("wait 59.9");
        Assert.True(Play.Shown("Medal2"));
        Play.Act("wait 0.2");
        Assert.Equal((false, true), (Play.Shown("Medal2"), Play.Shown("Medal1")));
        Play.Act("wait 59.9");
        Assert.False(Play.Shown("Medal1"));
        Play.DefeatAll();
        Assert.Equal(("02:00", true, false), (Play.Of<Text>("EndTime").text, Play.Shown("EndMedal0"), Play.Shown("EndMedal1")));
    }

    [Fact]
    public void SceneryMoves()
    {
        Play.Match();
        float sea = Play.Get("Sea").transform.position.z;
        Play.Act("wait 1");
        // The sea moves 4 units along z per second, and the water texture scrolls at half the
        // elapsed time along x.
        Assert.Equal(sea + 4, Play.Get("Sea").transform.position.z, 2);
        Assert.Equal(Time.time / 2, Play.Of<Renderer>("Water").material.mainTextureOffset.x, 2);
        Play.Act("wait 29.1");
        // By 30.1 s the sea faces back along -z.
        Assert.Equal(-1, Play.Get("Sea").transform.forward.z, 2);
        // Holding Up for 1 s puts FreeObject at z = 10; holding Right for 1 s turns it by 50°,
        // read back as sin 50° ≈ 0.77.
        Play.Act("key UpArrow 1", "key RightArrow 1");
        Assert.Equal(10, Play.Get("FreeObject").transform.position.z, 2);
        Assert.Equal(System.Math.Sin(50 * System.Math.PI / 180), Yaw("FreeObject"), 2);
    }

    [Fact]
    public void MarkersFaceTheCarsAndStuckCarsAreSentAtThePlayer()
    {
        Play.Match();
        Play.Act("wait 0.05");
        // After one frame Marker2 faces +x.
        Assert.Equal(1, Yaw("Marker2"), 2);
        // Once car 0 is destroyed, Marker0 faces -z and Marker3 is hidden.
        Play.Act("ram 0 100 0", "wait 0.05");
        Assert.Equal((-1f, false), (Play.Get("Marker0").transform.forward.z, Play.Shown("Marker3")));
        // Freeing car 2 clears its stuck flag and retargets it at the player.
        Play.Act("stuck 2");
        var driver = Play.Of<UnityStandardAssets.Vehicles.Car.CarAIControl>("AICar2");
        Assert.Equal((false, "Player"), (driver.is_stuck, driver.target.gameObject.name));
    }
}
