// A plain stand-in for the Unity engine, not the engine: game objects, components and the 2D
// transform hierarchy, with only the members that the game's scripts and its host call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        internal Object Copy() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = Host.Clone(original as GameObject);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.roots.Add(copy);
            Host.Awake(copy);
            return copy as T;
        }

        /// <summary>Removes the game object and its children at the end of the frame, or after t seconds.</summary>
        public static void Destroy(Object obj, float t = 0f) => Host.destroys.Add(((GameObject)obj, Time.time + t));
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag = "Untagged";

        /// <summary>A new object is a root of the scene; a RectTransform among the types replaces its Transform.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Add(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (Type type in types.Where(t => t != typeof(RectTransform)))
                Add((Component)Activator.CreateInstance(type));
            Host.roots.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public void SetActive(bool value)
        {
            active = value;
            if (value) Host.Awake(this);
        }

        public static GameObject Find(string name) => Host.Find(name).FirstOrDefault(g => g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => Host.All.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);

        /// <summary>Calls the method after time seconds of scaled time, then every repeatRate seconds (once for a negative rate).</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.invokes.Add(new Host.Pending { target = this, method = methodName, due = Time.time + time, rate = repeatRate });

        public void CancelInvoke() => Host.invokes.RemoveAll(p => p.target == this);
        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(p => p.target == this && p.method == methodName);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    /// <summary>Local position and z angle under a parent; the world values are derived from the parents.</summary>
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        internal float angle;
        public Vector3 localPosition;

        public Transform parent => parentTransform;
        float worldAngle => angle + (parentTransform?.worldAngle ?? 0f);

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.Turn(localPosition, 1);
            set => localPosition = parentTransform == null ? value : parentTransform.Turn(value - parentTransform.position, -1);
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(0f, 0f, worldAngle);
            set => angle = value.angle - (parentTransform?.worldAngle ?? 0f);
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 up => Turn(new Vector3(0f, 1f, 0f), 1);

        Vector3 Turn(Vector3 v, float sign)
        {
            float r = sign * worldAngle * Mathf.Deg2Rad;
            return new Vector3(v.x * Mathf.Cos(r) - v.y * Mathf.Sin(r), v.x * Mathf.Sin(r) + v.y * Mathf.Cos(r), v.z);
        }

        /// <summary>Keeps the world position and rotation, as the engine does by default.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 keptPosition = position;
            Quaternion keptRotation = rotation;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Host.roots.Remove(gameObject);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else Host.roots.Add(gameObject);
            position = keptPosition;
            rotation = keptRotation;
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>Finds a descendant by a path of names; inactive ones are found too.</summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
                found = found?.children.FirstOrDefault(c => c.gameObject.name == part);
            return found;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = value; }
    }
}
