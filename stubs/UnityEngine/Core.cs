// Stand-in for the Unity engine (host code, not the product): objects, components and the
// messages the engine sends, kept plain so the game's scripts run outside Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Copies a GameObject and its components; references to the original's own parts point at the copy's. Sends Awake to the copy.</summary>
        public static Object Instantiate(Object original)
        {
            var source = (GameObject)original;
            var copy = (GameObject)source.MemberwiseClone();
            copy.components = new List<Component>();
            var map = new Dictionary<Object, Object> { [source] = copy };
            foreach (var c in source.components)
            {
                var k = (Component)c.MemberwiseClone();
                map[c] = k;
                copy.components.Add(k);
            }
            foreach (var o in map.Values)
                for (var t = o.GetType(); t != null; t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(o) is Object r && map.TryGetValue(r, out var mapped)) f.SetValue(o, mapped);
            copy.SendMessage("Awake");
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (obj is Component c) c.gameObject.components.Remove(c);
        }

        // Scenes are not loaded here, so every object already survives.
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Calls the named method, private or not, on each MonoBehaviour: how the host sends Awake, Start, Update, FixedUpdate.</summary>
        public void SendMessage(string methodName)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        // Objects here have no children, so only this object is searched.
        public T GetComponentInChildren<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour { }

    /// <summary>Position is not kept; the game turns only about y, so only that angle is used for directions.</summary>
    public class Transform : Component
    {
        public Vector3 eulerAngles;

        public void Rotate(float x, float y, float z) => eulerAngles = eulerAngles + new Vector3(x, y, z);

        public Vector3 InverseTransformDirection(Vector3 direction)
        {
            float a = eulerAngles.y * MathF.PI / 180f, cos = MathF.Cos(a), sin = MathF.Sin(a);
            return new Vector3(direction.x * cos - direction.z * sin, direction.y, direction.x * sin + direction.z * cos);
        }
    }

    /// <summary>What a Unity project keeps in Resources/: the host registers prefabs and clips by path.</summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Register(string path, Object asset) => assets[path] = asset;

        public static T Load<T>(string path) where T : Object => assets.TryGetValue(path, out var a) ? a as T : null;
    }

    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
