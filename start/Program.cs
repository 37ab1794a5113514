/*
 * Drives the game from standard input. Main boots a fresh engine on scene 0, then reads one action
 * a line, hands it to Act and writes what comes back; a failing action prints a "cannot" line and
 * the loop goes on. Act either sets input state (held keys, tilt, wheel angle), sets velocities
 * and sends collision or trigger messages directly, or calls a named script method through Press.
 * An action that gets past the switch ends with Engine.Settle, so a level load it asked for takes
 * effect before the next line. Wait and key advance time in fixed frames through Run; show prints
 * the scene tree, prefs, ads and exits.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using EVP;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// The start: Unity's part. It builds the scenes, loads scene 0 and takes a player's actions, one
/// a line, running fixed frames when asked to wait. The argument android makes the on-screen
/// controls drive the car.
/// </summary>
public static class Program {

    public static void Main(string[] args)
    {
        // The android argument only sets Application.platform; any other arguments boot as the
        // desktop player.
        Boot(args.Contains("android"));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Console.Write(Act(line));
            }
            catch (Exception e)
            {
                // A method called through reflection throws its error wrapped in an outer
                // exception, so the inner message is the one printed.
                Console.WriteLine("cannot: " + line + ": " + (e.InnerException ?? e).Message);
            }
        }
    }

    /// <summary>
    /// A fresh engine, empty prefs and no ads, on scene 0.
    /// </summary>
    public static void Boot(bool android)
    {
        Engine.Reset();
        // Engine.Reset does not touch the ad records or DataStorage's statics, so they are cleared
        // here by hand.
        MoPubAds.banner_shown = false;
        MoPubAds.loaded.Clear();
        MoPubAds.shown.Clear();
        DataStorage.instance = null;
        DataStorage.current_mode = DataStorage.current_level = 0;
        DataStorage.arena_rotate = false;
        Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
        Engine.scenes = Scenes.all;
        // LoadLevel only marks scene 0 as pending; Settle builds it and runs its Awake and Start.
        Application.LoadLevel(0);
        Engine.Settle();
    }

    #region actions
    /// <summary>
    /// Does one action and returns what it prints.
    /// </summary>
    public static string Act(string line)
    {
        // Extra spaces are dropped, and a blank line returns at once without settling.
        var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0)
        {
            return "";
        }
        // Null outside the match scene, so ram and pickup only work there.
        var player = GameObject.FindGameObjectWithTag("Player");
        switch (word[0])
        {
            case "show":
                return Show();
            case "wait":
                Run(Number(word[1]));
                break;
            case "key":
                // Takes exact KeyCode names; "key UpArrow 1" holds the key for 20 frames and then
                // releases it, while tilt stays until changed.
                var key = Enum.Parse<KeyCode>(word[1]);
                Input.held.Add(key);
                Run(Number(word[2]));
                Input.held.Remove(key);
                break;
            case "tilt":
                Input.acceleration = new Vector3(Number(word[1]), 0, 0);
                break;
            case "wheel":
                ((SteeringWheel)UnityEngine.Object.FindObjectOfType(typeof(SteeringWheel))).angle = Number(word[1]);
                break;
            case "slider":
                var slider = GameObject.Find(word[1]).GetComponent<Slider>();
                slider.value = Number(word[2]);
                // Setting the value does not fire the callback, so it is invoked here as a drag
                // would.
                slider.onValueChanged();
                break;
            case "ram":
                // The player drives ahead and the AI car drives at the player.
                var car = GameObject.Find("AICar" + word[1]).transform.GetChild(0);
                // The speeds are set before the message so that whatever handles the hit reads
                // them; the car is child 0 of the AICar object, the tagged one.
                player.GetComponent<Rigidbody>().velocity = player.transform.forward * Number(word[2]);
                car.GetComponent<Rigidbody>().velocity = (player.transform.position - car.position).normalized * Number(word[3]);
                // Only the player gets the collision, with the car as the other object.
                player.SendMessage("OnCollisionEnter", new Collision(car.gameObject));
                break;
            case "pickup":
                player.SendMessage("OnTriggerEnter", GameObject.FindGameObjectWithTag("HealthPickup").GetComponent<Collider>());
                break;
            case "stuck":
                var ai_car = GameObject.Find("AICar" + word[1]);
                // The flag is set first, then the reset trigger receives the car's collider as the
                // one entering.
                ai_car.GetComponent<CarAIControl>().is_stuck = true;
                GameObject.Find("ResetTarget").SendMessage("OnTriggerEnter", ai_car.transform.GetChild(0).GetComponent<Collider>());
                break;
            default:
                Press(word);
                break;
        }
        Engine.Settle();
        return "";
    }

    /// <summary>
    /// Type.Method [arg]: a button or event as the inspector wires it, on the active script of
    /// that type.
    /// </summary>
    static void Press(string[] word)
    {
        var name = word[0].Split('.');
        // "GameManager.ActivePanel 4" splits into the type and method names; the type is looked up
        // by exact name in this assembly.
        var type = typeof(Program).Assembly.GetType(name[0]) ?? throw new ArgumentException("no script " + name[0]);
        var script = UnityEngine.Object.FindObjectOfType(type) ?? throw new ArgumentException("no active " + name[0]);
        // The overload is chosen by argument count; with none matching, First throws and Main
        // prints the error.
        var method = type.GetMethods().First(m => m.Name == name[1] && m.GetParameters().Length == word.Length - 1);
        method.Invoke(script, method.GetParameters().Select((p, i) => Convert.ChangeType(word[i + 1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
    }

    static float Number(string text)
    {
        // Invariant culture, so "0.5" parses the same under any locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static void Run(float seconds)
    {
        // Frames are seconds over 0.05, rounded: wait 1 runs 20, wait 0.07 runs 1, and wait 0.025
        // rounds 0.5 to even and runs none.
        for (int frame = 0; frame < Math.Round(seconds / Engine.frame_time); frame++)
        {
            Engine.Step();
        }
    }
    #endregion

    #region show
    /// <summary>
    /// The scene, the active objects as a tree, the saved prefs, the ads, the last page opened and
    /// a quit.
    /// </summary>
    static string Show()
    {
        var text = new StringBuilder();
        text.AppendLine(string.Format(CultureInfo.InvariantCulture, "scene {0}, mode {1}, level {2}, time {3:0.##} s, time scale {4}",
            Application.loadedLevel, DataStorage.current_mode, DataStorage.current_level, Time.time, Time.timeScale));
        // Only active roots are printed, and Tree follows only active children, so hidden
        // dialogues and objects that left the match vanish from the output.
        foreach (var root in Engine.Live().Where(g => g.transform.parent == null))
        {
            Tree(root.transform, "", text);
        }
        // The prefs print in key order, as the dictionary is sorted.
        text.AppendLine("prefs: " + string.Join(", ", PlayerPrefs.saved.Select(p => p.Key + " " + p.Value)));
        text.AppendLine("banner " + (MoPubAds.banner_shown ? "shown" : "hidden") + ", interstitials shown: " + string.Join(", ", MoPubAds.shown));
        text.AppendLine("url opened: " + Application.opened_url + (Application.quit_asked ? ", quit" : ""));
        return text.ToString();
    }

    static void Tree(Transform node, string indent, StringBuilder text)
    {
        text.Append(indent).Append(node.gameObject.name);
        foreach (var component in node.gameObject.components)
        {
            text.Append(Describe(component));
        }
        text.AppendLine();
        foreach (var child in node.children.Where(c => c.gameObject.activeSelf))
        {
            Tree(child, indent + "  ", text);
        }
    }

    static string Describe(Component component)
    {
        switch (component)
        {
            // A transform prints only if it has moved off the origin or turned away from +z, which
            // keeps untouched objects to one short line.
            case Transform t when t.position.magnitude > 0.001f || Vector3.Dot(t.forward, Vector3.forward) < 0.9999f:
                return " at " + t.position + " facing " + t.forward;
            case Image image:
                // The fill prints only when the image isn't full.
                return (image.sprite != null ? " [" + image.sprite.name + "]" : "") + (image.fillAmount != 1 ? " fill " + image.fillAmount.ToString("0.##") : "");
            case Text label:
                return " \"" + label.text + "\"";
            case Slider slider:
                return " slider " + slider.value;
            case AudioSource source:
                return " volume " + source.volume.ToString("0.##") + " pitch " + source.pitch + (source.last_played != null ? " played " + source.last_played.name : "");
            case Renderer renderer:
                return " " + renderer.material?.name + (renderer.material?.mainTextureOffset.x > 0 ? " offset " + renderer.material.mainTextureOffset : "");
            case Animation animation:
                return animation.playing != null ? " playing " + animation.playing : "";
            case Rigidbody body:
                return body.isKinematic ? " kinematic" : "";
            case VehicleController vehicle:
                return " throttle " + vehicle.throttleInput + " steer " + vehicle.steerInput.ToString("0.##");
            case CarAIControl ai:
                return (ai.is_stuck ? " stuck" : "") + (ai.target != null ? " after " + ai.target.gameObject.name : "");
            // Cases match in order, so a disabled AudioSource, Animation, VehicleController or
            // CarAIControl prints its own case and never shows "off".
            case Behaviour behaviour when !behaviour.enabled:
                return " " + behaviour.GetType().Name + " off";
        }
        return "";
    }
    #endregion
}
