// The start: a console host that plays the engine's part. It loads the build's first scene,
// runs frames, and takes each typed line as a click on a button of the scene's screen scripts
// (its Controller_* class, StatsControl, LevelUI, FinalScene, looked up in that order): the line
// names one of their public handlers, optionally followed by one argument, a whole number or else
// the rest of the line (OnButtonLevelStart 5, SetLose caught by the cook). After each click it
// runs 2.5 seconds of frames and prints the active scene, the panels shown, the sliders and the
// texts. Application.Quit, or the end of input, ends it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

bool quit = false;
Application.quitting += () => quit = true;
Application.logMessageReceived += (message, stackTrace, type) => Console.WriteLine("log: " + message);
Host.SetScenes(Scenes.List);
Host.BuildScene = Scenes.Build;
SceneManager.LoadScene(0);
Host.Frame(0);
Host.Run(2.5f);
Print();

string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 2);
    object[] arguments = words.Length == 1 ? new object[0]
        : int.TryParse(words[1], out int number) ? new object[] { number } : new object[] { words[1] };
    var handler = Screens().Select(s => (screen: s, method: s.GetType().GetMethod(words[0],
            BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, arguments.Select(a => a.GetType()).ToArray())))
        .FirstOrDefault(h => h.method != null);
    if (handler.method == null)
    {
        Console.WriteLine("no button '" + line.Trim() + "' in scene " + SceneManager.GetActiveScene().name);
        continue;
    }
    handler.method.Invoke(handler.screen, arguments);
    Host.Run(2.5f);
    Print();
}

static IEnumerable<MonoBehaviour> Screens() => UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()
    .Where(b => b.GetType().Name.StartsWith("Controller_") || b is StatsControl || b is LevelUI || b is FinalScene)
    .OrderBy(b => b.GetType().Name.StartsWith("Controller_") ? 0 : 1);

static IEnumerable<T> Fields<T>(MonoBehaviour screen, string named = "") => screen.GetType()
    .GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
    .Where(f => f.FieldType == typeof(T) && f.Name.ToLower().Contains(named)).Select(f => (T)f.GetValue(screen)).Where(v => v != null);

static void Print()
{
    Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
    View view = UnityEngine.Object.FindObjectOfType<View>();
    List<MonoBehaviour> screens = Screens().ToList();
    var panels = (view != null ? view.Panels : new List<GameObject>())
        .Concat(screens.SelectMany(s => Fields<GameObject>(s, "panel")));
    Console.WriteLine("panels: " + string.Join(", ", panels.Where(p => p.activeSelf).Select(p => p.name)));
    Console.WriteLine("sliders: " + string.Join(", ", screens.SelectMany(s => Fields<Slider>(s)).Select(s => s.name + " " + s.value.ToString("0.00"))));
    Console.WriteLine("texts: " + string.Join(", ", screens.SelectMany(s => Fields<Text>(s)).Select(t => t.name + " '" + t.text + "'")));
}
