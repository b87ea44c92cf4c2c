// Stand-in for the Unity engine's object model (UnityEngine): objects, game objects, components, behaviours, transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        // Destroyed at the end of the frame (or of the host's command), as in Unity.
        public static void Destroy(Object obj) { if ((object)obj != null) HostPlayer.pendingDestroy.Add(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            if (go.transform.parent == null) go.dontDestroyOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static Object Instantiate(Object original)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var clone = CloneHierarchy(source, null, map);
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            clone.name = source.name + "(Clone)";
            HostPlayer.Awaken(clone);
            return original is GameObject ? clone : (Object)map[original];
        }

        static GameObject CloneHierarchy(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var clone = new GameObject(source.name, source.transform is RectTransform ? typeof(RectTransform) : typeof(Transform));
            clone.activeSelf = source.activeSelf;
            clone.tag = source.tag;
            map[source] = clone;
            map[source.transform] = clone.transform;
            if (parent != null) clone.transform.Attach(parent);
            foreach (var component in source.components)
                if (!(component is Transform)) map[component] = clone.Attach((Component)Activator.CreateInstance(component.GetType(), true));
            foreach (var child in source.transform.children) CloneHierarchy(child.gameObject, clone.transform, map);
            return clone;
        }

        static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            for (var type = source.GetType(); type != typeof(Object); type = type.BaseType)
            {
                // The engine's own components copy all their state; scripts copy what Unity serializes.
                bool engineField = type.Assembly == typeof(Object).Assembly;
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((field.Attributes & FieldAttributes.NotSerialized) != 0 || field.IsInitOnly) continue;
                    if (!engineField && !((field.IsPublic || field.IsDefined(typeof(SerializeField))) && Serializable(field.FieldType))) continue;
                    field.SetValue(target, Map(field.GetValue(source), map));
                }
            }
        }

        static bool Serializable(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type.IsValueType || type == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(type) || typeof(Events.UnityEventBase).IsAssignableFrom(type)) return true;
            if (type.IsArray) return Serializable(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(type.GetGenericArguments()[0]);
            return type.IsClass && !typeof(Delegate).IsAssignableFrom(type) && type.IsDefined(typeof(SerializableAttribute), false)
                && (type.Namespace == null || !type.Namespace.StartsWith("System"));
        }

        static object Map(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value is Object && map.TryGetValue(value, out mapped)) return mapped;
            if (value is Events.UnityEventBase) return ((Events.UnityEventBase)value).CloneFor(o => (Object)Map(o, map));
            if (value is Array)
            {
                var array = (Array)value;
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Map(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList && value.GetType().IsGenericType)
            {
                var list = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in (IList)value) list.Add(Map(item, map));
                return list;
            }
            return value;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in HostPlayer.sceneObjects)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var component in go.components)
                        if (type.IsInstanceOfType(component)) return component;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool isPrefab, dontDestroyOnLoad;
        public bool activeSelf { get; internal set; }
        public string tag { get; set; }
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, typeof(Transform)) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            activeSelf = true;
            tag = "Untagged";
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            transform = (Transform)Attach(rect ? new RectTransform() : new Transform());
            HostPlayer.Created(this);
            foreach (var type in components)
                if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var component = Attach((Component)Activator.CreateInstance(type, true));
            HostPlayer.Awaken(this);
            return component;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (var component in components)
                if (!component.destroyed && type.IsInstanceOfType(component)) return component;
            return null;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) HostPlayer.ActiveChanged(this, !was);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in HostPlayer.sceneObjects)
                if (!go.destroyed && go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject attachedTo;
        public GameObject gameObject { get { return attachedTo; } internal set { attachedTo = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        [NonSerialized] internal bool awoken, started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awoken && gameObject.activeInHierarchy) HostPlayer.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return isEnabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(routine);
            coroutines.Add(coroutine);
            coroutine.Step(this);
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine) { coroutines.RemoveAll(c => c.routine == routine); }
        public void StopAllCoroutines() { coroutines.Clear(); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
    }

    public sealed class Coroutine
    {
        internal readonly IEnumerator routine;
        internal bool done;
        object waitFor;
        float resumeAt;
        int steppedFrame;

        internal Coroutine(IEnumerator routine) { this.routine = routine; }

        internal bool Ready()
        {
            if (steppedFrame == Time.frameCount) return false;
            if (waitFor is WaitForSeconds) return Time.time >= resumeAt - 1e-4f;
            if (waitFor is WaitForSecondsRealtime) return Time.unscaledTime >= resumeAt - 1e-4f;
            if (waitFor is WWW) return ((WWW)waitFor).Finish();
            if (waitFor is Coroutine) return ((Coroutine)waitFor).done;
            return true;
        }

        internal void Step(MonoBehaviour owner)
        {
            steppedFrame = Time.frameCount;
            try
            {
                done = !routine.MoveNext();
            }
            catch (Exception e)
            {
                done = true;
                Debug.LogException(e);
            }
            if (done) { owner.coroutines.Remove(this); return; }
            waitFor = routine.Current;
            if (waitFor is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)waitFor).seconds;
            if (waitFor is WaitForSecondsRealtime) resumeAt = Time.unscaledTime + ((WaitForSecondsRealtime)waitFor).seconds;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        Vector3 localPositionValue, localEulerAnglesValue, localScaleValue = Vector3.one;

        public Vector3 localPosition { get { return localPositionValue; } set { localPositionValue = value; } }
        public Vector3 localScale { get { return localScaleValue; } set { localScaleValue = value; } }
        public Vector3 localEulerAngles { get { return localEulerAnglesValue; } set { localEulerAnglesValue = value; } }
        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent)
        {
            bool was = gameObject.activeInHierarchy;
            var world = position;
            Attach(newParent);
            position = world;
            if (newParent != null && newParent.gameObject.isPrefab && !gameObject.isPrefab) HostPlayer.Prefab(gameObject);
            if (was != gameObject.activeInHierarchy) HostPlayer.ActiveChanged(gameObject, !was);
        }

        internal void Attach(Transform newParent)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
        }

        float worldAngle { get { return localEulerAnglesValue.z + (parentTransform == null ? 0 : parentTransform.worldAngle); } }

        static Vector3 Rotate(Vector3 v, float degrees)
        {
            float r = degrees * Mathf.PI / 180f, c = Mathf.Cos(r), s = Mathf.Sin(r);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            var local = Rotate(Vector3.Scale(localScaleValue, point), localEulerAnglesValue.z) + localPositionValue;
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var local = (parentTransform == null ? point : parentTransform.InverseTransformPoint(point)) - localPositionValue;
            local = Rotate(local, -localEulerAnglesValue.z);
            return new Vector3(local.x / localScaleValue.x, local.y / localScaleValue.y, localScaleValue.z == 0 ? local.z : local.z / localScaleValue.z);
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPositionValue : parentTransform.TransformPoint(localPositionValue); }
            set { localPositionValue = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        internal float worldScale { get { return Math.Max(Math.Abs(localScaleValue.x), Math.Abs(localScaleValue.y)) * (parentTransform == null ? 1 : parentTransform.worldScale); } }

        public void Translate(Vector3 translation) { position += Rotate(translation, worldAngle); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
        public Vector2 offsetMin { get { return new Vector2(localPosition.x - sizeDelta.x / 2, localPosition.y - sizeDelta.y / 2); } }
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
