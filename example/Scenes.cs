using System.Collections.Generic;
using System.Linq;
using calvolor.services;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of the build: the scene list ("Level 1" to "Level 24" from build index 5), and
/// the objects of each scene with their serialized fields, as the editor sets them up. Art is a
/// blank placeholder; clips are silent placeholders of a minute.
/// </summary>
public static class Scenes
{
    public static readonly string[] List = new[] { "Loading", "ChoseLevel", "Stats", "Menu", "FinalScene" }
        .Concat(Enumerable.Range(1, 24).Select(i => "Level " + i)).ToArray();

    public static void Build(string name)
    {
        if (name == "Loading") Loading();
        else if (name == "Menu") Menu();
        else if (name == "ChoseLevel") ChoseLevel();
        else if (name == "Stats") Stats();
        else if (name == "FinalScene") new GameObject("FinalScene").AddComponent<FinalScene>();
        else if (name.StartsWith("Level ")) Level();
    }

    public static void Loading()
    {
        Services();
        Host.Set(new GameObject("Loading").AddComponent<Loading>(), "_time", 2f);
    }

    /// <summary>The ServiceManager with its services as children, inactive until it wakes them.</summary>
    public static ServiceManager Services()
    {
        var manager = new GameObject("ServiceManager").AddComponent<ServiceManager>();
        Host.Set(Service<AudioService>(manager), "_soundtracks", Clips("Level track", 5),
            "_soundtracksSpec", Clips("Special track", 4), "_clips", Clips("Sound", 2));
        Service<ConfigurationService>(manager);
        return manager;
    }

