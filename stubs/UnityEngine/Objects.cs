// Stand-in for the Unity engine: objects, game objects and their components, as the scripts use them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Only a null check; in Unity a destroyed object also counts as false.
        /// </summary>
        public static implicit operator bool(Object exists)
        {
            return !ReferenceEquals(exists, null);
        }

        // Copies a game object into the scene, named as Unity names a clone, with new components of the same kinds.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in source.components)
            {
                if (!(component is Transform))
                {
                    // New components with default fields: their values are not copied, unlike
                    // Unity's Instantiate.
                    copy.Add((Component)Activator.CreateInstance(component.GetType()));
                }
            }
            return copy;
        }

        /// <summary>
        /// Takes the object out of the scene at once; Unity destroys it after the frame, and
        /// Destroy of a component does nothing here.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject.live.Remove(obj as GameObject);
        }
    }

    public class GameObject : Object
    {
        // The scene's live objects, in the order they were placed.
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool placed)
        {
            this.name = name;
            activeSelf = true;
            Add(new Transform());
            if (placed)
            {
                live.Add(this);
            }
        }

        public Transform transform { get { return GetComponent<Transform>(); } }
        public bool activeSelf { get; private set; }
        internal bool inScene { get { return live.Contains(this); } }

        public static GameObject Find(string name)
        {
            return live.Find(go => go.activeSelf && go.name == name);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(component => component is T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Add(component);
            return component;
        }

        internal void Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; }
    }

    public struct Vector3
    {
    }

    public struct Quaternion
    {
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString()
        {
            return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a);
        }
    }
}
