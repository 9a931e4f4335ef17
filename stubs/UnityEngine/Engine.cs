// What the player (player/) needs to drive the engine stand-in: the scene wiring hook, frames,
// the pointer and input for the next frame, and a view of the world. Not part of Unity's API.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly Queue<(string objectName, string method, string arg)> javaMessages = new Queue<(string, string, string)>();

        // Builds the top-level objects of a scene by name; an unknown name builds nothing.
        public static Action<string> BuildScene;
        public static Action<string> SceneLoaded;
        public static Action<string> Output = Console.WriteLine;
        public static readonly List<string> Errors = new List<string>();
        // Path prefix -> asset type, for Resources.Load without a type.
        public static readonly Dictionary<string, Type> ResourceKinds = new Dictionary<string, Type>();
        public static string DataPath = ".";
        public static GameObject Pointer;

        // A fresh engine: nothing in the world, time at zero, preferences read again from dataPath,
        // no purchase marked paid.
        public static void Reset(string dataPath, int? seed)
        {
            World.Reset();
            Animation.Reset();
            Resources.Reset();
            Time.Reset();
            DataPath = dataPath;
            PlayerPrefs.Forget();
            UnityEngine.Random.source = seed.HasValue ? new System.Random(seed.Value) : new System.Random();
            Pointer = null;
            Input.EndFrame();
            Input.touches.Clear();
            javaMessages.Clear();
            JavaBilling.paid.Clear();
            Errors.Clear();
        }

        public static void LoadLevel(string name) { World.LoadLevelNow(name); }

        public static void Step() { World.Step(); }

        public static IEnumerable<GameObject> Objects { get { return World.AllObjects(); } }

        public static IReadOnlyList<string> Drawn { get { return GUI.drawn; } }

        public static void Press(Vector3 position, int button = 0)
        {
            Input.mousePosition = position;
            Input.down[button] = true;
        }

        public static void Release(Vector3 position, int button = 0)
        {
            Input.mousePosition = position;
            Input.up[button] = true;
        }

        public static void Move(Vector3 position) { Input.mousePosition = position; }

        public static void SetTouch(Touch touch)
        {
            Input.touches.RemoveAll(t => t.fingerId == touch.fingerId);
            Input.touches.Add(touch);
        }

        public static void ClickGui(Vector2 point) { GUI.click = point; }

        internal static void OnSceneLoaded(string name) { SceneLoaded?.Invoke(name); }

        public static IReadOnlyList<Component> ComponentsOf(GameObject go) { return go.components; }

        public static IReadOnlyDictionary<string, object> Prefs { get { return PlayerPrefs.Values; } }

        // Asset files hold nothing: a prefab outside the scene (with the component asked for), a
        // texture, a material, a 1 s clip.
        public static Object BlankAsset(Type type, string name)
        {
            if (typeof(Component).IsAssignableFrom(type)) return new GameObject(name, false).AddComponent(type);
            Object asset = type == typeof(GameObject) ? new GameObject(name, false)
                : type == typeof(Texture2D) ? new Texture2D(64, 64)
                : (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        // What the Java side sends back (UnitySendMessage) arrives at the start of the next frame.
        public static void UnitySendMessage(string objectName, string method, string arg)
        {
            javaMessages.Enqueue((objectName, method, arg));
        }

        internal static void DeliverJavaMessages()
        {
            while (javaMessages.Count > 0)
            {
                var (objectName, method, arg) = javaMessages.Dequeue();
                GameObject target = GameObject.Find(objectName);
                if (target != null) target.SendMessage(method, arg);
            }
        }
    }
}
