// Stand-in for the Unity engine: objects, components and the script lifecycle. It keeps no
// renderer, physics or parent space: a transform holds the values it is given.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A destroyed object compares equal to null and converts to false, as in the engine.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Destruction happens at once here, and objects that are neither GameObjects nor
        /// Components are left alive. Unity defers destruction to the end of the frame and destroys
        /// assets too.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.DestroyAll();
            }
            else if (obj is Component component)
            {
                component.DestroyComponent();
            }
        }

        private static bool Alive(Object obj) => !ReferenceEquals(obj, null) && !obj.destroyed;

        public static implicit operator bool(Object obj) => Alive(obj);

        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return !Alive(a) && !Alive(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object obj && this == obj;
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        private readonly List<Component> components = new List<Component>();
        private bool active = true;

        /// <summary>
        /// Passing typeof(RectTransform) gives the object a RectTransform in place of its Transform.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            scene.Add(this);
            AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (var type in components.Where(t => t != typeof(RectTransform)))
            {
                AddComponent(type);
            }
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Leaves the new component's null serialized fields empty, as the engine's deserializer
        /// does, then wakes and enables it when the object is active.
        /// </summary>
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            Engine.FillSerializedFields(component);
            if (active && component is MonoBehaviour behaviour)
            {
                behaviour.Enable();
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// Only this object's own flag counts, so deactivating a parent leaves its children's
        /// scripts enabled and updating. In Unity, an inactive parent disables the whole hierarchy.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            foreach (var behaviour in GetComponents<MonoBehaviour>())
            {
                if (value)
                {
                    behaviour.Enable();
                }
                else
                {
                    behaviour.Disable();
                }
            }
        }

        internal void RemoveComponent(Component component) => components.Remove(component);

        internal void DestroyAll()
        {
            if (destroyed)
            {
                return;
            }
            var ownTransform = transform;
            foreach (var child in ownTransform.children.ToArray())
            {
                child.gameObject.DestroyAll();
            }
            foreach (var component in components.ToArray())
            {
                component.DestroyComponent();
            }
            ownTransform.SetParent(null);
            scene.Remove(this);
            destroyed = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();

        internal virtual void DestroyComponent()
        {
            destroyed = true;
            gameObject.RemoveComponent(this);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parent;

        /// <summary>
        /// Values are stored as given and never combined with a parent's. In Unity, position and
        /// rotation are world values derived from the hierarchy.
        /// </summary>
        public Vector3 position { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Quaternion rotation { get => localRotation; set => localRotation = value; }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
    }

    /// <summary>
    /// Receives the engine's messages (Awake, OnEnable, Start, Update, OnDisable) by name, and runs
    /// its coroutines after each frame's Update.
    /// </summary>
    public class MonoBehaviour : Component
    {
        private bool awake;
        internal bool started, isActiveAndEnabled;
        private readonly List<Routine> routines = new List<Routine>();

        private class Routine
        {
            public IEnumerator body;
            public int frame;
            public double resumeAt;
        }

        internal void Enable()
        {
            if (!awake)
            {
                awake = true;
                Engine.Send(this, "Awake");
            }
            if (!isActiveAndEnabled && !destroyed && gameObject.activeSelf)
            {
                isActiveAndEnabled = true;
                Engine.Send(this, "OnEnable");
            }
        }

        internal void Disable()
        {
            if (isActiveAndEnabled)
            {
                isActiveAndEnabled = false;
                routines.Clear();
                Engine.Send(this, "OnDisable");
            }
        }

        internal override void DestroyComponent()
        {
            Disable();
            base.DestroyComponent();
        }

        /// <summary>
        /// Runs the routine to its first yield at once.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var running = new Routine { body = routine };
            routines.Add(running);
            Step(running);
        }

        public void StopAllCoroutines() => routines.Clear();

        internal void AdvanceCoroutines()
        {
            foreach (var running in routines.ToArray())
            {
                if (routines.Contains(running) && Engine.frameCount > running.frame && Engine.time >= running.resumeAt - 1e-4)
                {
                    Step(running);
                }
            }
        }

        private void Step(Routine running)
        {
            if (!running.body.MoveNext())
            {
                routines.Remove(running);
                return;
            }
            running.frame = Engine.frameCount;
            running.resumeAt = Engine.time + ((running.body.Current as WaitForSeconds)?.seconds ?? 0);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// Any name is stored and read back, while Unity keeps only parameters defined in the
        /// controller and warns on others.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    public class Material : Object { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class MeshRenderer : Component
    {
        /// <summary>
        /// A plain field that returns the assigned material itself, while Unity's getter returns a
        /// copy for this renderer.
        /// </summary>
        public Material material;
    }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// What has been played, in order, for a test or the example to read; nothing is heard.
        /// </summary>
        public static readonly List<(AudioClip clip, Vector3 position, float volume)> played = new List<(AudioClip, Vector3, float)>();

        /// <summary>
        /// Only records the call. Unity creates a temporary object with an AudioSource that plays
        /// the clip and is then destroyed.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
        {
            played.Add((clip, position, volume));
        }
    }
}
