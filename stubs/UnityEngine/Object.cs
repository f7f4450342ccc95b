// Stand-in for the Unity engine: objects, components and scripts. See ../../../shared/ENGINE.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

#pragma warning disable CS0660, CS0661 // == compares like Unity's, Equals stays by reference
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Engine.Instantiate(original, position, rotation);

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        /// <summary>
        /// Only GameObjects can be destroyed here: a component passed in fails the cast, whereas
        /// Unity removes just that component.
        /// </summary>
        public static void Destroy(Object obj, float t) => Engine.Destroy((GameObject)obj, t);

        public static T[] FindObjectsOfType<T>() where T : Object
            => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
    }
#pragma warning restore CS0660, CS0661

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; internal set; }

        public bool activeSelf { get; internal set; } = true;

        // Active means this object and all its parents are active.
        internal bool activeInHierarchy
            => activeSelf && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes here; Unity also sends OnEnable or OnDisable to the scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        // A Transform added to a new object (a RectTransform) takes the place of its plain one.
        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable runs here when a component is added, unlike Unity.
            T component = new T { gameObject = this };
            if (component is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag)
            => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }
}
