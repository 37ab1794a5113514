using System.Linq;
using UnityEngine;
using Xunit;

// The engine keeps static state: one test at a time, each from a fresh engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the start as a player does and reads what the screen holds.
/// </summary>
static class Play {

    public static void Boot(bool android = false, params string[] lines)
    {
        Program.Boot(android);
        Act(lines);
    }

    public static void Act(params string[] lines)
    {
        foreach (var line in lines)
        {
            Program.Act(line);
        }
    }

    /// <summary>
    /// From the menu through mode and level selection and the loading scene into a running match,
    /// with the level saved as the highest unlocked one, so level selection picks it.
    /// </summary>
    public static void Match(int mode = 0, int level = 0, bool android = false, int style = 0)
    {
        Boot(android);
        PlayerPrefs.SetInt(mode == 0 ? "UnderWaterLevel" : "WhirlPoolLevel", level);
        PlayerPrefs.SetInt("SteeringSelection", style);
        Act("MainMenu.ControlsHandling Play", "ModeSelection.ModeSelect " + mode, "ModeSelection.ControlsHandling Select",
            "LevelSelection.ControlsHandling Select", "wait 0.1");
    }

    /// <summary>
    /// Rams each AI car hard enough to take it out of the match, which wins the level.
    /// </summary>
    public static void DefeatAll()
    {
        Act("ram 0 100 0", "ram 1 100 0", "ram 2 100 0", "ram 3 100 0");
    }

    public static GameObject Get(string name)
    {
        return GameObject.Find(name);
    }

    public static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    public static T Of<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static string Sprite(string name)
    {
        return Of<UnityEngine.UI.Image>(name).sprite.name;
    }

    /// <summary>
    /// Child 1 of a level box is its lock overlay.
    /// </summary>
    public static bool Locked(string box)
    {
        return Get(box).transform.GetChild(1).gameObject.activeSelf;
    }

    public static bool Panel(int index)
    {
        return Get("Dialogues").transform.GetChild(index).gameObject.activeSelf;
    }
}
