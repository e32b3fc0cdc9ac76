// Stand-in for the Unity engine (not rebuilt): objects, game objects, components and transforms.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object other && this == other;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only a GameObject original is copied. A component passed here reaches Engine.Copy as
        /// null, whereas Unity copies the component's game object and returns the copied component.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = Engine.Copy(original as GameObject);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Activate(copy);
            return copy as T;
        }

        public static void Destroy(Object obj) => Engine.s_listPendingDestroy.Add(obj);

        /// <summary>
        /// Sets the flag on any object, child or root. Unity applies it only to root game objects
        /// and warns for the others.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).m_bKept = true;
    }

    public sealed class GameObject : Object
    {
        internal List<Component> m_listComponents = new List<Component>();
        internal bool m_bActiveSelf = true, m_bKept, m_bAsset;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Created(this);
        }

        public bool activeInHierarchy => m_bActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T GetComponent<T>() => m_listComponents.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        // A RectTransform added to a new object takes the place of its Transform, as in Unity.
        internal Component Add(Component c)
        {
            c.gameObject = this;
            if (c is Transform t)
            {
                if (transform != null)
                    m_listComponents.Remove(transform);
                m_listComponents.Insert(0, transform = t);
            }
            else
                m_listComponents.Add(c);
            if (c is MonoBehaviour b && !m_bAsset && !Engine.s_bBuilding && activeInHierarchy)
                Engine.Wake(b);
            return c;
        }

        public void SetActive(bool value)
        {
            if (m_bActiveSelf == value)
                return;
            bool bWasActive = activeInHierarchy;
            m_bActiveSelf = value;
            if (!bWasActive && activeInHierarchy)
                Engine.Activate(this);
            else if (bWasActive && !activeInHierarchy)
                Engine.Deactivate(this);
        }

        // This object and its descendants.
        internal IEnumerable<GameObject> Tree(bool bActiveOnly = false) =>
            new[] { this }.Concat(transform.m_listChildren.ToList()
                .Where(c => !bActiveOnly || c.gameObject.m_bActiveSelf)
                .SelectMany(c => c.gameObject.Tree(bActiveOnly)));

        public static GameObject Find(string name) => Engine.Find(name);

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.s_listObjects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool m_bAwoken, m_bStarted;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        Transform m_pParent;
        internal List<Transform> m_listChildren = new List<Transform>();

        public Transform parent
        {
            get => m_pParent;
            set => SetParent(value);
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 vPosition = position, vScale = lossyScale;
            Quaternion qRotation = rotation;
            m_pParent?.m_listChildren.Remove(this);
            m_pParent = p;
            p?.m_listChildren.Add(this);
            if (!worldPositionStays)
                return;
            position = vPosition;
            rotation = qRotation;
            localScale = p == null ? vScale : Vector3.Unscale(vScale, p.lossyScale);
        }

        internal Vector3 lossyScale => m_pParent == null ? localScale : Vector3.Scale(m_pParent.lossyScale, localScale);

        public Vector3 position
        {
            get => m_pParent == null ? localPosition : m_pParent.position + m_pParent.rotation * Vector3.Scale(m_pParent.lossyScale, localPosition);
            set => localPosition = m_pParent == null ? value : Vector3.Unscale(Quaternion.Inverse(m_pParent.rotation) * (value - m_pParent.position), m_pParent.lossyScale);
        }

        public Quaternion rotation
        {
            get => m_pParent == null ? localRotation : m_pParent.rotation * localRotation;
            set => localRotation = m_pParent == null ? value : Quaternion.Inverse(m_pParent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        // A direct child by name.
        public Transform Find(string n) => m_listChildren.FirstOrDefault(c => c.gameObject.name == n);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>
        /// Reads and writes the local x and y with no anchor or pivot offset. Unity measures this
        /// from the anchors' reference point instead.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
