// Stands in for Unity (UnityEngine): the object tree of a scene, its components and behaviours.
// Written from what the game's scripts call; the engine itself is not here.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>An object tests false once it is destroyed, as in Unity.</summary>
        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        public static void Destroy(Object obj, float t = 0f) => EngineHost.Destroy(obj, t);

        public static T FindObjectOfType<T>() where T : Component =>
            EngineHost.Live().SelectMany(obj => obj.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            EngineHost.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy =>
            active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only activation calls into the host here; deactivating sends nothing, whereas Unity
        /// calls OnDisable on the object's enabled behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy)
            {
                EngineHost.Activate(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
            {
                EngineHost.Wake(behaviour);
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>This object's component, else the first found depth first in its children.</summary>
        public T GetComponentInChildren<T>() =>
            transform.children.Select(child => child.gameObject.GetComponentInChildren<T>())
                .Prepend(GetComponent<T>()).FirstOrDefault(found => found != null);

        /// <summary>An active object by name, or by a path of names from a root joined by '/'.</summary>
        public static GameObject Find(string name)
        {
            if (!name.Contains('/'))
            {
                return EngineHost.Live().FirstOrDefault(obj => obj.name == name);
            }
            string[] names = name.Split('/');
            Transform found = EngineHost.Live().FirstOrDefault(obj => obj.transform.parent == null && obj.name == names[0])?.transform;
            for (int i = 1; i < names.Length && found != null; i++)
            {
                found = found.FindChild(names[i]);
            }
            return found != null && found.gameObject.activeInHierarchy ? found.gameObject : null;
        }

        /// <summary>
        /// A tag that no object carries gives null here; Unity throws if the tag is not defined in
        /// the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => EngineHost.Live().FirstOrDefault(obj => obj.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => EngineHost.Live().Where(obj => obj.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so setting it calls nothing, where Unity's enabled property sends
        /// OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);

        public void StopAllCoroutines() => EngineHost.StopCoroutines(this);

        /// <summary>Calls the named method after time seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) => EngineHost.After(time, () =>
        {
            if (this)
            {
                EngineHost.Send(this, methodName);
            }
        });
    }

    /// <summary>Position and rotation are kept in world space; the parent only orders the tree.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent => parentTransform;

        public void SetParent(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string name) => children.FirstOrDefault(child => child.gameObject.name == name);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }
}
