// Stand-in for Unity's objects, components and transforms (UnityEngine is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string mName;
        internal bool destroyed;

        public virtual string name { get { return mName; } set { mName = value; } }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        /// <summary>Takes effect at the end of the frame, as in Unity.</summary>
        public static void Destroy(Object obj) { Engine.DeferDestroy(obj); }
        public static Object Instantiate(Object original) { return Engine.Clone(original); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }
    }

    // The assets the scripts name: placeholders that carry a name.
    public class Sprite : Object { }
    public class Texture : Object { }
    public class Font : Object { }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        bool active = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            isPrefab = Engine.buildingPrefab;
            transform = new Transform();
            Attach(transform);
            Engine.Register(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        internal bool inScene { get { return !isPrefab && !destroyed; } }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c));
        }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.type) == null) AddComponent(req.type);
            Component c = (Component)Activator.CreateInstance(type);
            Attach(c);
            if (inScene && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, false); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, true); }
        /// <summary>
        /// Nothing is logged when no component has the method; Unity's default option requires a
        /// receiver and logs an error when none is found.
        /// </summary>
        void SendMessage(string methodName, object value, bool hasValue)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray())
                if (hasValue) Engine.Send(c, methodName, value); else Engine.Send(c, methodName);
        }

        /// <summary>Active scene objects only, as in Unity.</summary>
        public static GameObject Find(string name) { return Engine.Find(name); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

        internal bool awoken, started;
    }

    public class Behaviour : Component
    {
        bool mEnabled = true;
        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                if (awoken && gameObject.inScene && gameObject.activeInHierarchy)
                    Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine(string methodName)
        {
            // A name with no parameterless method throws a NullReferenceException here; Unity logs
            // an error and starts nothing.
            return StartCoroutine((IEnumerator)Engine.FindMethod(GetType(), methodName, 0).Invoke(this, null));
        }
        public void StopAllCoroutines() { Engine.StopCoroutines(this); }
        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object current;
        internal int resumeFrame;
        internal float resumeTime;
        internal bool done;
    }

    public class Transform : Component, IEnumerable
    {
        Transform mParent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get { return mParent; } set { SetParent(value); } }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            if (mParent != null) mParent.children.Remove(this);
            mParent = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (worldPositionStays) position = world;
            if (was != gameObject.activeInHierarchy) Engine.ActivationChanged(gameObject, !was);
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform FindChild(string name) { return Find(name); }
        /// <summary>A name or a path of names separated by '/'.</summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        /// <summary>Plainly the sum of the local positions up the tree.</summary>
        public Vector3 position
        {
            // Unity's position also applies each parent's rotation and scale.
            get { return mParent == null ? localPosition : mParent.position + localPosition; }
            set { localPosition = mParent == null ? value : value - mParent.position; }
        }
        public Quaternion rotation
        {
            get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
        /// <summary>About the z axis, the only one the scripts use.</summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            float a = angle * Mathf.Sign(axis.z) * (float)Math.PI / 180f;
            Vector3 d = position - point;
            position = point + new Vector3(d.x * (float)Math.Cos(a) - d.y * (float)Math.Sin(a), d.x * (float)Math.Sin(a) + d.y * (float)Math.Cos(a), d.z);
            localRotation = localRotation * Quaternion.Euler(0, 0, angle * Mathf.Sign(axis.z));
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }
    public class BoxCollider : Collider
    {
        public Vector3 size;
        public Vector3 center;
    }
    public class SphereCollider : Collider
    {
        public float radius;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// The limits are dropped here; Unity's RangeAttribute keeps them as its min and max
        /// fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}
