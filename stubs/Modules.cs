// Stand-in for the Unity engine's modules the game's scripts call (time, prefs, log, input,
// camera, light, physics bodies and colliders, meshes, audio, animator): not the engine, plain
// replacements with the members the build asks for. No physics solver: a body moves by its own
// velocity, with no gravity or contacts, and a ray meets only unrotated boxes; nothing is
// rendered or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1;

        internal static void Advance(float seconds)
        {
            frameCount++;
            unscaledDeltaTime = seconds;
            deltaTime = seconds * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = 0;
            frameCount = 0;
            timeScale = 1;
        }
    }

    /// <summary>Kept in memory for the run; a key never set reads as the given default.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> _prefs = new Dictionary<string, object>();

        public static void SetInt(string key, int value) => _prefs[key] = value;
        public static void SetFloat(string key, float value) => _prefs[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => _prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => _prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void DeleteAll() => _prefs.Clear();
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    public static class Application
    {
        /// <summary>Every log message; the host shows or records them.</summary>
        public static event LogCallback logMessageReceived;

        /// <summary>Raised by Quit; the host ends the run.</summary>
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();

        internal static void Log(object message, LogType type) => logMessageReceived?.Invoke("" + message, "", type);
    }

    public static class Debug
    {
        public static void Log(object message) => Application.Log(message, LogType.Log);
        public static void LogError(object message) => Application.Log(message, LogType.Error);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// <summary>The device as the host sets it (Host.SetAxis, SetButton, SetMouse).</summary>
    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly Dictionary<string, bool> buttons = new Dictionary<string, bool>();
        internal static bool mousePressed;
        private static bool _mouseWasPressed;

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// An axis the host never set reads 0 here; Unity throws for an axis not set up in the
        /// input manager.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
        public static bool GetButton(string buttonName) => buttons.TryGetValue(buttonName, out bool v) && v;
        /// <summary>
        /// Only button 0 is tracked, so any other button always reads false here, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mousePressed && !_mouseWasPressed;
        public static bool GetMouseButtonUp(int button) => button == 0 && !mousePressed && _mouseWasPressed;

        internal static void EndFrame() => _mouseWasPressed = mousePressed;

        internal static void Reset()
        {
            axes.Clear();
            buttons.Clear();
            mousePressed = _mouseWasPressed = false;
            mousePosition = Vector3.zero;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
    }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Rigidbody : Component
    {
        private Vector3 _force;

        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1;
        public bool freezeRotation { get; set; }

        public void AddForce(Vector3 force) => _force += force;

        /// <summary>A force away from the origin, fading to nothing at the radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            // A radius of 0 gives no force here; Unity applies the full force at any distance when
            // the radius is 0.
            if (away.magnitude < explosionRadius)
                AddForce(away.normalized * explosionForce * (1 - away.magnitude / explosionRadius));
        }

        internal override void PhysicsTick(float deltaTime)
        {
            velocity += _force / mass * deltaTime;
            _force = Vector3.zero;
            transform.position += velocity * deltaTime;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider { }

    public class Collision
    {
        public Collision(Collider collider, Vector3 relativeVelocity)
        {
            this.collider = collider;
            this.relativeVelocity = relativeVelocity;
        }

        public Collider collider { get; }
        public Vector3 relativeVelocity { get; }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 origin { get; }
        public Vector3 direction { get; }
    }

    public struct RaycastHit { }

    public static class Physics
    {
        /// <summary>No physics solver: a ray hits the active box colliders on the mask's layers, each
        /// box the unit cube around its object scaled by its transform, unrotated.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            // hitInfo always comes back empty; Unity fills in the point, distance and collider
            // hit.
            hitInfo = default;
            return Object.FindObjectsOfType<BoxCollider>().Any(box => box.enabled
                && (layerMask & 1 << box.gameObject.layer) != 0 && Hits(ray, box.transform, maxDistance));
        }

        private static bool Hits(Ray ray, Transform box, float maxDistance)
        {
            Vector3 from = ray.origin - box.position, size = box.lossyScale;
            float[] origin = { from.x, from.y, from.z }, step = { ray.direction.x, ray.direction.y, ray.direction.z },
                half = { size.x / 2, size.y / 2, size.z / 2 };
            // Starting near at 0 makes a ray that begins inside a box count as a hit; Unity
            // ignores colliders that contain the ray's origin.
            float near = 0, far = maxDistance;
            for (int axis = 0; axis < 3; axis++)
            {
                if (step[axis] == 0)
                {
                    if (Math.Abs(origin[axis]) > half[axis]) return false;
                    continue;
                }
                float t1 = (-half[axis] - origin[axis]) / step[axis], t2 = (half[axis] - origin[axis]) / step[axis];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far;
        }
    }

    public class Mesh : Object
    {
        private readonly List<int[]> _submeshes = new List<int[]> { new int[0] };

        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int subMeshCount => _submeshes.Count;
        public int[] triangles { get { return _submeshes.SelectMany(s => s).ToArray(); } set { _submeshes.Clear(); _submeshes.Add(value); } }
        public int[] GetTriangles(int submesh) => _submeshes[submesh];
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material[] materials { get; set; } = new Material[0];
        public Material material { get { return materials.FirstOrDefault(); } set { materials = new[] { value }; } }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Material : Object { }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>Plays nothing aloud: keeps the state, and a clip that doesn't loop stops after its length.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }
        public float time { get; private set; }

        public void Play()
        {
            time = 0;
            isPlaying = clip != null;
        }

        public void Stop() => isPlaying = false;

        internal override void Tick(float deltaTime)
        {
            if (!isPlaying) return;
            time += Time.unscaledDeltaTime;
            if (time < clip.length) return;
            if (loop) time %= clip.length;
            else isPlaying = false;
        }
    }

    /// <summary>Keeps the parameters and triggers it is given; plays no animation.</summary>
    public class Animator : Behaviour
    {
        private Dictionary<string, object> _parameters = new Dictionary<string, object>();

        public float speed { get; set; } = 1;

        public void SetBool(string name, bool value) => _parameters[name] = value;
        public void SetFloat(string name, float value) => _parameters[name] = value;
        public void SetTrigger(string name) => _parameters[name] = true;
        public bool GetBool(string name) => _parameters.TryGetValue(name, out object v) && v is bool b && b;
        public float GetFloat(string name) => _parameters.TryGetValue(name, out object v) && v is float f ? f : 0;

        internal override Component Clone()
        {
            var c = (Animator)base.Clone();
            c._parameters = new Dictionary<string, object>(_parameters);
            return c;
        }
    }
}
