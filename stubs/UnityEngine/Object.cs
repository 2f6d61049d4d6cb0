// Stand-in for the Unity engine: objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// As in Unity, a destroyed object compares equal to null and is false as a bool.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        private static bool Alive(Object o) => o is not null && !o.destroyed;

        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => a is null || b is null ? !Alive(a) && !Alive(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj)
        {
            if (obj)
            {
                Engine.doomed.Add(obj);
            }
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Instantiate(original, position, rotation);

        public static T FindObjectOfType<T>() where T : Component => Engine.Active<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && transform.parent?.gameObject.activeInHierarchy != false;

        /// <summary>
        /// Prints a line such as "BottleCap hidden" on each real change, which Unity does not do;
        /// the tests count these lines.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value != activeSelf)
            {
                activeSelf = value;
                Engine.Print(name + (value ? " shown" : " hidden"));
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Inactive children are searched here too, unlike Unity's GetComponentInChildren(), which
        /// by default returns a component only from an active GameObject.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component => GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c is not null);

        public T GetComponentInParent<T>() where T : Component => GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() where T : Component => gameObject.GetComponentInParent<T>();

        internal Component Clone() => (Component)MemberwiseClone();
    }

    /// <summary>
    /// Keeps its position relative to its parent, so children move with it.
    /// </summary>
    public class Transform : Component
    {
        private Transform parentTransform;
        private Vector3 localPosition;
        internal List<Transform> children = new List<Transform>();
        public Quaternion rotation;

        public Vector3 position
        {
            // Rotation plays no part here: a child's world position is its parent's plus its
            // offset, while in Unity a rotated parent turns that offset.
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }
    }

    public class RectTransform : Transform
    {
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Runs the routine at once up to its first yield, as Unity does.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

        public void Invoke(string methodName, float time) => StartCoroutine(Later(methodName, time));

        private IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Call(this, methodName);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}
