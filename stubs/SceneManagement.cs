// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): not the engine. Scenes are
// named by build index (Host.SetScenes); a load happens at the end of the frame, destroying the
// objects not kept by DontDestroyOnLoad and having the host build the new scene (Host.BuildScene).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    /// <summary>
    /// An empty class here, unlike Unity's AsyncOperation, which reports isDone and progress.
    /// LoadSceneAsync below also loads at the end of the frame, as LoadScene does, whereas Unity
    /// loads over several frames.
    /// </summary>
    public class AsyncOperation : YieldInstruction { }

    public static class SceneManager
    {
        private static readonly List<string> _scenes = new List<string>();
        private static Scene _active = new Scene { buildIndex = -1 };
        private static int? _pending;

        internal static void SetScenes(string[] names)
        {
            _scenes.Clear();
            _scenes.AddRange(names);
        }

        public static Scene GetActiveScene() => _active;

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= _scenes.Count)
                throw new ArgumentException("Scene with build index " + sceneBuildIndex + " is not in the build");
            _pending = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            int index = _scenes.IndexOf(sceneName);
            if (index < 0) throw new ArgumentException("Scene '" + sceneName + "' is not in the build");
            _pending = index;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex);
            return new AsyncOperation();
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return new AsyncOperation();
        }

        internal static void EndFrame()
        {
            if (_pending == null) return;
            _active = new Scene { name = _scenes[_pending.Value], buildIndex = _pending.Value };
            _pending = null;
            Host.LoadScene(_active.name);
        }

        internal static void Reset()
        {
            _scenes.Clear();
            _active = new Scene { buildIndex = -1 };
            _pending = null;
        }
    }
}
