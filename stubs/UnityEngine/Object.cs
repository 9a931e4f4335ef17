// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
// Objects live in the World (World.cs); components other than project scripts are blank and are
// added on first lookup, as if the scene's art had them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = "";
        internal bool destroyed;

        public string name
        {
            get { return this is Component component ? component.gameObject.name : objectName; }
            set { if (this is Component component) component.gameObject.name = value; else objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        /// <summary>
        /// Unity's ToString adds the type in brackets after the name, as "Cube
        /// (UnityEngine.GameObject)"; this stub returns the name alone.
        /// </summary>
        public override string ToString() { return name; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject clone = World.Clone(source, null);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            World.Awaken(clone);
            if (original is GameObject) return clone;
            return clone.components[source.components.IndexOf((Component)original)];
        }

        public static void Destroy(Object obj)
        {
            World.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.keptOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool selfActive = true;
        public bool activeSelf { get { return selfActive; } }
        internal bool inScene;
        internal bool keptOnLoad;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            AddComponent(typeof(Transform));
            if (inScene) World.roots.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public Animation animation { get { return (Animation)GetComponent(typeof(Animation)); } }
        public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
        public Camera camera { get { return (Camera)GetComponent(typeof(Camera)); } }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return inScene && !destroyed && activeSelf && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// Unity sends OnEnable or OnDisable to the object's enabled scripts when this changes;
        /// this stub sends neither, and only runs Awake for scripts not yet awoken on activation or
        /// stops the tree's coroutines on deactivation.
        /// </summary>
        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            selfActive = value;
            if (value) World.Awaken(this);
            else World.StopCoroutines(this);
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.owner = this;
            components.Add(component);
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                GetComponent(required.type);
            if (component is MonoBehaviour) World.Awaken(this);
            return component;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in components)
                if (type.IsInstanceOfType(component)) return component;
            // Unity returns null for any missing component; this stub returns null only for
            // scripts and for types outside its own assembly, and otherwise adds the engine type,
            // making a bare Collider a BoxCollider.
            if (type.Assembly != typeof(GameObject).Assembly || typeof(MonoBehaviour).IsAssignableFrom(type)) return null;
            if (type == typeof(Collider)) type = typeof(BoxCollider);
            return AddComponent(type);
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public Component GetComponent(string type) { return GetComponent(World.FindType(type)); }

        public void SendMessage(string methodName) { SendMessage(methodName, null, false); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, true); }

        private void SendMessage(string methodName, object value, bool hasValue)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = World.FindMethod(component.GetType(), methodName, hasValue ? 1 : 0)
                    ?? (hasValue ? null : World.FindMethod(component.GetType(), methodName, 1));
                if (method == null) continue;
                received = true;
                ParameterInfo[] parameters = method.GetParameters();
                object argument = value;
                // Unity passes the value on as it is; this stub converts a string to the
                // receiver's parameter type with the invariant culture, so "5" reaches an int
                // parameter as 5.
                if (parameters.Length == 1 && value is string text && !parameters[0].ParameterType.IsInstanceOfType(value))
                    argument = Convert.ChangeType(text, parameters[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
                object result = World.Invoke(method, component, parameters.Length == 1 ? new[] { argument } : new object[0]);
                if (result is IEnumerator routine && component is MonoBehaviour behaviour) behaviour.StartCoroutine(routine);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name + "!");
        }

        public static GameObject Find(string name)
        {
            return World.AllObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public Renderer renderer { get { return owner.renderer; } }
        public bool active { get { return owner.activeSelf; } set { owner.SetActive(value); } }

        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }

        // A fresh copy for Instantiate; components with state of their own copy it deeper.
        internal virtual Component CloneFor(GameObject go)
        {
            Component copy = (Component)MemberwiseClone();
            copy.owner = go;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, unlike Unity's property, so setting it sends no OnEnable or
        /// OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            coroutine.Step();
            return coroutine;
        }

        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

        // Started by its method's name, so that StopCoroutine(name) can stop it.
        public Coroutine StartCoroutine(string methodName, object value)
        {
            Coroutine coroutine = StartCoroutine((IEnumerator)World.Invoke(World.FindMethod(GetType(), methodName, 1), this, new[] { value }));
            coroutine.name = methodName;
            return coroutine;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine coroutine in World.coroutines.Where(c => c.owner == this && c.name == methodName).ToList()) coroutine.Stop();
        }

        public void Invoke(string methodName, float time)
        {
            World.invokes.Add(new World.PendingInvoke { target = this, method = methodName, at = Time.time + time });
        }

        public static void print(object message) { Debug.Log(message); }

        internal override Component CloneFor(GameObject go)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CloneFor(go);
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}
