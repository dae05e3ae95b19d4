// Stand-in for UnityEngine's object model (Object, GameObject, Component, MonoBehaviour, Transform):
// a plain scene graph that keeps Unity's activation rules; Engine.cs plays the player loop. Not Unity.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A plain scene graph in which each object keeps a component list that starts with its
    /// Transform. Parents decide whether an object is active, and MonoBehaviour.Sync turns that
    /// into Awake, OnEnable and OnDisable calls through Engine.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>Removes a component from its object at once (the stand-ins destroy only components).</summary>
        public static void Destroy(Object o)
        {
            // Only components pass this cast, so a GameObject throws here, where Unity would
            // destroy it. Unlike Unity, neither OnDisable nor OnDestroy is called on a destroyed
            // script.
            var c = (Component)o;
            c.destroyed = true;
            c.gameObject.components.Remove(c);
            if (c is MonoBehaviour b)
            {
                b.enabledState = false;
                Engine.Stop(b);
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Renderer renderer => GetComponent<Renderer>();
        public Collider collider => GetComponent<Collider>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        /// <summary>On an active object Awake and OnEnable run at once; on an inactive one they wait until it is first active.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            (c as MonoBehaviour)?.Sync();
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName, object value = null) => Engine.Send(this, methodName, value);

        /// <summary>
        /// Matches the plain name only, while Unity's Find also takes a slash-separated path.
        /// </summary>
        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(o => o.name == name);
        public static GameObject FindWithTag(string tag) => Engine.Active().FirstOrDefault(o => o.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Renderer renderer => gameObject.renderer;
        public Rigidbody rigidbody => gameObject.rigidbody;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        /// <summary>Components on the active objects of this subtree, this object included.</summary>
        public T[] GetComponentsInChildren<T>() where T : Component =>
            transform.Subtree().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, enabledState, started;

        /// <summary>Runs the routine at once up to its first yield; the host loop resumes it.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);

        /// <summary>As in Unity, stops only routines started by name; no script starts one that way.</summary>
        public void StopCoroutine(string methodName) { }

        public void StopAllCoroutines() => Engine.Stop(this);

        /// <summary>Brings Awake / OnEnable / OnDisable in line with whether the object is active in the hierarchy.</summary>
        internal void Sync()
        {
            if (destroyed) return;
            if (gameObject.activeInHierarchy && !awoken)
            {
                awoken = true;
                Engine.Call(this, "Awake");
            }
            bool on = gameObject.activeInHierarchy;
            if (on && !enabledState)
            {
                enabledState = true;
                Engine.Call(this, "OnEnable");
            }
            else if (!on && enabledState)
            {
                enabledState = false;
                Engine.Stop(this);
                Engine.Call(this, "OnDisable");
            }
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>HOST: the scene sets parents; activation follows the new parent.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                Engine.Refresh(gameObject);
            }
        }

        public Vector3 position
        {
            // Ignores the parents' scale, unlike Unity, whose world position scales the local
            // position by the parent's scale.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : parent.rotation.Inverse() * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : parent.rotation.Inverse() * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

        internal IEnumerable<GameObject> Subtree() =>
            new[] { gameObject }.Concat(children.ToList().SelectMany(c => c.Subtree()));
    }
}
