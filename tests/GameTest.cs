using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using calvolor.services;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine stand-in is one per process: each test starts it afresh with the build's scenes
/// (the start's, then "Level 1" to "Level 24" from build index 5) and records the log.
/// </summary>
public abstract class GameTest
{
    protected static readonly List<string> Log = new List<string>();

    static GameTest()
    {
        Application.logMessageReceived += (message, stackTrace, type) => Log.Add(message);
    }

    protected GameTest()
    {
        Host.Reset();
        Log.Clear();
        Host.SetScenes(Scenes.List.Concat(Enumerable.Range(1, 24).Select(i => "Level " + i)).ToArray());
        Host.BuildScene = Scenes.Build;
    }

    protected static string Active => SceneManager.GetActiveScene().name;
    protected static AudioSource Music => AudioService.GetInstance().GetComponent<AudioSource>();

    /// <summary>A field the editor would show, read as a player would see it on screen.</summary>
    protected static T Field<T>(object target, string name) =>
        (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    /// <summary>Plays the start as the program does: Loading, then the Menu.</summary>
    protected static Controller_Menu StartGame()
    {
        SceneManager.LoadScene(0);
        Host.Frame(0);
        Host.Run(2.1f);
        return Find<Controller_Menu>();
    }

    /// <summary>Loads the scene, built by the action, with the services Loading would have kept;
    /// the scene is built the same way each time it loads again. Runs its first frame.</summary>
    protected static void Load(string scene, Action build)
    {
        Host.BuildScene = name =>
        {
            if (!ServiceManager.GetInstance()) Scenes.Services();
            if (name == scene) build();
            else Scenes.Build(name);
        };
        SceneManager.LoadScene(scene);
        Host.Frame(0);
        Host.Frame();
    }

    /// <summary>A level: the level UI, the rat at the origin, and what the action adds.</summary>
    protected static void Level(Action build = null) => Load("Level 1", () =>
    {
        LevelUI();
        Rat();
        build?.Invoke();
    });

    protected static GameObject Panel(string name)
    {
        var panel = new GameObject(name);
        panel.SetActive(false);
        return panel;
    }

    protected static Slider Slider(string name) => UnityEngine.Object.FindObjectsOfType<Slider>().First(s => s.name == name);

    protected static Text Text(string name) => new GameObject(name).AddComponent<Text>();

    /// <summary>Status texts that pop with an ElementScaler, and their hidden check marks.</summary>
    protected static Text[] Statuses(int count) => Enumerable.Range(0, count)
        .Select(i => { Text t = Text("Status " + i); t.gameObject.AddComponent<ElementScaler>(); return t; }).ToArray();

    protected static GameObject[] Checks(int count) => Enumerable.Range(0, count).Select(i => Panel("Check " + i)).ToArray();

    protected static Collider Collider(string name, Vector3 position, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = position;
        return go.AddComponent<BoxCollider>();
    }

    /// <summary>Points in a row along x, the given spacing apart, at the given z.</summary>
    protected static Transform[] Points(int count, float spacing = 4, float z = 0) => Enumerable.Range(0, count)
        .Select(i => { Transform t = new GameObject("Point " + i).transform; t.position = new Vector3(i * spacing, 0, z); return t; }).ToArray();

    protected static Collider RatCollider => Find<Rat>().GetComponent<Collider>();

    /// <summary>Tells the pairs that they keep touching, one frame after another.</summary>
    protected static void Stay(float seconds, params (Collider, Collider)[] pairs)
    {
        for (float t = 0; t < seconds - 1e-4f; t += 0.02f)
        {
            foreach ((Collider a, Collider b) in pairs) Host.Trigger("OnTriggerStay", a, b);
            Host.Frame();
        }
    }

    protected static LevelUI LevelUI() => Host.Set(new GameObject("LevelUI").AddComponent<LevelUI>(),
        "_panelPause", Panel("Pause panel"), "_panelLose", Panel("Lose panel"), "_panelWin", Panel("Win panel"),
        "text_win", Text("Win text"), "text_lose", Text("Lose text"),
        "_panel_quest", Panel("Quest panel"), "_panel_pause_quest", Panel("Pause quest panel"));

    /// <summary>A guard with its view trigger, patrolling two points 4 apart from where it stands.</summary>
    protected static Collider Guard(string name, Vector3 at)
    {
        Collider view = Collider(name, at);
        view.gameObject.AddComponent<NavMeshAgent>();
        view.gameObject.AddComponent<Animator>();
        view.gameObject.AddComponent<RatDetection>();
        var camera = new GameObject(name + " camera");
        camera.transform.SetParent(view.transform, false);
        camera.AddComponent<NPCCamera>();
        Host.Set(view.gameObject.AddComponent<NPCAI>(), "targets", new[] { 0, 4 }.Select(x =>
        {
            Transform t = new GameObject(name + " point").transform;
            t.position = at + new Vector3(x, 0, 0);
            return t;
        }).ToArray(), "speed", 2f);
        return view;
    }

    /// <summary>The breaking level's controller, with its targets for bottles, cups and plates.</summary>
    protected static BreakingThings Breaking(int bottles, int cups, int plates) =>
        Host.Set(new GameObject("BreakingThings").AddComponent<BreakingThings>(), "_textStatus", Text("Status"),
            "_textTask", Text("Task"), "_textsStatus", Statuses(3), "_checksStatus", Checks(3), "_task1", "Break",
            "num_tobreak_items1", bottles, "num_tobreak_items2", cups, "num_tobreak_items3", plates);

    /// <summary>A brittle thing with a mesh of two triangles.</summary>
    protected static Collider Brittle(BrittleThing.ThingType type, Vector3 at, BreakingThings controller)
    {
        Collider thing = Collider(type.ToString(), at);
        thing.gameObject.AddComponent<MeshFilter>().mesh = new Mesh
        {
            vertices = new[] { Vector3.zero, Vector3.up, Vector3.right, Vector3.forward },
            normals = new[] { Vector3.up, Vector3.up, Vector3.up, Vector3.up },
            uv = new Vector2[4],
            triangles = new[] { 0, 1, 2, 0, 2, 3 }
        };
        thing.gameObject.AddComponent<MeshRenderer>().material = new Material();
        thing.gameObject.AddComponent<TriangleExplosion>();
        Host.Set(thing.gameObject.AddComponent<BrittleThing>(), "type", type, "_controller", controller);
        return thing;
    }

    /// <summary>The Stats screen: the upgrade panel shown, the skins hidden, four bars a stat.</summary>
    protected static StatsControl Stats() => Host.Set(new GameObject("StatsControl").AddComponent<StatsControl>(),
        "panel_stats", new GameObject("Stats panel"), "panel_skins", Panel("Skins panel"), "objs", Panel("Skins"),
        "text_stamina", Text("Stamina"), "text_accel_mult", Text("Accel"), "text_jump", Text("Jump"), "text_points", Text("Points"),
        "up_stamina_btn", Button("Up stamina"), "up_accel_mult_btn", Button("Up accel"), "up_jump_btn", Button("Up jump"),
        "stamina_bars", Bars(), "accel_mult_bars", Bars(), "jump_bars", Bars(), "filled_color", Color.green);

    private static Button Button(string name) => new GameObject(name).AddComponent<Button>();
    private static Image[] Bars() => Enumerable.Range(0, 4).Select(i => new GameObject("Bar " + i).AddComponent<Image>()).ToArray();

    /// <summary>The rat as a level has it: body, control, sprint with its bar (empty at the start)
    /// and button, and the orbit camera as its child.</summary>
    protected static Rat Rat()
    {
        var rat = new GameObject("Rat");
        rat.AddComponent<BoxCollider>();
        rat.AddComponent<Animator>();
        var model = new GameObject("Rat model");
        model.transform.SetParent(rat.transform);
        Host.Set(rat.AddComponent<PlayerControlTPS>(), "_rotate", model.transform);
        var accel = rat.AddComponent<Accelerator>();
        accel.accel_line = new GameObject("Sprint bar").AddComponent<Image>();
        accel.accel_line.transform.localScale = new Vector3(0, 1, 1);
        accel.accel_button = new GameObject("Sprint button").AddComponent<Button>();
        var camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.transform.SetParent(rat.transform);
        camera.AddComponent<Camera>();
        Host.Set(camera.AddComponent<OrbitCamera>(), "speed", 10f,
            "_accel_offset", new Vector3(0, 2, -6), "_eat_offset", new Vector3(0, 1, 2));
        return rat.GetComponent<Rat>();
    }
}
