// Stand-in for the Unity engine: the host's frame loop and scene loader, and the static services
// that the scripts call. Nothing is drawn, heard or opened; what would be is recorded.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// The host's part, which no script calls: frames, messages, inspector values and scene unloads.
    /// </summary>
    public static class Engine
    {
        internal static int frameCount;
        internal static double time;
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Runs frames for the given seconds of game time: Start where due, Update, then coroutines.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int frame = (int)Math.Round(seconds / Time.deltaTime); frame > 0; frame--)
            {
                frameCount++;
                time += Time.deltaTime;
                var behaviours = GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray();
                foreach (var behaviour in behaviours.Where(b => b.isActiveAndEnabled && !b.started))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
                foreach (var behaviour in behaviours.Where(b => b.isActiveAndEnabled))
                {
                    Send(behaviour, "Update");
                }
                foreach (var behaviour in behaviours.Where(b => b.isActiveAndEnabled))
                {
                    behaviour.AdvanceCoroutines();
                }
            }
        }

        /// <summary>
        /// Destroys every object, as loading a new scene does.
        /// </summary>
        public static void Clear()
        {
            foreach (var gameObject in GameObject.scene.ToArray())
            {
                Object.Destroy(gameObject);
            }
        }

        /// <summary>
        /// Adds a component to the object while it is inactive, sets its inspector values, then
        /// activates the object, as a scene load does.
        /// </summary>
        public static T Add<T>(GameObject gameObject, params object[] fieldsAndValues) where T : Component
        {
            gameObject.SetActive(false);
            var component = Set(gameObject.AddComponent<T>(), fieldsAndValues);
            gameObject.SetActive(true);
            return component;
        }

        /// <summary>
        /// Sets fields by name, in pairs of name and value, private and base-class ones included, as
        /// the inspector does. An array of another element type is copied into the field's own.
        /// </summary>
        public static T Set<T>(T target, params object[] fieldsAndValues)
        {
            for (int i = 0; i < fieldsAndValues.Length; i += 2)
            {
                var info = Fields(target.GetType()).First(f => f.Name == (string)fieldsAndValues[i]);
                var value = fieldsAndValues[i + 1];
                if (value is Array array && info.FieldType.IsArray && !info.FieldType.IsInstanceOfType(value))
                {
                    var typed = Array.CreateInstance(info.FieldType.GetElementType(), array.Length);
                    Array.Copy(array, typed, array.Length);
                    value = typed;
                }
                info.SetValue(target, value);
            }
            return target;
        }

        internal static void FillSerializedFields(object target)
        {
            foreach (var field in Fields(target.GetType()).Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(target) == null))
            {
                var type = field.FieldType;
                if (type == typeof(string))
                {
                    field.SetValue(target, "");
                }
                else if (type.IsArray)
                {
                    field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                }
                else if (type == typeof(AnimationCurve))
                {
                    field.SetValue(target, new AnimationCurve());
                }
                else if ((type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                    || (type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type) && !typeof(Object).IsAssignableFrom(type)))
                {
                    field.SetValue(target, Activator.CreateInstance(type, true));
                }
            }
        }

        internal static void Send(object target, string message)
        {
            var key = (target.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var type = target.GetType(); type != null && method == null; type = type.BaseType)
                {
                    method = type.GetMethod(message, Members, Type.EmptyTypes);
                }
                messages[key] = method;
            }
            try
            {
                method?.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (; type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(Members))
                {
                    yield return field;
                }
            }
        }
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        /// <summary>
        /// The maximum is excluded.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

        /// <summary>
        /// The maximum is included.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * random.Next(0x1000001) / 0x1000000;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static string openedURL;

        public static void OpenURL(string url)
        {
            openedURL = url;
            Console.WriteLine("opened " + url);
        }
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }
}