    private static T Service<T>(ServiceManager manager) where T : Service
    {
        var go = new GameObject(typeof(T).Name);
        go.transform.SetParent(manager.transform);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    public static List<AudioClip> Clips(string name, int count) =>
        Enumerable.Range(0, count).Select(i => AudioClip.Create(name + " " + i, 44100 * 60, 2, 44100, false)).ToList();

    /// <summary>Panel 0 main, 1 settings, 2 quit confirmation; image 0 the music icon, 1 the sound icon.</summary>
    public static Controller_Menu Menu()
    {
        new GameObject("Model") { tag = "Model" }.AddComponent<Model>();
        View view = ModelView(Objects("Main panel", "Settings panel", "Quit panel"), Objects("Music icon", "Sound icon"));
        var controller = new GameObject("Controller_Menu").AddComponent<Controller_Menu>();
        return Host.Set(controller, "_modelTag", "Model", "_viewTag", "View",
            "_musicSlider", Slider("Music"), "_soundSlider", Slider("Sound"), "_sensSlider", Slider("Sensitivity"),
            "_OffAudio", new Sprite { name = "OffAudio" }, "_OnAudio", new Sprite { name = "OnAudio" });
    }

    private static readonly string[] ChoseLevelSprites = { "_backgroundTavern", "_backgroundBarracks", "_backgroundCastle",
        "_bg_img_tavern1", "_bg_img_barracks1", "_bg_img_castle1", "_completedImage", "_closedImage", "_openImage" };

    /// <summary>Panels 0 main, 1 tavern, 2 barracks, 3 castle, 4 loading; an icon a level.</summary>
    public static Controller_ChoseLevel ChoseLevel()
    {
        new GameObject("Model") { tag = "Model" }.AddComponent<Model>();
        ModelView(Objects("Main", "Tavern", "Barracks", "Castle", "Loading"),
            Enumerable.Range(1, 24).Select(i => new GameObject("Level " + i + " icon")).ToList());
        foreach (string district in new[] { "Tavern", "Barracks", "Castle" })
            new GameObject(district + " button") { tag = district + "Button" };
        new GameObject("Background") { tag = "Background" }.AddComponent<Image>();
        var controller = Host.Set(new GameObject("Controller_ChoseLevel").AddComponent<Controller_ChoseLevel>(),
            "_modelTag", "Model", "_viewTag", "View", "_areaButton", Objects("Tavern area", "Barracks area", "Castle area"),
            "_backText", Text("Back"), "_nextText", Text("Next"),
            "_backImg", new GameObject("Back image").AddComponent<Image>(), "_nextImg", new GameObject("Next image").AddComponent<Image>());
        foreach (string sprite in ChoseLevelSprites)
            Host.Set(controller, sprite, new Sprite { name = sprite });
        return controller;
    }

    /// <summary>The Stats screen: the upgrade panel shown, the skins hidden, four bars a stat.</summary>
    public static StatsControl Stats() => Host.Set(new GameObject("StatsControl").AddComponent<StatsControl>(),
        "panel_stats", new GameObject("Stats panel"), "panel_skins", Panel("Skins panel"), "objs", Panel("Skins"),
        "text_stamina", Text("Stamina"), "text_accel_mult", Text("Accel"), "text_jump", Text("Jump"), "text_points", Text("Points"),
        "up_stamina_btn", Button("Up stamina"), "up_accel_mult_btn", Button("Up accel"), "up_jump_btn", Button("Up jump"),
        "stamina_bars", Bars(), "accel_mult_bars", Bars(), "jump_bars", Bars(), "filled_color", Color.green);

    private static Button Button(string name) => new GameObject(name).AddComponent<Button>();
    private static Image[] Bars() => Enumerable.Range(0, 4).Select(i => new GameObject("Bar " + i).AddComponent<Image>()).ToArray();

    /// <summary>A level as its pause and outcome need it: the level UI, the pause menu (panel 0 the
    /// game, 1 pause, 2 settings; image 0 the music icon, 1 the sound icon) and the rat at the
    /// origin. The objective is the level's own.</summary>
    public static void Level()
    {
        // The floor the jump's ground check finds under the rat.
        var floor = new GameObject("Floor").AddComponent<BoxCollider>().transform;
        floor.position = new Vector3(0, -1, 0);
        floor.localScale = new Vector3(100, 1, 100);
        LevelUI();
        new GameObject("Model") { tag = "Model" }.AddComponent<Model>();
        ModelView(Objects("Game", "Pause", "Settings"), Objects("Music icon", "Sound icon"));
        Host.Set(new GameObject("Controller_In_Game").AddComponent<Controller_In_Game>(), "_modelTag", "Model", "_viewTag", "View",
            "_musicSlider", Slider("Music"), "_soundSlider", Slider("Sound"),
            "_OffAudio", new Sprite { name = "OffAudio" }, "_OnAudio", new Sprite { name = "OnAudio" });
        Rat();
    }

    public static LevelUI LevelUI() => Host.Set(new GameObject("LevelUI").AddComponent<LevelUI>(),
        "_panelPause", Panel("Pause panel"), "_panelLose", Panel("Lose panel"), "_panelWin", Panel("Win panel"),
        "text_win", Text("Win text"), "text_lose", Text("Lose text"),
        "_panel_quest", Panel("Quest panel"), "_panel_pause_quest", Panel("Pause quest panel"));

    /// <summary>The rat as a level has it: body, control, sprint with its bar (empty at the start)
    /// and button, and the orbit camera as its child.</summary>
    public static Rat Rat()
    {
        // On its own layer, which the jump's ground ray leaves out.
        var rat = new GameObject("Rat") { layer = 8 };
        rat.AddComponent<BoxCollider>();
        rat.AddComponent<Animator>();
        var model = new GameObject("Rat model");
        model.transform.SetParent(rat.transform);
        Host.Set(rat.AddComponent<PlayerControlTPS>(), "_rotate", model.transform);
        var accel = rat.AddComponent<Accelerator>();
        accel.accel_line = new GameObject("Sprint bar").AddComponent<Image>();
        accel.accel_line.transform.localScale = new Vector3(0, 1, 1);
        accel.accel_button = Button("Sprint button");
        var camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.transform.SetParent(rat.transform);
        camera.AddComponent<Camera>();
        Host.Set(camera.AddComponent<OrbitCamera>(), "speed", 10f,
            "_accel_offset", new Vector3(0, 2, -6), "_eat_offset", new Vector3(0, 1, 2));
        return rat.GetComponent<Rat>();
    }

    /// <summary>A View tagged "View" over the given panels and images (each image with an Image).</summary>
    public static View ModelView(List<GameObject> panels, List<GameObject> images)
    {
        foreach (GameObject image in images) image.AddComponent<Image>();
        var view = new GameObject("View") { tag = "View" }.AddComponent<View>();
        return Host.Set(view, "_panels", panels, "_buttons", new List<GameObject>(), "_images", images,
            "_texts", new List<GameObject>());
    }

    public static List<GameObject> Objects(params string[] names) => names.Select(n => new GameObject(n)).ToList();

    public static Slider Slider(string name) => new GameObject(name).AddComponent<Slider>();

    public static Text Text(string name) => new GameObject(name).AddComponent<Text>();

    public static GameObject Panel(string name)
    {
        var panel = new GameObject(name);
        panel.SetActive(false);
        return panel;
    }
}
