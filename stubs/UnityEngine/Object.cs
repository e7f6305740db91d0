// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only what the game's scripts call, behaving as the engine does for them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }

    public enum Space { World, Self }

    public class Object
    {
        internal bool destroyed;
        string m_Name = "";

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object other ? this == other : IsNull(this) && o == null; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object Instantiate(Object original) { return Engine.Clone(original, true); }
        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            go.transform.root.gameObject.keep = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        /// <summary>
        /// Only components are searched in this stub, so asking for GameObject gives an empty
        /// array, unlike Unity, which returns the active GameObjects.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            return Engine.ActiveOf<Component>().Where(type.IsInstanceOfType).ToArray<Object>();
        }

        public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool asset;
        internal bool keep;
        [SerializeField] bool m_Active = true;
        Transform m_Transform;

        public GameObject(string name)
        {
            this.name = name;
            asset = Engine.assetDepth > 0;
            m_Transform = AddComponent<Transform>();
            if (!asset) Engine.objects.Add(this);
        }

        internal void SetActiveRaw(bool active) { m_Active = active; }

        public string tag = "Untagged";

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_Active; } }

        public bool activeInHierarchy
        {
            get { return m_Active && !asset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == m_Active) return;
            List<MonoBehaviour> before = Engine.ActiveComponents(this);
            m_Active = value;
            Engine.ActivationChanged(before, Engine.ActiveComponents(this));
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            Engine.FillSerializedDefaults(c);
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        /// <summary>
        /// This stub also searches inactive objects, unlike Unity, which without includeInactive
        /// returns only components on active GameObjects.
        /// </summary>
        public T GetComponentInChildren<T>() where T : class
        {
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return null;
        }

        public void SendMessage(string methodName) { Engine.Send(this, methodName, null); }
        public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, new[] { value }); }

        /// <summary>
        /// Names are compared whole here, so a path with '/' never matches, unlike Unity, which
        /// follows such a path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (value == m_Enabled) return;
                m_Enabled = value;
                Engine.EnabledChanged(this);
            }
        }
    }

    public class Coroutine { internal IEnumerator routine; internal MonoBehaviour owner; internal int frame; }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, time = Time.time + time }); }

        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(p => p.owner == this && p.method == methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine((IEnumerator)Engine.Call(this, methodName, null)); }

        public void StopAllCoroutines() { Engine.routines.RemoveAll(r => r.owner == this); }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Vector3 m_LocalScale = new Vector3(1, 1, 1);
        [SerializeField] float m_LocalAngle;
        Transform m_Parent;

        public Transform parent
        {
            get { return m_Parent; }
            // World position and angle are kept but local scale is not, so world scale changes
            // under a scaled parent, unlike Unity, which keeps world scale too.
            set
            {
                Vector3 world = position;
                float angle = WorldAngle;
                m_Parent?.children.Remove(this);
                m_Parent = value;
                m_Parent?.children.Add(this);
                position = world;
                m_LocalAngle = angle - (m_Parent == null ? 0 : m_Parent.WorldAngle);
            }
        }

        internal void SetParentRaw(Transform p) { m_Parent = p; p.children.Add(this); }

        public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }

        internal float WorldAngle { get { return m_LocalAngle + (m_Parent == null ? 0 : m_Parent.WorldAngle); } }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            float r = degrees * Mathf.Deg2Rad, c = (float)Math.Cos(r), s = (float)Math.Sin(r);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }

        Vector3 LossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.LossyScale, m_LocalScale); } }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.position + Turn(Vector3.Scale(m_Parent.LossyScale, m_LocalPosition), m_Parent.WorldAngle); }
            set
            {
                if (m_Parent == null) { m_LocalPosition = value; return; }
                Vector3 d = Turn(value - m_Parent.position, -m_Parent.WorldAngle), s = m_Parent.LossyScale;
                m_LocalPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            }
        }

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        public Vector3 right { get { return Turn(new Vector3(1, 0, 0), WorldAngle); } }

        /// <summary>
        /// Only the axis's z part is used and relativeTo is ignored, unlike Unity, which rotates in
        /// three dimensions.
        /// </summary>
        public void Rotate(Vector3 axis, float angle, Space relativeTo) { m_LocalAngle += axis.z * angle; }
        /// <summary>
        /// x and y are ignored here, unlike Unity.
        /// </summary>
        public void Rotate(float x, float y, float z) { m_LocalAngle += z; }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position = position + (relativeTo == Space.Self ? Turn(translation, WorldAngle) : translation);
        }

        public void Translate(float x, float y, float z, Space relativeTo = Space.Self) { Translate(new Vector3(x, y, z), relativeTo); }

        /// <summary>
        /// Only direct children are searched and '/' paths are not followed, unlike Unity.
        /// </summary>
        public Transform Find(string name)
        {
            foreach (Transform child in children)
                if (child.gameObject.name == name) return child;
            return null;
        }

        public Transform FindChild(string name) { return Find(name); }
    }
}
