/*
 * Checks the menu scenes: the main menu, mode selection, level selection and the loading step into
 * a match. Each test boots with Play.Boot, optionally running steps at once, then drives buttons
 * through Play.Act strings. Results are read from sprites, shown objects, saved PlayerPrefs
 * through DataStorage, and recorded ad and URL state. Scene numbers seen are 0 for the menu, 2 for
 * level selection, 3 for loading and 4 for the match. Prefs written after boot take effect only
 * when a scene that reads them loads again, which BackToMenu provides.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests {

    static void BackToMenu()
    {
        // Leaving and re-entering the main menu reloads it, so it rereads prefs written after the
        // boot.
        Play.Act("MainMenu.ControlsHandling Play", "ModeSelection.ControlsHandling Back");
    }

    [Fact]
    public void MainMenuOpensWithAdsOffThenOnAndSavedSettings()
    {
        // With AdsCriteria not yet set, a fresh boot shows no banner and no interstitial.
        Play.Boot();
        Assert.False(MoPubAds.banner_shown);
        Assert.Empty(MoPubAds.shown);
        PlayerPrefs.SetInt("AdsCriteria", 1);
        PlayerPrefs.SetFloat("MusicVolume", 0.4f);
        PlayerPrefs.SetInt("SteeringSelection", 2);
        BackToMenu();
        Assert.True(MoPubAds.banner_shown);
        // The start interstitial appears twice after the reload, and the kept DataStorage object
        // is not duplicated.
        Assert.Equal(2, MoPubAds.shown.Count(id => id == MoPubAds._interstitialOnStartId));
        Assert.Single(Engine.Live(), g => g.GetComponent<DataStorage>() != null);
        var menu = Play.Of<MainMenu>("MainMenu");
        Assert.Equal((0.4f, 0.4f), (menu.music_slider.value, Play.Of<AudioSource>("Music").volume));
        Assert.Equal("style2_pressed", menu.setting_btns[2].GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void SettingsSaveVolumesAndStyle()
    {
        // Moving the sliders saves the music and sound volumes and applies them to their sources;
        // style 1 swaps which button shows a pressed sprite.
        Play.Boot(false, "MainMenu.ControlsHandling Setting", "slider MusicSlider 0.3", "slider SoundSlider 0.6", "MainMenu.ControlsHandling 1");
        Assert.Equal((0.3f, 0.6f), (DataStorage.MusicVolume(), DataStorage.SoundVolume()));
        Assert.Equal((0.3f, 0.6f), (Play.Of<AudioSource>("Music").volume, Play.Of<AudioSource>("Sound").volume));
        Assert.Equal((1, "style0", "style1_pressed"), (DataStorage.SteeringSelection(), Play.Sprite("Style0"), Play.Sprite("Style1")));
        Play.Act("MainMenu.ControlsHandling Cancel");
        Assert.False(Play.Shown("SettingsDialog"));
    }

    [Fact]
    public void LinksExitAndRemoveAds()
    {
        Play.Boot(false, "MainMenu.ControlsHandling Rate");
        Assert.EndsWith("com.example.cararena", Application.opened_url);
        Play.Act("MainMenu.ControlsHandling MoreApp");
        Assert.Contains("developer", Application.opened_url);
        Play.Act("MainMenu.ControlsHandling Game2");
        Assert.EndsWith("game2", Application.opened_url);
        Play.Act("MainMenu.ControlsHandling Exit");
        Assert.True(Play.Shown("ExitDialog"));
        // Opening the exit dialog adds no interstitial beyond the one shown at start.
        Assert.Equal(new[] { MoPubAds._interstitialOnStartId }, MoPubAds.shown);
        Play.Act("MainMenu.ControlsHandling Quit");
        Assert.True(Application.quit_asked);
        // Setting RemoveAds hides the button within a frame, without a reload.
        PlayerPrefs.SetInt("RemoveAds", 1);
        Play.Act("wait 0.05");
        Assert.False(Play.Shown("RemoveAds"));
    }

    [Fact]
    public void ModeSelectionPicksAndMoves()
    {
        Play.Boot(false, "MainMenu.ControlsHandling Play");
        // Underwater is the default mode; ModeSelect 1 swaps the pressed sprite and sets
        // current_mode to 1.
        Assert.Equal(("underwater_pressed", "whirlpool"), (Play.Sprite("Underwater"), Play.Sprite("Whirlpool")));
        Play.Act("ModeSelection.ModeSelect 1");
        Assert.Equal(("underwater", "whirlpool_pressed", 1), (Play.Sprite("Underwater"), Play.Sprite("Whirlpool"), DataStorage.current_mode));
        Play.Act("ModeSelection.ControlsHandling Select");
        Assert.Equal((2, "whirlpool"), (Application.loadedLevel, Play.Sprite("Mode")));
        Play.Act("LevelSelection.ControlsHandling Back", "ModeSelection.ControlsHandling Back");
        Assert.Equal(0, Application.loadedLevel);
    }

    /// <summary>
    /// Each highlight branch: the right, middle and left box, and level 9 alone on the last page.
    /// </summary>
    [Theory]
    [InlineData(2, 0, "Box2")]
    [InlineData(4, 3, "Box1")]
    [InlineData(6, 6, "Box0")]
    [InlineData(9, 9, "Box1")]
    public void LevelSelectionOpensOnTheHighestUnlocked(int unlocked, int first_shown, string box)
    {
        Play.Boot();
        PlayerPrefs.SetInt("UnderWaterLevel", unlocked);
        Play.Act("MainMenu.ControlsHandling Play", "ModeSelection.ControlsHandling Select");
        Assert.Equal("level" + unlocked + "_pressed", Play.Sprite(box));
        // On level 9's page the level is at index 1 of levels, so its number image is read there.
        Assert.Equal("number" + first_shown, Play.Of<LevelSelection>("LevelSelection").levels[first_shown == 9 ? 1 : 0].transform.GetChild(0).GetComponent<Image>().sprite.name);
        Assert.Equal((unlocked > 2, unlocked < 9), (Play.Shown("BackArrow"), Play.Shown("NextArrow")));
        Assert.Equal(unlocked == 9 ? 1 : 3, Engine.Live().Count(g => g.name.StartsWith("Box")));
    }

    [Fact]
    public void LevelSelectionPagesLocksAndSelects()
    {
        Play.Boot();
        PlayerPrefs.SetInt("UnderWaterLevel", 4);
        // From the page of levels 3 to 5, two steps forward reach level 9, which is locked because
        // only 4 is unlocked, and no next arrow shows.
        Play.Act("MainMenu.ControlsHandling Play", "ModeSelection.ControlsHandling Select", "LevelSelection.Nextlevels", "LevelSelection.Nextlevels");
        Assert.Equal(("level9", false, true), (Play.Sprite("Box1"), Play.Shown("NextArrow"), Play.Locked("Box1")));
        Play.Act("LevelSelection.Prevlevels", "LevelSelection.Prevlevels");
        Assert.Equal(("level3", "level5"), (Play.Sprite("Box0"), Play.Sprite("Box2")));
        Assert.Equal((false, true), (Play.Locked("Box0"), Play.Locked("Box2")));
        Play.Act("LevelSelection.Prevlevels");
        Assert.False(Play.Shown("BackArrow"));
        // LevelSelect 0 here brings up the lock dialog; Ok closes it, and LevelSelect 2 then
        // Select sets level 3 and loads scene 3.
        Play.Act("LevelSelection.Nextlevels", "LevelSelection.LevelSelect 0");
        Assert.True(Play.Shown("LockDialog"));
        Play.Act("LevelSelection.ControlsHandling Ok", "LevelSelection.LevelSelect 2", "LevelSelection.ControlsHandling Select");
        Assert.Equal((false, 3, 3), (Play.Shown("LockDialog"), DataStorage.current_level, Application.loadedLevel));
    }

    [Fact]
    public void LoadingHidesTheBannerAndLoadsTheMatch()
    {
        Play.Boot();
        PlayerPrefs.SetInt("AdsCriteria", 1);
        BackToMenu();
        Play.Act("MainMenu.ControlsHandling Play", "ModeSelection.ControlsHandling Select", "LevelSelection.ControlsHandling Select");
        // Selecting a level loads scene 3 with the banner hidden, and one frame later the match
        // scene 4.
        Assert.Equal((3, false), (Application.loadedLevel, MoPubAds.banner_shown));
        Play.Act("wait 0.05");
        Assert.Equal(4, Application.loadedLevel);
    }

    [Fact]
    public void ProgressIsKeptAcrossScenes()
    {
        // Music 0.5 and style 1 chosen in the menu carry into the match, where style 1 shows the
        // tilt buttons.
        Play.Boot(false, "MainMenu.ControlsHandling Setting", "slider MusicSlider 0.5", "MainMenu.ControlsHandling 1", "MainMenu.ControlsHandling Play",
            "ModeSelection.ControlsHandling Select", "LevelSelection.ControlsHandling Select", "wait 0.05");
        Assert.Equal((0.5f, 0.5f), (Play.Of<SoundManager>("EventHandling").music_slider.value, Play.Of<AudioSource>("Music").volume));
        Assert.True(Play.Shown("TiltButtons"));
        Play.DefeatAll();
        // Winning level 0 unlocks level 1, so Box1 shows it pressed and unlocked, and Rate on the
        // end screen saves a rating of 1.
        Play.Act("wait 2", "GameManager.ControlsHandling Rate", "GameManager.ControlsHandling Home",
            "MainMenu.ControlsHandling Play", "ModeSelection.ControlsHandling Select");
        Assert.Equal(("level1_pressed", false), (Play.Sprite("Box1"), Play.Locked("Box1")));
        Assert.Equal(1, DataStorage.Rating());
    }
}
