// Stand-in for the Unity engine: the frame loop, messages, scenes, input and time that the host
// drives, printing what a player would see and hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static string[] buildList;
        public static Action<string> builder;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static int frame;
        public static bool quit;
        internal static int activeScene = -1;
        internal static int? pendingScene;
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> previous = new HashSet<KeyCode>();
        internal static readonly List<Object> doomed = new List<Object>();
        private static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> waiting = new List<(MonoBehaviour, IEnumerator, float)>();
        private static bool loading;

        public static float time => frame * Time.deltaTime;

        /// <summary>
        /// One frame of 1/50 s with these keys held.
        /// </summary>
        public static void Frame(params KeyCode[] keys)
        {
            previous = held;
            held = new HashSet<KeyCode>(keys);
            frame++;
            if (pendingScene is int index)
            {
                Load(index);
            }
            Wake();
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            // Unity runs FixedUpdate zero or more times per frame to keep pace with real time;
            // here it runs exactly once, followed by one physics step.
            Broadcast("FixedUpdate");
            Physics2D.Step();
            Broadcast("Update");
            foreach (var entry in waiting.Where(w => w.due <= time + 1e-4f).ToList())
            {
                waiting.Remove(entry);
                if (entry.owner)
                {
                    Resume(entry.owner, entry.routine);
                }
            }
            Broadcast("LateUpdate");
            foreach (GameObject gone in doomed.OfType<GameObject>().Where(o => o))
            {
                Print(gone.name + " destroyed");
                Remove(gone);
            }
            doomed.Clear();
        }

        /// <summary>
        /// Takes an object and its children out of the scene, to be copied by Instantiate.
        /// </summary>
        public static GameObject Prefab(GameObject original)
        {
            foreach (GameObject o in Tree(original))
            {
                objects.Remove(o);
            }
            return original;
        }

        internal static List<T> Active<T>() where T : Component => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        internal static void Print(string line)
        {
            if (!loading)
            {
                Console.WriteLine(line);
            }
        }

        internal static void Call(MonoBehaviour target, string message, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(target, method.GetParameters().Length == 0 ? null : args);
        }

        internal static void Send(GameObject target, string message, object arg)
        {
            if (target && target.activeInHierarchy)
            {
                foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
                {
                    Call(behaviour, message, arg);
                }
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                waiting.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        internal static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, copies);
            foreach (Component component in copies.Values.OfType<Component>())
            {
                for (Type type = component.GetType(); type != null; type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object value && copies.TryGetValue(value, out Object mapped))
                        {
                            field.SetValue(component, mapped);
                        }
                    }
                }
            }
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Print(copy.name + " created");
            Wake();
            return (T)copies[original];
        }

        private static GameObject Copy(GameObject source, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
            copies[source] = copy;
            copy.components = source.components.Select(c => copies[c] = c.Clone()).Cast<Component>().ToList();
            copy.components.ForEach(c => c.gameObject = copy);
            copy.transform = (Transform)copies[source.transform];
            copy.transform.children = source.transform.children.Select(c => Copy(c.gameObject, copies).transform).ToList();
            return copy;
        }

        private static IEnumerable<GameObject> Tree(GameObject root) => root.transform.children.SelectMany(c => Tree(c.gameObject)).Prepend(root);

        private static void Remove(GameObject gone)
        {
            foreach (GameObject o in Tree(gone))
            {
                objects.Remove(o);
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
        }

        private static void Load(int index)
        {
            pendingScene = null;
            objects.ToList().ForEach(Remove);
            activeScene = index;
            Print("scene " + buildList[index]);
            loading = true;
            builder(buildList[index]);
            loading = false;
            Wake();
        }

        /// <summary>
        /// Awake for each active behaviour that has not had it yet.
        /// </summary>
        private static void Wake()
        {
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
        }

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().Where(b => b.started))
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, message);
                }
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02, whereas Unity reports the measured length of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    /// <summary>
    /// Holds only a few keys, numbered differently from Unity's KeyCode.
    /// </summary>
    public enum KeyCode
    {
        A,
        D,
        S,
        W,
        R,
        Escape,
        LeftArrow,
        RightArrow,
        UpArrow,
        DownArrow,
        LeftControl,
        RightControl,
        RightShift
    }

    public static class Input
    {
        /// <summary>
        /// The project's input settings: each axis or button with its keys, negative first.
        /// </summary>
        public static readonly Dictionary<string, KeyCode[]> axes = new Dictionary<string, KeyCode[]>();

        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => GetKey(key) && !Engine.previous.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !GetKey(key) && Engine.previous.Contains(key);
        /// <summary>
        /// An axis missing from axes throws KeyNotFoundException here, while Unity throws an
        /// ArgumentException saying the axis is not set up.
        /// </summary>
        public static float GetAxisRaw(string axisName) => (GetKey(axes[axisName][^1]) ? 1 : 0) - (axes[axisName].Length > 1 && GetKey(axes[axisName][0]) ? 1 : 0);
        public static bool GetButton(string buttonName) => axes[buttonName].Any(GetKey);
        public static bool GetButtonDown(string buttonName) => axes[buttonName].Any(GetKeyDown);
    }

    public static class Debug
    {
        /// <summary>
        /// Prints with a "log: " prefix to standard output, and prints nothing while a scene is
        /// being built. Unity writes to its own log instead.
        /// </summary>
        public static void Log(object message) => Engine.Print("log: " + message);
    }

    public static class Application
    {
        public static void Quit()
        {
            // Unity closes the player here and ignores the call in the editor. This stub only sets
            // the flag that ends the host's input loop.
            Engine.quit = true;
            Engine.Print("quit");
        }
    }

    public static class Gizmos
    {
        public static Color color;

        /// <summary>
        /// Draws nothing; in Unity, gizmos appear only in the editor.
        /// </summary>
        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    /// <summary>
    /// A load takes effect at the start of the next frame.
    /// </summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene, name = Engine.activeScene < 0 ? "" : Engine.buildList[Engine.activeScene] };

        public static void LoadScene(string sceneName) => LoadScene(Array.IndexOf(Engine.buildList, sceneName));

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex >= 0 && sceneBuildIndex < Engine.buildList.Length)
            {
                Engine.pendingScene = sceneBuildIndex;
            }
            else
            {
                Engine.Print($"scene {sceneBuildIndex} is not in the build list");
            }
        }
    }
}
