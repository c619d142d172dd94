// The start's builders of the scenes (Level, Stats, Text, Panel...) serve the tests too.
global using static Scenes;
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
/// The engine stand-in is one per process: each test starts it afresh with the start's scenes
/// and records the log.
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
        Host.SetScenes(Scenes.List);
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

    /// <summary>Loads the scene, built by the action or else as the start builds it, with the
    /// services Loading would have kept; the scene is built the same way each time it loads again.
    /// Runs its first frame.</summary>
    protected static void Load(string scene, Action build = null)
    {
        Host.BuildScene = name =>
        {
            if (!ServiceManager.GetInstance()) Scenes.Services();
            if (name == scene && build != null) build();
            else Scenes.Build(name);
        };
        SceneManager.LoadScene(scene);
        Host.Frame(0);
        Host.Frame();
    }

    /// <summary>A level as the start builds it, and what the action adds.</summary>
    protected static void Level(Action build = null) => Load("Level 1", () =>
    {
        Scenes.Level();
        build?.Invoke();
    });

    protected static Slider Slider(string name) => UnityEngine.Object.FindObjectsOfType<Slider>().First(s => s.name == name);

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
}
