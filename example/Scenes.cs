using System.Collections.Generic;
using System.Linq;
using calvolor.services;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of the build: the scene list, and the objects of the Loading and Menu scenes
/// with their serialized fields, as the editor sets them up. Art is a blank placeholder; clips
/// are silent placeholders of a minute.
/// </summary>
public static class Scenes
{
    public static readonly string[] List = { "Loading", "ChoseLevel", "Stats", "Menu", "FinalScene" };

    public static void Build(string name)
    {
        if (name == "Loading") Loading();
        else if (name == "Menu") Menu();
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
}
