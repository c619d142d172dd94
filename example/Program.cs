// The start: a console host that plays the engine's part. It loads the build's first scene,
// runs frames, and takes each typed line as a click on a button of the scene's controller: the
// line names one of its public handlers (OnButtonSettings, OnButtonMusic, OnButtonPlay...).
// After each click it prints the active scene, the panels shown and the slider values.
// Application.Quit, or the end of input, ends it.
using System;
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
    line = line.Trim();
    MonoBehaviour controller = Controller();
    MethodInfo handler = controller?.GetType().GetMethod(line, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
    if (handler == null)
    {
        Console.WriteLine("no button '" + line + "' in scene " + SceneManager.GetActiveScene().name);
        continue;
    }
    handler.Invoke(controller, null);
    Host.Run(0.1f);
    Print();
}

static MonoBehaviour Controller() =>
    UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name.StartsWith("Controller_"));

static void Print()
{
    Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
    View view = UnityEngine.Object.FindObjectOfType<View>();
    if (view != null)
        Console.WriteLine("panels: " + string.Join(", ", view.Panels.Where(p => p.activeSelf).Select(p => p.name)));
    MonoBehaviour controller = Controller();
    if (controller == null) return;
    var sliders = controller.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
        .Where(f => f.FieldType == typeof(Slider)).Select(f => (Slider)f.GetValue(controller));
    Console.WriteLine("sliders: " + string.Join(", ", sliders.Select(s => s.name + " " + s.value.ToString("0.00"))));
}
