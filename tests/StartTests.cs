/*
 * Walks from the main menu through mode and level selection and the loading scene, checking the
 * loaded scene index after each step and the timer text in the running match.
 */
using UnityEngine;
using Xunit;

public class StartTests {

    [Fact]
    public void MenuToRunningMatch()
    {
        Play.Boot(false, "MainMenu.ControlsHandling Play");
        Assert.Equal(1, Application.loadedLevel);
        Play.Act("ModeSelection.ControlsHandling Select");
        Assert.Equal(2, Application.loadedLevel);
        Play.Act("LevelSelection.ControlsHandling Select");
        Assert.Equal(3, Application.loadedLevel);
        // The wait must outlast the loading scene, since the next assertion expects scene 4, the
        // match, to be loaded.
        Play.Act("wait 2.1");
        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal("00:02", Play.Of<UnityEngine.UI.Text>("Timer").text);
    }
}
