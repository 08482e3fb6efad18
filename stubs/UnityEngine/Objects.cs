// A plain stand-in for the Unity engine: scene objects, their components and the scripts' messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>Takes the object out of the scene at the end of the frame in which t seconds have passed.</summary>
        public static void Destroy(GameObject obj, float t = 0) => Host.destroys.Add((obj, Time.time + t));

        /// <summary>Puts a copy of the object, with copies of its components, into the scene.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.SetActive(original.activeSelf);
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            foreach (var component in original.components.Where(c => c is not Transform))
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();

        /// <summary>A new object stands in the scene; a prefab is one that the host takes out of it.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.Objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component => (T)Add(typeof(T));

        Component Add(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(required.type.IsInstanceOfType))
                    Add(required.type);
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject FindGameObjectWithTag(string tag) => Host.Objects.Find(o => o.activeSelf && o.tag == tag);

        /// <summary>Calls the method of that name, private or public, on each script of the object.</summary>
        internal void Send(string message, params object[] args)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
                script.Call(message, args);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal void Call(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public class Camera : Behaviour
    {
        public static Camera main => Host.Objects.Where(o => o.activeSelf && o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    /// <summary>Position and rotation, kept relative to the parent, so that a child moves and turns with it.</summary>
    public class Transform : Component
    {
        Vector3 localPosition;
        Transform up;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => up == null ? localPosition : up.position + up.rotation.Rotate(localPosition);
            set => localPosition = up == null ? value : up.rotation.inverse.Rotate(value - up.position);
        }

        public Quaternion rotation => up == null ? localRotation : up.rotation * localRotation;
        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward => rotation.Rotate(Vector3.forward);
        public Vector3 right => rotation.Rotate(Vector3.right);

        /// <summary>Setting it keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => up;
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                up = value;
                position = worldPosition;
                localRotation = up == null ? worldRotation : up.rotation.inverse * worldRotation;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour { }
}
