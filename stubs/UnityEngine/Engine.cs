// A plain stand-in for the Unity engine: input, time, animation and sound flags, camera, console
// output, scenes and the frame loop, as bookkeeping with no rendering or audio output.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { E, Escape }

    /// <summary>The keys held in a frame, by Unity's names.</summary>
    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), heldBefore = new HashSet<string>();

        internal static void Hold(string[] keys)
        {
            heldBefore = held;
            held = new HashSet<string>(keys);
        }

        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKey(KeyCode key) => GetKey(Name(key));
        public static bool GetKeyDown(string name) => held.Contains(name) && !heldBefore.Contains(name);
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(Name(key));
        static string Name(KeyCode key) => key.ToString().ToLowerInvariant();
    }

    public static class Time
    {
        public static float deltaTime = 1f / 60;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    /// <summary>A named blank placeholder.</summary>
    public class AudioClip
    {
        public string name;

        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer { }

    public class Camera : Component
    {
        public static Camera main => Host.objects.Where(o => o.activeSelf && o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to) => Console.WriteLine($"gizmo line {from} {to}");
    }

    public static class Application
    {
        /// <summary>Set by Quit: the host ends the run.</summary>
        public static bool quit;

        public static void Quit() => quit = true;
    }

    public class SerializeField : Attribute { }

    public class ExecuteInEditMode : Attribute { }

    /// <summary>Runs the frames of the loaded scene's objects.</summary>
    public static class Host
    {
        public static readonly List<GameObject> objects = new List<GameObject>();

        /// <summary>Calls Start once on each active MonoBehaviour not yet started.</summary>
        public static void StartAll()
        {
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
        }

        /// <summary>Takes the keys held, starts what is new, moves the bodies, then calls Update.</summary>
        public static void Frame(params string[] keys)
        {
            Input.Hold(keys);
            StartAll();
            foreach (Rigidbody2D body in objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Rigidbody2D>()))
                if (body != null && !body.isKinematic)
                    body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            foreach (MonoBehaviour behaviour in Behaviours())
                if (behaviour.gameObject.activeSelf)
                    behaviour.Call("Update");
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>Set by the host: how many scenes the build order has.</summary>
        public static int sceneCountInBuildSettings;
        /// <summary>The build index a script asked for, which the host loads after the frame.</summary>
        public static int? requested;
        static Scene active;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= sceneCountInBuildSettings)
                Debug.Log("Cannot load scene " + sceneBuildIndex + ": not in the build order");
            else
                requested = sceneBuildIndex;
        }

        /// <summary>Makes this scene the active one, with no objects yet: those of the scene before are gone.</summary>
        public static void Open(int buildIndex)
        {
            Host.objects.Clear();
            active.buildIndex = buildIndex;
            requested = null;
        }
    }
}
