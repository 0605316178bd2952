// Stand-in for the Unity engine: objects, components and the hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>A component of type T on an object that is active in the hierarchy, or null.</summary>
        public static T FindObjectOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

        public static implicit operator bool(Object o) => o != null;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active => activeInHierarchy;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, unlike Unity, where a new GameObject gets a
            // plain Transform.
            transform = AddComponent<RectTransform>();
            Engine.objects.Add(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            // Only OnEnable and a later Start follow here; Unity sends Awake before OnEnable when
            // a script is added to an active object.
            if (component is MonoBehaviour script && activeInHierarchy)
            {
                Engine.Enable(script);
            }
            return component;
        }

        /// <summary>
        /// Objects that enter the active part of the hierarchy get OnEnable; those that leave it lose
        /// their coroutines.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was == activeInHierarchy)
            {
                return;
            }
            var moved = new List<GameObject>();
            Collect(moved);
            foreach (var o in moved)
            {
                if (!value)
                {
                    // Leaving the active hierarchy here only stops coroutines; Unity also sends
                    // OnDisable to the scripts.
                    Engine.Stop(o);
                }
                else if (o.activeInHierarchy)
                {
                    foreach (var script in o.GetComponents<MonoBehaviour>())
                    {
                        // Here every script gets OnEnable even when enabled is false; Unity skips
                        // disabled behaviours.
                        Engine.Enable(script);
                    }
                }
            }
        }

        void Collect(List<GameObject> list)
        {
            list.Add(this);
            foreach (var child in transform.children.Where(c => c.gameObject.activeSelf))
            {
                child.gameObject.Collect(list);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual void Tick(float seconds) { }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 position;

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];
        public int GetChildCount() => children.Count;
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool scheduled;
        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
        public static void print(object message) => Console.WriteLine(message);
    }

    public class Animator : Behaviour { }

    public class AudioSource : Behaviour
    {
        public float time;
        public bool isPlaying;
        public void Play() => isPlaying = true;
        internal override void Tick(float seconds) => time += isPlaying ? seconds : 0;
    }

    public class Sprite : Object { }
    public class Font : Object { }
    public class Texture : Object { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
