/*
 * Fills Engine.scenes: each builder, indexed by build number, creates one scene's objects with the
 * fields its scripts read already set, and the engine's Settle then runs Awake and Start on them.
 * Obj and Add make a named object, optionally under a parent, inactive or tagged; Art, Sound and
 * Sources make named assets and audio objects. The match builder puts the game manager, sound,
 * time, health, control, wheel and video scripts on one EventHandling object, builds the player
 * and four AI cars, and gives player and enemies the same damage table. Child order is kept
 * wherever scripts read children by index.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using EVP;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// Builds the five scenes by build index the way the editor's inspector would: only the objects,
/// children, tags and field values that the scripts read, children in the order of their GetChild
/// indexes. Art and sounds are placeholders named after what they show.
/// </summary>
public static class Scenes {

    /// <summary>
    /// The index is the build number LoadLevel takes: 0 main menu, 1 mode selection, 2 level
    /// selection, 3 loading, 4 match.
    /// </summary>
    public static readonly Action[] all = { MainMenuScene, ModeSelectionScene, LevelSelectionScene, LoadingScene, MatchScene };

    /// <summary>
    /// The damage ratio of each level, for the player and the AI cars alike.
    /// </summary>
    static readonly int[] damage = { 100, 90, 80, 70, 60, 50, 45, 40, 35, 30 };

    #region helpers
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var game_object = new GameObject(name) { tag = tag };
        game_object.SetActive(active);
        // A null parent leaves the object at the root.
        game_object.transform.SetParent(parent?.transform);
        return game_object;
    }

    /// <summary>
    /// Each call makes a new object holding just that component.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    static Sprite[] Arts(string name, int count, string suffix = "")
    {
        // The index goes before the suffix: Arts("style", 3, "_pressed") gives style0_pressed,
        // style1_pressed and style2_pressed.
        return Enumerable.Range(0, count).Select(i => Art(name + i + suffix)).ToArray();
    }

    static AudioClip Sound(string name)
    {
        return new AudioClip { name = name };
    }

    static AudioSource[] Sources(params string[] names)
    {
        // Each source sits on its own root object; order gives the index the scripts use, music
        // first.
        return names.Select(n => Add<AudioSource>(n)).ToArray();
    }

    static Slider Slide(string name, GameObject parent, Action changed)
    {
        var slider = Add<Slider>(name, parent);
        // Stored as the slider's callback, which Program's slider action invokes after setting the
        // value.
        slider.onValueChanged = changed;
        return slider;
    }
    #endregion

    #region menus
    static void MainMenuScene()
    {
        var menu = Add<MainMenu>("MainMenu");
        var prefab = new GameObject("DataStorage");
        prefab.AddComponent<DataStorage>();
        // Engine.Prefab takes the object out of the scene list, so its Awake only runs for an
        // instance made from it.
        menu.data_storage = Engine.Prefab(prefab);
        // Both dialogues start hidden; settings is index 0, and its style buttons and sliders sit
        // under it so they hide with it.
        menu.dialogues = new[] { Obj("SettingsDialog", null, false), Obj("ExitDialog", null, false) };
        // One button per steering style, with unpressed and pressed art at the same index.
        menu.setting_btns = Enumerable.Range(0, 3).Select(i => Add<Image>("Style" + i, menu.dialogues[0]).gameObject).ToArray();
        menu.setting_btn_unpressed = Arts("style", 3);
        menu.setting_btn_pressed = Arts("style", 3, "_pressed");
        menu.audio_source = Sources("Music", "Sound");
        menu.button_clip = Sound("button");
        menu.remove_ad_btn = Obj("RemoveAds");
        menu.music_slider = Slide("MusicSlider", menu.dialogues[0], menu.MusicVolume);
        menu.sound_slider = Slide("SoundSlider", menu.dialogues[0], menu.Soundvolume);
    }

    static void ModeSelectionScene()
    {
        var modes = Add<ModeSelection>("ModeSelection");
        modes.underwater = Add<Image>("Underwater", modes.gameObject);
        modes.underwater_images = new[] { Art("underwater"), Art("underwater_pressed") };
        modes.whirlpool = Add<Image>("Whirlpool", modes.gameObject);
        modes.whirlpool_images = new[] { Art("whirlpool"), Art("whirlpool_pressed") };
        modes.audio_source = Sources("Music", "Sound");
        modes.button_clip = Sound("button");
    }

    /// <summary>
    /// Each level box has the level number as child 0 and the lock overlay as child 1.
    /// </summary>
    static void LevelSelectionScene()
    {
        var levels = Add<LevelSelection>("LevelSelection");
        levels.levels = new GameObject[3];
        for (int box = 0; box < 3; box++)
        {
            levels.levels[box] = Add<Image>("Box" + box, levels.gameObject).gameObject;
            Add<Image>("Number", levels.levels[box]);
            Obj("Lock", levels.levels[box]);
        }
        // Ten entries each, one per level index, matching the ten ratios in the damage table.
        levels.level_text = Arts("number", 10);
        levels.pressed_level = Arts("level", 10, "_pressed");
        levels.unpressed_level = Arts("level", 10);
        levels.lock_dialogue = Obj("LockDialog", null, false);
        levels.level_move_btn = new[] { Obj("NextArrow"), Obj("BackArrow") };
        levels.mode = Add<Image>("Mode", levels.gameObject);
        // Indexed like DataStorage.current_mode: 0 underwater, 1 whirlpool.
        levels.mode_option = new[] { Art("underwater"), Art("whirlpool") };
        levels.audio_source = Sources("Music", "Sound");
        levels.button_clip = Sound("button");
    }

    static void LoadingScene()
    {
        // global:: is needed because this method's own name hides the script type of the same
        // name.
        Obj("Loading").AddComponent<global::LoadingScene>();
    }
    #endregion

    #region match
    static void MatchScene()
    {
        // Sharing one object lets these scripts reach each other with GetComponent, and
        // EnemyHealth finds the game manager by this name.
        var events = Obj("EventHandling");
        var manager = events.AddComponent<GameManager>();
        var sounds = events.AddComponent<SoundManager>();
        var time = events.AddComponent<TimeSystem>();
        var health = events.AddComponent<PlayerHealth>();
        var control = events.AddComponent<VehicleControl>();
        events.AddComponent<SteeringWheel>();
        events.AddComponent<RewardedVideoHandler>();

        // The player car: child 0 hides at a quarter health.
        var player = Obj("Player", null, true, "Player");
        player.AddComponent<Rigidbody>();
        var vehicle = player.AddComponent<VehicleController>();
        player.AddComponent<VehicleStandardInput>();
        player.AddComponent<RigidbodyPause>();
        player.AddComponent<HealthHandling>();
        var rider = player.AddComponent<PlayerCollisionAnimation>();
        Obj("Bumper", player);
        // Body is child 1 and holds the renderer whose material PlayerHandling swaps among the
        // paints.
        var body = Obj("Body", player);
        body.AddComponent<Renderer>();
        rider.character_anim = Add<Animation>("Rider", player);
        rider.vc = vehicle;

        var handling = Add<PlayerHandling>("PlayerHandling");
        handling.body_materials = Enumerable.Range(0, 7).Select(i => new Material { name = "paint" + i }).ToArray();
        handling.body = body;
        handling.player = player;
        handling.player_positions = new[] { Obj("Spawn0"), Obj("Spawn1") };
        // The second spawn sits 5 units behind the first, at the origin.
        handling.player_positions[1].transform.position = new Vector3(0, 0, -5);
        // Both arenas start hidden; only the whirlpool one turns.
        handling.arena = new[] { Obj("UnderwaterArena", null, false), Obj("WhirlpoolArena", null, false) };
        handling.arena[1].AddComponent<RotateArena>();

        // The screen: timer, medals, health bar, controls and the eight dialogues.
        var hud = Obj("HUD");
        time.timer = Add<Text>("Timer", hud);
        time.game_play_medals = Enumerable.Range(0, 3).Select(i => Obj("Medal" + i, hud)).ToArray();
        health.health_bar = Add<Image>("HealthBar", hud);
        time.game_over_time = Add<Text>("EndTime", hud);
        // The end-of-level medals start hidden; the in-play medals start shown.
        time.level_complete_medals = Enumerable.Range(0, 3).Select(i => Obj("EndMedal" + i, hud, false)).ToArray();
        manager.generic_controls = Obj("GenericControls", hud);
        // Repair is child 0 of the generic controls and starts hidden.
        Obj("Repair", manager.generic_controls, false);
        manager.vehicle_controls = Obj("VehicleControls", hud);
        foreach (var name in new[] { "Pedals", "Reset", "SteerLeft", "SteerRight", "Wheel", "TiltButtons" })
        {
            Obj(name, manager.vehicle_controls);
        }
        manager.dialogues = Obj("Dialogues");
        // Children take the order of these names: Pause 0, VideoOffer 1, NoVideo 2, Fail 3, Win 4,
        // the number EnemyHealth passes to ActivePanel when the last car leaves.
        foreach (var name in new[] { "Pause", "VideoOffer", "NoVideo", "Fail", "Win", "RatePrompt", "FinalWin", "CrossPromo" })
        {
            Obj(name, manager.dialogues, false);
        }
        // Child 0 is Pause, so the pause style buttons and volume sliders live inside it.
        var pause = manager.dialogues.transform.GetChild(0).gameObject;
        manager.pause_btns = Enumerable.Range(0, 3).Select(i => Add<Image>("Style" + i, pause).gameObject).ToArray();
        manager.pause_btn_unpressed = Arts("style", 3);
        manager.pause_btn_pressed = Arts("style", 3, "_pressed");
        manager.vehicle_control = control;
        sounds.music_slider = Slide("MusicSlider", pause, sounds.MusicVolume);
        sounds.sound_slider = Slide("SoundSlider", pause, sounds.Soundvolume);
        // Music is 0, sound 1 and engine 2, the one VehicleControl gets below.
        sounds.audio_source = Sources("Music", "Sound", "Engine");
        // The clip order is the index the sound manager is given.
        sounds.clips = new[] { "button", "pickup", "fail", "complete", "collision", "alert" }.Select(Sound).ToArray();
        control.audio_source = sounds.audio_source[2];
        // The same array as the enemies', so a change to one ratio changes both sides.
        health.damage = damage;
        // Both pickups start hidden and tagged, so Program's pickup finds whichever is active;
        // each gets a collider to pass to OnTriggerEnter.
        health.health_pickup = new[] { Obj("UnderwaterPickup", null, false, "HealthPickup"), Obj("WhirlpoolPickup", null, false, "HealthPickup") };
        foreach (var pickup in health.health_pickup)
        {
            pickup.AddComponent<Collider>();
        }

        // Four AI cars around the spawn points: ahead, behind, right and left. Each root drives;
        // its tagged child takes the hits, with the health as its child 1; marker i aims at car i.
        var targets = Add<TargetsHandling>("TargetsHandling");
        var places = new[] { new Vector3(0, 0, 20), new Vector3(0, 0, -20), new Vector3(20, 0, 0), new Vector3(-20, 0, 0) };
        for (int i = 0; i < 4; i++)
        {
            var ai_car = Obj("AICar" + i);
            ai_car.AddComponent<CarAIControl>();
            var car = Obj("Car", ai_car, true, "AICar");
            // Positions go on the tagged child, which Program's ram reads, not on the driving
            // root.
            car.transform.position = places[i];
            car.AddComponent<Rigidbody>();
            car.AddComponent<Collider>();
            Obj("Body", car);
            var enemy = Add<EnemyHealth>("Health", car);
            // The bar is an Image on the same object as the health script and starts full.
            enemy.health_bar = enemy.gameObject.AddComponent<Image>();
            enemy.damage = damage;
            Add<PlayerTarget>("Marker" + i, targets.gameObject).target = car.transform;
        }
        // Found by name when Program sends it the stuck car's trigger.
        Add<ResetTarget>("ResetTarget");

        var sea = Add<SeaMove>("Sea");
        sea.angle = Vector3.forward;
        sea.reverse_move_angle = new Vector3(0, 180, 0);
        var water = Obj("Water");
        water.AddComponent<Renderer>().material = new Material { name = "water" };
        water.AddComponent<Water>();
        Add<Move>("FreeObject");
    }
    #endregion
}
