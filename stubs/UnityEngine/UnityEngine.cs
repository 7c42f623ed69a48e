// Stands in for Unity's UnityEngine, which can't run here: the members that the game's scripts call, and
// Engine, the player's part that the start drives (the frame loop, scene loading, input and the serializer).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class TextAreaAttribute : Attribute { public TextAreaAttribute(int minLines, int maxLines) { } }
    public class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public struct Rect { public Vector2 size; }

    public class Object
    {
        public string name;
        internal bool destroyed;
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();
        public static void Destroy(Object obj) => Engine.doomed.Add(obj);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent);
        internal Object Copy() => (Object)MemberwiseClone();
    }

    public class ScriptableObject : Object { }
    public class Sprite : Object { public Rect rect; }
    public class AudioClip : Object { }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        /// <summary>
        /// The first step runs even on an inactive object, unlike Unity, which logs an error and
        /// starts nothing; the frame loop then drops the routine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Run(routine, this);
        public void Invoke(string methodName, float time) => StartCoroutine(Engine.After(time, () => Engine.Call(this, methodName)));
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool active = true;
        public int layer;
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            // Every object gets a RectTransform here, unlike Unity, where a new GameObject starts
            // with a plain Transform and a cast to RectTransform throws.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Engine.roots.Add(transform);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Activation calls no OnEnable here, unlike Unity, which calls OnEnable on each enabled
        /// script that becomes active.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == active) return;
            if (!value) Engine.Disable(this);
            active = value;
            Engine.Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => Engine.Objects(transform, false).SelectMany(g => g.components.OfType<T>()).FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform up;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation;
        public Transform parent => up;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        /// <summary>
        /// Parents add only their position here, ignoring their scale and rotation, which Unity
        /// applies when it turns local positions into world positions.
        /// </summary>
        public Vector3 position
        {
            get => up is null ? localPosition : up.position + localPosition;
            set => localPosition = up is null ? value : value - up.position;
        }

        public void SetParent(Transform parent)
        {
            Vector3 world = position;
            (up?.children ?? Engine.roots).Remove(this);
            up = parent;
            (parent?.children ?? Engine.roots).Add(this);
            position = world;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
    }

    public class AudioSource : Component
    {
        public float pitch = 1;
        /// <summary>
        /// Writes the clip's name, pitch and volume to the console instead of playing the clip as
        /// Unity does.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Console.WriteLine($"sound: {clip.name}, pitch {pitch:0.00}, volume {volumeScale:0.00}");
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        /// <summary>
        /// NextDouble stays below 1, so maxInclusive itself is never returned, unlike Unity, whose
        /// float Range can return it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => Engine.deltaTime * timeScale;
    }

    /// <summary>
    /// Only None and Escape exist, unlike Unity's full key list, so Host's key command accepts no
    /// other key name.
    /// </summary>
    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        public static Vector3 mousePosition => Engine.pointer;
        /// <summary>
        /// Only button 0 is tracked and any other button gives false, whereas Unity also reports
        /// the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonUp(int button) => button == 0 && Engine.wasPressed && !Engine.pressed;
        public static bool GetKeyDown(KeyCode key) => Engine.key == key;
    }

    public struct LayerMask
    {
        public static int NameToLayer(string layerName) => Array.IndexOf(new[] { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" }, layerName);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// Only raises quitting, whereas Unity's player also closes the application; here Host ends
        /// its loop when it sees the event.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AsyncMethodBuilder(typeof(AwaitableBuilder))]
    public class Awaitable : INotifyCompletion
    {
        Action continuation;
        internal Action moveNext;
        public bool IsCompleted { get; private set; }
        public Awaitable GetAwaiter() => this;
        public void GetResult() { }
        public void OnCompleted(Action action) { if (IsCompleted) action(); else continuation += action; }
        internal void Complete() { IsCompleted = true; continuation?.Invoke(); }

        public static Awaitable WaitForSecondsAsync(float seconds)
        {
            Awaitable awaitable = new Awaitable();
            Engine.Run(Engine.After(seconds, awaitable.Complete), null);
            return awaitable;
        }
    }

    // Lets an `async Awaitable` method run: it goes on from each await where the frame loop completes it.
    public struct AwaitableBuilder
    {
        public Awaitable Task { get; private set; }
        public static AwaitableBuilder Create() => new AwaitableBuilder { Task = new Awaitable() };
        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine => stateMachine.MoveNext();
        public void SetStateMachine(IAsyncStateMachine stateMachine) { }
        public void SetResult() => Task.Complete();
        public void SetException(Exception exception) => throw exception;

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            if (Task.moveNext == null) { IAsyncStateMachine boxed = stateMachine; Task.moveNext = boxed.MoveNext; }
            awaiter.OnCompleted(Task.moveNext);
        }

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine => AwaitOnCompleted(ref awaiter, ref stateMachine);
    }

    // The player: the start registers the build list, moves the pointer, presses keys and runs frames.
    public static class Engine
    {
        public static List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static Vector2 pointer;
        public static bool pressed;
        public static KeyCode key;
        internal static bool wasPressed, loading;
        internal static int scene = -1, nextScene = -1;
        internal static float deltaTime, time;
        internal static List<Transform> roots = new List<Transform>();
        internal static List<Object> doomed = new List<Object>();
        static List<Routine> routines = new List<Routine>();

        class Routine { public IEnumerator steps; public Component owner; public float wake; }

        public static void Frame(float seconds)
        {
            try { Advance(seconds); }
            finally { wasPressed = pressed; key = KeyCode.None; }
        }

        static void Advance(float seconds)
        {
            deltaTime = seconds;
            time += Time.deltaTime;
            // Coroutines resume here, before pointer events and Update, unlike Unity, which
            // resumes them after the frame's Update calls.
            foreach (Routine routine in routines.ToArray())
            {
                if ((routine.owner is not null && (routine.owner == null || !routine.owner.gameObject.activeInHierarchy)) || (time >= routine.wake && !Step(routine)))
                    routines.Remove(routine);
            }
            if (EventSystem.current != null) EventSystem.current.Process();
            MonoBehaviour[] live = roots.ToArray().SelectMany(t => Behaviours(t, false)).ToArray();
            foreach (MonoBehaviour behaviour in live)
            {
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy) { behaviour.started = true; Call(behaviour, "Start"); }
            }
            foreach (MonoBehaviour behaviour in live)
            {
                if (behaviour.started && behaviour.gameObject.activeInHierarchy) Call(behaviour, "Update");
            }
            for (; doomed.Count > 0; doomed.RemoveAt(0)) Kill(doomed[0]);
            if (nextScene >= 0)
            {
                scene = nextScene;
                nextScene = -1;
                foreach (Transform root in roots.ToArray()) Kill(root.gameObject);
                loading = true;
                scenes[scene].build();
                loading = false;
                foreach (Transform root in roots.ToArray()) Wake(root.gameObject);
            }
        }

        // Unity's serializer: sets a field of a component as a scene file does.
        public static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

        internal static void Call(MonoBehaviour behaviour, string method) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
                ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);

        internal static IEnumerable<GameObject> Objects(Transform root, bool inactiveToo)
        {
            if (!inactiveToo && !root.gameObject.activeSelf) yield break;
            yield return root.gameObject;
            foreach (Transform child in root.children.ToArray())
                foreach (GameObject g in Objects(child, inactiveToo)) yield return g;
        }

        internal static IEnumerable<GameObject> Active() => roots.ToArray().SelectMany(t => Objects(t, false));
        static MonoBehaviour[] Behaviours(Transform root, bool inactiveToo) => Objects(root, inactiveToo).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();

        internal static void Wake(GameObject g)
        {
            if (loading || !g.activeInHierarchy) return;
            foreach (MonoBehaviour behaviour in Behaviours(g.transform, false))
            {
                if (!behaviour.awoken) { behaviour.awoken = true; Call(behaviour, "Awake"); }
            }
        }

        internal static void Disable(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (MonoBehaviour behaviour in Behaviours(g.transform, false))
            {
                if (behaviour.awoken) Call(behaviour, "OnDisable");
            }
        }

        static void Kill(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject g)
            {
                Disable(g);
                foreach (MonoBehaviour behaviour in Behaviours(g.transform, true))
                {
                    if (behaviour.awoken) Call(behaviour, "OnDestroy");
                }
                (g.transform.up?.children ?? roots).Remove(g.transform);
                foreach (GameObject dead in Objects(g.transform, true))
                {
                    dead.destroyed = true;
                    dead.components.ForEach(c => c.destroyed = true);
                }
                return;
            }
            if (obj is MonoBehaviour b && b.awoken)
            {
                if (b.gameObject.activeInHierarchy) Call(b, "OnDisable");
                Call(b, "OnDestroy");
            }
            (obj as Component)?.gameObject.components.Remove((Component)obj);
            obj.destroyed = true;
        }

        // Copies the whole hierarchy, pointing references inside it at their counterparts in the copy.
        internal static T Clone<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            foreach (GameObject g in Objects(source.transform, true))
            {
                // Member-wise copies leave lists and arrays shared between original and clone, and
                // only fields holding an Object of the copied hierarchy are remapped; Unity's
                // Instantiate gives the clone its own copies of serialized lists and arrays.
                copies[g] = g.Copy();
                foreach (Component c in g.components) copies[c] = c.Copy();
            }
            foreach (Object copy in copies.Values)
            {
                for (Type type = copy.GetType(); type != null; type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(copy) is Object o && copies.TryGetValue(o, out Object counterpart)) field.SetValue(copy, counterpart);
                    }
                }
                if (copy is MonoBehaviour behaviour) behaviour.awoken = behaviour.started = false;
            }
            foreach (GameObject g in Objects(source.transform, true))
            {
                GameObject copy = (GameObject)copies[g];
                copy.components = g.components.ConvertAll(c => (Component)copies[c]);
                copy.transform.children = g.transform.children.ConvertAll(c => (Transform)copies[c]);
            }
            GameObject clone = (GameObject)copies[source];
            clone.name += "(Clone)";
            clone.transform.up = parent;
            (parent?.children ?? roots).Add(clone.transform);
            Wake(clone);
            return (T)copies[original];
        }

        internal static void Run(IEnumerator steps, Component owner)
        {
            Routine routine = new Routine { steps = steps, owner = owner };
            if (Step(routine)) routines.Add(routine);
        }

        static bool Step(Routine routine)
        {
            if (!routine.steps.MoveNext()) return false;
            routine.wake = time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }

        internal static IEnumerator After(float seconds, Action action)
        {
            yield return new WaitForSeconds(seconds);
            action();
        }
    }
}
