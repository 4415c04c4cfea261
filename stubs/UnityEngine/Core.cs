/*
 * Stand-in for the Unity engine's object model (UnityEngine): Object, GameObject, Component,
 * Transform, RectTransform, Behaviour, MonoBehaviour, coroutines and the frame loop (EngineLoop,
 * which is the stand-in's own and no engine API). It keeps the state the game sets and reads back
 * and sends the engine's messages by reflection; it draws nothing and simulates no physics.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the engine's object model in plain lists. Each GameObject owns its components and a
    /// RectTransform. Root objects and the components of non-asset objects are registered in
    /// EngineLoop, and EngineLoop.Step advances a fixed 1/30 s frame: it ticks operations, sends
    /// Start and Update by reflection, resumes coroutines, raises Frame and runs queued destroys.
    /// Activation changes travel down the tree through ActiveChanged and Propagate, which wake
    /// components or send OnDisable. Instantiate copies a tree through Cloner, which remaps
    /// references inside the tree before the copies are registered and woken.
    /// </summary>
    public class Object
    {
        private string m_Name = "";
        [NonSerialized] internal bool m_Destroyed;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        internal Object CopyAsset() { return (Object)MemberwiseClone(); }

        internal static bool IsDead(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xDead = IsDead(x), yDead = IsDead(y);
            if (xDead || yDead)
                return xDead && yDead;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object exists) { return !IsDead(exists); }

        /// <summary>
        /// Equality here is by reference, so a destroyed object's Equals(null) is false. Unity's
        /// Equals instead treats a destroyed object as equal to null, as == does.
        /// </summary>
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>Destroyed at the end of the frame (after t seconds when t is given).</summary>
        public static void Destroy(Object obj, float t = 0f) { EngineLoop.QueueDestroy(obj, t); }

        public static void DestroyImmediate(Object obj) { EngineLoop.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
                go.transform.root.gameObject.m_DontDestroyOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return Cloner.Clone(original, null, false); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Cloner.Clone(original, parent, false); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return Cloner.Clone(original, parent, worldPositionStays); }
    }

    /// <summary>Base of the data assets (and the stand-ins of library assets).</summary>
    public class ScriptableObject : Object
    {
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal bool m_ActiveSelf = true;
        [NonSerialized] internal bool m_IsAsset;
        [NonSerialized] internal bool m_DontDestroyOnLoad;
        private readonly Transform m_Transform;

        public GameObject(string name) : this(name, false, true) { }

        internal GameObject(string name, bool asset, bool root)
        {
            this.name = name;
            m_IsAsset = asset;
            m_Transform = new RectTransform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (root && !asset)
                EngineLoop.s_Roots.Add(this);
        }

        /// <summary>
        /// Stand-in only: an object that stands for a scene object or a loaded prefab. Transform.Find
        /// on it makes each missing child on first ask, and GetComponent adds a missing component.
        /// </summary>
        public bool BlankFilled { get; set; }

        /// <summary>Stand-in only: a new, active, blank-filled root object in the scene.</summary>
        public static GameObject CreateBlank(string name)
        {
            return new GameObject(name) { BlankFilled = true };
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return !m_IsAsset && !m_Destroyed && m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
                return;
            bool before = activeInHierarchy;
            m_ActiveSelf = value;
            EngineLoop.ActiveChanged(this, before);
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(require.m_Type0, false) == null)
                    AddComponent(require.m_Type0);
            }
            Component component = EngineLoop.Create(type);
            component.m_GameObject = this;
            m_Components.Add(component);
            if (BlankFilled)
                FillReferences(component);
            EngineLoop.Attached(component);
            return component;
        }

        /// <summary>
        /// A blank object stands for one whose inspector references were set: each engine-typed public
        /// reference field, and each [SerializeField] one of any component type, left null points at
        /// a child of the field's name.
        /// </summary>
        private void FillReferences(Component component)
        {
            for (Type t = component.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.GetValue(component) != null
                        || !(f.IsPublic ? f.FieldType.Namespace?.StartsWith("UnityEngine") == true : f.IsDefined(typeof(SerializeField)))
                        || !(f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType)))
                        continue;
                    Transform child = transform.Find(f.Name);
                    f.SetValue(component, f.FieldType == typeof(GameObject) ? child.gameObject : (object)child.GetComponent(f.FieldType));
                }
            }
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type) { return GetComponent(type, BlankFilled); }

        internal Component GetComponent(Type type, bool fill)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                    return c;
            }
            if (fill && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !m_Destroyed)
                return AddComponent(type);
            return null;
        }

        public T[] GetComponents<T>() { return m_Components.Where(c => !c.m_Destroyed).OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.m_IsAsset)
                return;
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.m_Transform.m_Children)
                Collect(child.gameObject, includeInactive, found);
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }

        public override string name
        {
            get { return m_GameObject != null ? m_GameObject.name : base.name; }
            set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; }
        }

        public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public enum Space
    {
        Self = 1
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition = Vector3.zero;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        internal virtual void CopyFrom(Transform other)
        {
            m_LocalPosition = other.m_LocalPosition;
            m_LocalRotation = other.m_LocalRotation;
            m_LocalScale = other.m_LocalScale;
        }

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { m_LocalRotation = Quaternion.Euler(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        /// <summary>The product of the scales up the chain (rotation is not taken into account).</summary>
        public Vector3 lossyScale
        {
            get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        /// <summary>
        /// The point is scaled by the whole chain's lossyScale and then rotated. This gives a
        /// different result from Unity's product of parent matrices when the chain combines a
        /// non-uniform scale with a rotation.
        /// </summary>
        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            Vector3 scale = lossyScale;
            return new Vector3(Divide(local.x, scale.x), Divide(local.y, scale.y), Divide(local.z, scale.z));
        }

        private static float Divide(float value, float by) { return by == 0f ? 0f : value / by; }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers);
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }

        public int childCount { get { return m_Children.Count; } }

        public Transform GetChild(int index) { return m_Children[index]; }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == m_Parent)
                return;
            for (Transform p = parent; p != null; p = p.m_Parent)
            {
                if (p == this)
                    throw new InvalidOperationException("A transform can't be parented under itself.");
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            bool before = gameObject.activeInHierarchy;
            Detach();
            if (parent == null)
            {
                if (!gameObject.m_IsAsset && !m_Destroyed)
                    EngineLoop.s_Roots.Add(gameObject);
            }
            else
            {
                m_Parent = parent;
                parent.m_Children.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = m_Parent == null ? Vector3.one : m_Parent.lossyScale;
                m_LocalScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
            EngineLoop.ActiveChanged(gameObject, before);
        }

        internal void Detach()
        {
            if (m_Parent != null)
                m_Parent.m_Children.Remove(this);
            else
                EngineLoop.s_Roots.Remove(gameObject);
            m_Parent = null;
        }

        /// <summary>
        /// The descendant at that path of child names ("a/b/c"), or null. On a blank-filled object a
        /// missing child is made (blank-filled too) on first ask.
        /// </summary>
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0)
                    continue;
                Transform next = current.m_Children.FirstOrDefault(c => c.name == part && !c.m_Destroyed);
                if (next == null)
                {
                    if (!current.gameObject.BlankFilled || current.m_Destroyed)
                        return null;
                    var child = new GameObject(part, current.gameObject.m_IsAsset, false) { BlankFilled = true };
                    child.transform.m_Parent = current;
                    current.m_Children.Add(child.transform);
                    next = child.transform;
                }
                current = next;
            }
            return current;
        }

        public void SetSiblingIndex(int index)
        {
            if (m_Parent == null)
                return;
            m_Parent.m_Children.Remove(this);
            index = Math.Max(0, Math.Min(index, m_Parent.m_Children.Count));
            m_Parent.m_Children.Insert(index, this);
        }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public IEnumerator GetEnumerator() { return m_Children.ToList().GetEnumerator(); }
    }

    /// <summary>
    /// A UI transform. Every stand-in object carries one, so UI and scene code alike find it. The
    /// anchored position is the local position's x and y; the rect is sizeDelta around the pivot.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect
        {
            get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
        }

        internal override void CopyFrom(Transform other)
        {
            base.CopyFrom(other);
            if (other is RectTransform r)
            {
                sizeDelta = r.sizeDelta;
                pivot = r.pivot;
            }
        }
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;
        [NonSerialized] internal bool m_Awoken;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                if (m_Awoken && gameObject != null && gameObject.activeInHierarchy && !m_Destroyed)
                    EngineLoop.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && gameObject != null && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return EngineLoop.StartRoutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.m_Stopped = true;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal object m_Wait;
        internal double m_WaitUntil;
        internal int m_LastFrame = -1;
        internal bool m_Done;
        internal bool m_Stopped;

        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>An operation that finishes over a few frames; coroutines yielding it wait for isDone.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        /// <summary>
        /// Ignored in this stub: an operation finishes whenever its Tick says so. In Unity, a scene
        /// load with this set to false holds at 0.9 progress, and isDone stays false until it is
        /// set back to true.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;

        /// <summary>Called once per frame until it sets isDone.</summary>
        internal virtual void Tick()
        {
            progress = 1f;
            isDone = true;
        }
    }

    /// <summary>
    /// Stand-in only, no engine API: the frame loop and the registry of live objects.
    /// </summary>
    public static class EngineLoop
    {
        public const float FrameTime = 1f / 30f;

        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        internal static readonly List<Component> s_Components = new List<Component>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> s_Operations = new List<AsyncOperation>();
        private static readonly List<KeyValuePair<Object, double>> s_Destroys = new List<KeyValuePair<Object, double>>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Raised once per frame after the coroutines; tweens and animations advance on it.</summary>
        public static event Action Frame;

        /// <summary>The live root objects of the scene, in the order they became roots.</summary>
        public static IReadOnlyList<GameObject> Roots { get { return s_Roots; } }

        /// <summary>
        /// Runs one frame: time advances by 1/30 s, pending operations and scene loads run, then
        /// Start where still due, Update, the coroutines, the Frame event, the queued destroys, and
        /// one-frame input is cleared.
        /// </summary>
        public static void Step()
        {
            Time.Advance(FrameTime);
            foreach (AsyncOperation op in s_Operations.ToList())
            {
                op.Tick();
                if (op.isDone)
                    s_Operations.Remove(op);
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                // An object destroyed before its first frame (say, in Awake) never starts.
                if (!b.m_Started && b.m_Awoken && b.isActiveAndEnabled && !b.m_Destroyed && !s_Destroys.Any(d => d.Key == b || d.Key == b.gameObject))
                {
                    b.m_Started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.m_Started && b.isActiveAndEnabled && !b.m_Destroyed)
                    Send(b, "Update");
            }
            foreach (Coroutine c in s_Coroutines.ToList())
                Resume(c);
            s_Coroutines.RemoveAll(c => c.m_Done || c.m_Stopped);
            Frame?.Invoke();
            foreach (var pending in s_Destroys.ToList())
            {
                if (pending.Value <= Time.s_Time + 1e-6)
                {
                    s_Destroys.Remove(pending);
                    DestroyNow(pending.Key);
                }
            }
            Input.EndFrame();
        }

        private static List<MonoBehaviour> Behaviours() { return s_Components.OfType<MonoBehaviour>().ToList(); }

        /// <summary>
        /// Makes a component; as the engine's serializer does, its serialized lists and arrays
        /// that are left null start empty.
        /// </summary>
        internal static Component Create(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            for (Type t = type; t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly;
                    if (!serialized || f.GetValue(component) != null)
                        continue;
                    // Only null arrays and List<T> fields are filled. A null field of a
                    // [Serializable] class type stays null here, whereas Unity's serializer gives
                    // such a field a new instance.
                    if (f.FieldType.IsArray)
                        f.SetValue(component, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                        f.SetValue(component, Activator.CreateInstance(f.FieldType));
                }
            }
            return component;
        }

        /// <summary>A component was added: on an object that is live and active it wakes at once.</summary>
        internal static void Attached(Component component)
        {
            GameObject go = component.gameObject;
            if (go.m_IsAsset)
                return;
            s_Components.Add(component);
            if (go.activeInHierarchy)
                Wake(component);
        }

        private static void Wake(Component component)
        {
            if (component is Behaviour b && !b.m_Awoken)
            {
                b.m_Awoken = true;
                if (b is MonoBehaviour)
                    Send(b, "Awake");
                if (b.enabled && !b.m_Destroyed && b.gameObject.activeInHierarchy)
                    Send(b, "OnEnable");
            }
            else if (component is Behaviour enabled && enabled.enabled)
            {
                Send(enabled, "OnEnable");
            }
        }

        /// <summary>An object's activeInHierarchy may have changed: send OnEnable/OnDisable down its tree.</summary>
        internal static void ActiveChanged(GameObject go, bool before)
        {
            bool after = go.activeInHierarchy;
            if (before == after)
                return;
            Propagate(go, after, true);
        }

        private static void Propagate(GameObject go, bool active, bool top)
        {
            if ((!top && !go.m_ActiveSelf) || go.m_Destroyed)
                return;
            foreach (Component c in go.m_Components.ToList())
            {
                if (c.m_Destroyed || !(c is Behaviour b))
                    continue;
                if (active)
                {
                    Wake(b);
                }
                else
                {
                    if (b is MonoBehaviour m)
                        StopRoutines(m);
                    if (b.m_Awoken && b.enabled)
                        Send(b, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.m_Children.ToList())
                Propagate(child.gameObject, active, false);
        }

        /// <summary>Calls the parameterless message method of that name, whatever its access.</summary>
        internal static void Send(Component target, string message)
        {
            Type type = target.GetType();
            if (!s_Messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    if (method != null)
                        break;
                }
                s_Messages[(type, message)] = method;
            }
            if (method == null)
                return;
            try
            {
                object result = method.Invoke(target, null);
                if (result is IEnumerator routine && target is MonoBehaviour mb && mb.gameObject.activeInHierarchy)
                    StartRoutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { m_Owner = owner, m_Routine = routine };
            s_Coroutines.Add(c);
            Run(c);
            return c;
        }

        internal static void StopRoutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_Coroutines)
            {
                if (c.m_Owner == (object)owner)
                    c.m_Stopped = true;
            }
        }

        private static void Resume(Coroutine c)
        {
            if (c.m_Done || c.m_Stopped || c.m_LastFrame == Time.frameCount)
                return;
            if (Object.IsDead(c.m_Owner) || !c.m_Owner.gameObject.activeInHierarchy)
            {
                c.m_Stopped = true;
                return;
            }
            // A WaitForEndOfFrame, like null or any other yielded value, is resumed in a later
            // frame's coroutine pass. Unity resumes WaitForEndOfFrame at the end of the same frame
            // it was yielded in.
            switch (c.m_Wait)
            {
                case WaitForSeconds _:
                    if (Time.s_Time + 1e-6 < c.m_WaitUntil)
                        return;
                    break;
                case AsyncOperation op:
                    if (!op.isDone)
                        return;
                    break;
                case Coroutine inner:
                    if (!inner.m_Done && !inner.m_Stopped)
                        return;
                    break;
            }
            Run(c);
        }

        /// <summary>Runs the routine to its next yield and notes what it waits for.</summary>
        private static void Run(Coroutine c)
        {
            c.m_LastFrame = Time.frameCount;
            bool more;
            try
            {
                more = c.m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                c.m_Done = true;
                return;
            }
            object wait = c.m_Routine.Current;
            if (wait is IEnumerator nested)
                wait = StartRoutine(c.m_Owner, nested);
            else if (wait is WaitForSeconds seconds)
                c.m_WaitUntil = Time.s_Time + seconds.m_Seconds;
            c.m_Wait = wait;
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (!Object.IsDead(obj))
                s_Destroys.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + delay));
        }

        /// <summary>Destroys at once: OnDisable and OnDestroy are sent, and the object leaves its parent.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (Object.IsDead(obj))
                return;
            switch (obj)
            {
                case GameObject go:
                    DestroyTree(go);
                    go.transform.Detach();
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted; destroy the GameObject instead.");
                    break;
                case Component c:
                    DestroyComponent(c);
                    c.gameObject.m_Components.Remove(c);
                    break;
                default:
                    // A plain asset such as a ScriptableObject is only marked destroyed, and no
                    // OnDisable or OnDestroy is sent. Unity sends both messages to a
                    // ScriptableObject when it is destroyed.
                    obj.m_Destroyed = true;
                    break;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            bool active = go.activeInHierarchy;
            foreach (Component c in go.m_Components.ToList())
            {
                if (!(c is Transform))
                    DestroyComponent(c, active);
            }
            foreach (Transform child in go.transform.m_Children.ToList())
                DestroyTree(child.gameObject);
            go.transform.m_Destroyed = true;
            go.m_Destroyed = true;
        }

        private static void DestroyComponent(Component c) { DestroyComponent(c, c.gameObject.activeInHierarchy); }

        private static void DestroyComponent(Component c, bool active)
        {
            if (c.m_Destroyed)
                return;
            if (c is Behaviour b && b.m_Awoken)
            {
                if (b is MonoBehaviour m)
                    StopRoutines(m);
                if (active && b.enabled)
                    Send(b, "OnDisable");
                Send(b, "OnDestroy");
            }
            c.m_Destroyed = true;
            s_Components.Remove(c);
        }
    }

    /// <summary>Instantiate: copies an object's tree and its components.</summary>
    internal static class Cloner
    {
        internal static T Clone<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            if (Object.IsDead(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // A non-GameObject asset is copied shallowly and keeps its name unchanged. Unity
                // deep-copies its serialized data and appends (Clone) to the name.
                return (T)original.CopyAsset();
            }
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject clone = CopyTree(source, map, pairs);
            clone.name = source.name + "(Clone)";
            foreach (var pair in pairs)
                CopyFields(pair.Key, pair.Value, map);
            if (parent != null)
            {
                clone.transform.m_Parent = parent;
                parent.m_Children.Add(clone.transform);
                // With worldPositionStays only the world position is kept; rotation and scale stay
                // the source's local values. Unity also keeps the world rotation and scale under
                // the new parent.
                if (worldPositionStays)
                    clone.transform.position = source.transform.position;
            }
            else
            {
                EngineLoop.s_Roots.Add(clone);
            }
            foreach (var pair in pairs)
                EngineLoop.s_Components.Add(pair.Value);
            if (clone.activeInHierarchy)
                EngineLoop.ActiveChanged(clone, false);
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var copy = new GameObject(source.name, false, false)
            {
                BlankFilled = source.BlankFilled,
                tag = source.tag,
                layer = source.layer,
            };
            copy.m_ActiveSelf = source.m_ActiveSelf;
            copy.transform.CopyFrom(source.transform);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                    continue;
                Component made = EngineLoop.Create(c.GetType());
                made.m_GameObject = copy;
                copy.m_Components.Add(made);
                map[c] = made;
                pairs.Add(new KeyValuePair<Component, Component>(c, made));
            }
            foreach (Transform child in source.transform.m_Children)
            {
                if (child.m_Destroyed)
                    continue;
                GameObject childCopy = CopyTree(child.gameObject, map, pairs);
                childCopy.transform.m_Parent = copy.transform;
                copy.transform.m_Children.Add(childCopy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Copies the fields the engine would keep: not readonly, not [NonSerialized], no delegates,
        /// events or dictionaries. Object references into the copied tree point at the copies;
        /// arrays and lists are copied the same way.
        /// </summary>
        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every other instance field is copied here, including private ones without
                    // [SerializeField]. Unity copies only serialized fields and leaves the rest as
                    // the new component starts them. UnityEvent fields are skipped here, whereas
                    // Unity copies their persistent listeners.
                    if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)
                        || typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType) || typeof(IDictionary).IsAssignableFrom(f.FieldType))
                        continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Array array:
                    var arrayCopy = (Array)array.Clone();
                    for (int i = 0; i < arrayCopy.Length; i++)
                        arrayCopy.SetValue(Remap(array.GetValue(i), map), i);
                    return arrayCopy;
                case IList list when value.GetType().IsGenericType:
                    var listCopy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                        listCopy.Add(Remap(item, map));
                    return listCopy;
                // Any other reference, such as a plain class instance, is shared with the
                // original. Unity copies [Serializable] class fields by value.
                default:
                    return value;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type m_Type0;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
