// Stands in for the Unity engine: objects, components and the scene's hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.components.Clear();
            // Only this object's own components are copied, field by field with MemberwiseClone;
            // its children are not cloned, unlike Unity, which clones the whole hierarchy.
            foreach (var component in original.components)
            {
                copy.Attach(component.Copy());
            }
            copy.Visit(behaviour => behaviour.Wake());
            return copy;
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            PlayerLoop.destroyed.Add(obj);
        }

        /// <summary>
        /// Throws InvalidCastException for a component, which Unity accepts by keeping the
        /// component's object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.scene.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, destroyed, asset;

        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            scene.Add(this);
        }

        // An object outside the scene, as a prefab asset is: no messages, and no Find sees it.
        public static GameObject CreatePrefab(string name)
        {
            var prefab = new GameObject(name) { asset = true };
            scene.Remove(prefab);
            return prefab;
        }

        public Transform transform => GetComponent<Transform>();

        public bool activeInHierarchy => !asset && !destroyed && activeSelf
            && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // Wakes the behaviours that become active; stops the coroutines of those that don't.
        public void SetActive(bool value)
        {
            activeSelf = value;
            Visit(behaviour =>
            {
                behaviour.Wake();
                if (!behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.routines.Clear();
                }
            });
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            (component as Behaviour)?.Wake();
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        internal void Visit(Action<Behaviour> action)
        {
            foreach (var behaviour in components.OfType<Behaviour>().ToList())
            {
                action(behaviour);
            }
            foreach (var child in transform.children.ToList())
            {
                child.gameObject.Visit(action);
            }
        }

        internal void Remove()
        {
            destroyed = true;
            scene.Remove(this);
            transform.parent?.children.Remove(transform);
            foreach (var child in transform.children.ToList())
            {
                child.gameObject.Remove();
            }
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name only; unlike Unity, a path with slashes finds nothing.
            return scene.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array here, where Unity throws.
            return scene.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            eulerAngles = new Vector3(eulerAngles.x + xAngle, eulerAngles.y + yAngle, eulerAngles.z + zAngle);
        }

        internal override Component Copy()
        {
            var copy = (Transform)base.Copy();
            copy.parent = null;
            copy.children = new List<Transform>();
            return copy;
        }
    }

    // A component that gets the engine's messages (Awake, Start, FixedUpdate, Update) by name.
    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;
        internal List<PlayerLoop.Routine> routines = new List<PlayerLoop.Routine>();
        internal List<PlayerLoop.Invocation> invocations = new List<PlayerLoop.Invocation>();

        internal void Wake()
        {
            if (!awoken && gameObject.activeInHierarchy)
            {
                awoken = true;
                PlayerLoop.Send(this, "Awake");
            }
        }

        internal override Component Copy()
        {
            var copy = (Behaviour)base.Copy();
            copy.awoken = copy.started = false;
            copy.routines = new List<PlayerLoop.Routine>();
            copy.invocations = new List<PlayerLoop.Invocation>();
            return copy;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            var running = new PlayerLoop.Routine { body = routine };
            if (PlayerLoop.Step(running))
            {
                routines.Add(running);
            }
        }

        public void StopAllCoroutines()
        {
            routines.Clear();
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invocations.Add(new PlayerLoop.Invocation { method = methodName, next = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke()
        {
            invocations.Clear();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
