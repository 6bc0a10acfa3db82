// Stand-in for the Unity engine: objects, components, behaviours and transforms.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal long id = ++Engine.lastId;

        internal virtual bool IsDestroyed => false;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.IsDestroyed;
            bool bNull = b is null || b.IsDestroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        public override bool Equals(object o) => ReferenceEquals(this, o);

        public override int GetHashCode() => id.GetHashCode();

        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = original.Copy(null);
            copy.name = original.name + "(Clone)";
            if (Engine.inFrame)
            {
                Engine.Awaken(copy);
            }
            return copy;
        }

        /// <summary>
        /// Only a GameObject is queued for removal here, and passing a component does nothing in
        /// this stub, unlike Unity, which removes that component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                Engine.pendingDestroy.Add(go);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        private bool active = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf => active;

        internal bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        internal override bool IsDestroyed => destroyed;

        public void SetActive(bool value)
        {
            active = value;
            if (value && Engine.inFrame)
            {
                Engine.Awaken(this);
            }
        }

        /// <summary>
        /// No Awake runs when a component is added here, unlike Unity, which calls Awake at once on
        /// an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public static GameObject Find(string name) => Engine.objects.Find(go => go.activeInHierarchy && go.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(go => go.activeInHierarchy && go.tag == tag);

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, layer = layer, active = active };
            copy.components.Clear();
            foreach (Component component in components)
            {
                Component clone = component is Transform ? copy.transform : component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        internal override bool IsDestroyed => gameObject.destroyed;

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Clone()
        {
            Component clone = (Component)MemberwiseClone();
            clone.id = ++Engine.lastId;
            return clone;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake;
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Call { owner = this, method = methodName, at = Engine.time + time });

        public void CancelInvoke() => Engine.invokes.RemoveAll(call => call.owner == this);

        internal override Component Clone()
        {
            MonoBehaviour clone = (MonoBehaviour)base.Clone();
            clone.awake = false;
            clone.started = false;
            return clone;
        }
    }

    public class Transform : Component, IEnumerable
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Vector3 position
        {
            // World position here is just the sum of local positions up the chain, unlike Unity,
            // where a parent's rotation and scale also apply.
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

        public void Translate(Vector3 translation) => position += translation;

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }
}
