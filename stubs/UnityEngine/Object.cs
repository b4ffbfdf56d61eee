// Stand-in for the Unity engine: the object model (objects, game objects, components, transforms),
// so that the game's scripts run outside Unity. It is not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public enum HideFlags
    {
        None,
        DontSave
    }

    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }
        public HideFlags hideFlags { get; set; }

        /// <summary>
        /// This stub overloads no ==, so a destroyed object still compares unequal to null even
        /// though it reads as false, unlike Unity, where it equals null.
        /// </summary>
        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        public static void Destroy(Object obj, float t = 0) => PlayerLoop.destroys.Add((obj, Time.time + t));

        internal virtual void DestroyNow() => destroyed = true;

        public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() => GameObject.objects.Where(o => o.InScene && o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();

        /// <summary>
        /// Clones the hierarchy of original with its components, points every reference inside the
        /// clone at the clone's own part, places it, then runs Awake.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            foreach (var part in original.GetComponentsInChildren<Transform>().Select(t => t.gameObject))
            {
                // MemberwiseClone copies every field, serialized or not, while Unity's Instantiate
                // copies only serialized data.
                map[part] = (Object)part.MemberwiseClone();
                foreach (var component in part.components)
                {
                    map[component] = (Object)component.MemberwiseClone();
                }
            }
            foreach (var clone in map.Values)
            {
                for (var type = clone.GetType(); type != typeof(object); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(clone);
                        if (value is Object part && map.TryGetValue(part, out var mapped))
                        {
                            field.SetValue(clone, mapped);
                        }
                        else if (value is IList list && !field.FieldType.IsArray)
                        {
                            var copy = (IList)Activator.CreateInstance(field.FieldType);
                            foreach (var item in list)
                            {
                                copy.Add(item is Object i && map.TryGetValue(i, out var m) ? m : item);
                            }
                            field.SetValue(clone, copy);
                        }
                        else if (value is IDictionary)
                        {
                            field.SetValue(clone, Activator.CreateInstance(field.FieldType, value));
                        }
                    }
                }
            }
            // The clone keeps the original's name here; Unity adds "(Clone)" to it.
            var root = (GameObject)map[original];
            root.isPrefab = false;
            root.transform.position = position;
            root.transform.rotation = rotation;
            GameObject.objects.AddRange(map.Values.OfType<GameObject>());
            foreach (var component in map.Values.OfType<MonoBehaviour>())
            {
                PlayerLoop.Call(component, "Awake");
            }
            return root;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> objects = new();
        internal List<Component> components = new();
        internal bool isPrefab;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            objects.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool InScene => !destroyed && !transform.root.gameObject.isPrefab;

        /// <summary>
        /// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Adds a component; on an object in the scene its Awake runs at once.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            if (transform != null)
            {
                PlayerLoop.Call(component, "Awake");
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() => components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        internal override void DestroyNow()
        {
            transform.SetParent(null);
            foreach (var part in GetComponentsInChildren<Transform>())
            {
                part.gameObject.destroyed = true;
                part.gameObject.components.ForEach(c => c.destroyed = true);
                objects.Remove(part.gameObject);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    /// <summary>
    /// Keeps the local pose; the world pose follows the parent, so children move and turn with it.
    /// </summary>
    public class Transform : Component
    {
        internal List<Transform> children = new();
        private Transform parentTransform;
        private Quaternion localRotation = Quaternion.identity;

        public Vector3 localPosition { get; set; }
        public Transform parent => parentTransform;
        internal Transform root => parent == null ? this : parent.root;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.rotation * localPosition + parent.position;
            set => localPosition = parent == null ? value : parent.rotation.Inverse() * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : parent.rotation.Inverse() * value;
        }

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }

        public void SetParent(Transform newParent)
        {
            var worldPosition = position;
            var worldRotation = rotation;
            parent?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        public void LookAt(Vector3 worldPosition) => forward = worldPosition - position;
    }
}
