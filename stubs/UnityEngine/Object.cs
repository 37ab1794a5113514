// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with only the members that the game's scripts and the start call.
// Transforms keep world values; a parent does not move its children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Anything the engine owns or loads: scene objects, components and assets.
    /// </summary>
    public class Object
    {
        public string name;

        #region scene control
        /// <summary>
        /// A GameObject leaves the scene with its children at once; a component leaves its object.
        /// </summary>
        public static void Destroy(Object target)
        {
            if (target is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            var game_object = (GameObject)target;
            game_object.transform.SetParent(null);
            Engine.objects.RemoveAll(g => g == game_object || g.transform.IsChildOf(game_object.transform));
        }

        /// <summary>
        /// Copies a prefab's components into a new scene object, woken at once.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            foreach (var component in original.components.Where(c => c is not Transform))
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (var component in copy.components.ToArray())
            {
                Engine.Wake(component);
            }
            return copy;
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.persistent = true;
        }

        /// <summary>
        /// The first component of that type on an active scene object, or null.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            return Engine.Live().SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
        }
        #endregion
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent;
        bool active = true;

        /// <summary>
        /// A new object joins the loaded scene.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Calls the method of that name on every script of this object, private ones too.
        /// </summary>
        public void SendMessage(string method_name, object value)
        {
            foreach (var component in components.ToArray())
            {
                Engine.Call(component, method_name, value);
            }
        }

        #region searches: active objects only
        public static GameObject Find(string name)
        {
            return Engine.Live().FirstOrDefault(g => g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Live().Where(g => g.tag == tag).ToArray();
        }
        #endregion
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine up to its first yield now and resumes it on later frames.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Run(this, routine);
        }
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Children keep the order in which they were added.
        /// </summary>
        public void SetParent(Transform new_parent)
        {
            parent?.children.Remove(this);
            parent = new_parent;
            new_parent?.children.Add(this);
        }

        public bool IsChildOf(Transform ancestor)
        {
            return this == ancestor || (parent != null && parent.IsChildOf(ancestor));
        }

        #region movement
        /// <summary>
        /// Moves along the object's own axes.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        public void Rotate(Vector3 eulers, Space relative_to = Space.Self)
        {
            rotation = relative_to == Space.World ? Quaternion.Euler(eulers) * rotation : rotation * Quaternion.Euler(eulers);
        }

        public void Rotate(Vector3 axis, float angle)
        {
            rotation = rotation * Quaternion.AngleAxis(angle, axis);
        }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }

        /// <summary>
        /// A world point as seen from this object: x right, y up, z ahead.
        /// </summary>
        public Vector3 InverseTransformPoint(Vector3 point)
        {
            return Quaternion.Inverse(rotation) * (point - position);
        }
        #endregion
    }
}
