// Stand-in for the engine's object model (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName = string.Empty;

        public virtual string name
        {
            get => objectName;
            set => objectName = value;
        }

        /// <summary>
        /// A destroyed object compares equal to null, as in the engine.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            var aNull = IsNull(a);
            var bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object obj) => !IsNull(obj);

        internal static bool IsNull(Object obj) => ReferenceEquals(obj, null) || obj.destroyed;

        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);

        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        /// <summary>
        /// Gives only the name. The engine's Object.ToString adds the type in brackets after the
        /// name.
        /// </summary>
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, false);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);

        /// <summary>
        /// worldPositionStays is not passed on, so true and false act alike here. In the engine,
        /// true keeps the clone's world position under the new parent.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
            (T) Cloner.Instantiate(original, parent);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var clone = (T) Cloner.Instantiate(original, null, false);
            var go = clone as GameObject ?? (clone as Component)?.gameObject;
            if (go != null)
            {
                go.transform.position = position;
                go.transform.rotation = rotation;
                Engine.Activate(go);
            }

            return clone;
        }

        /// <summary>
        /// The object goes at the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) Engine.pendingDestroys.Add(obj);
        }

        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.sceneObjects.ToArray()
            .Where(go => !go.destroyed && go.activeInHierarchy)
            .SelectMany(go => go.components).OfType<T>().ToArray();

        internal Object CloneMembers() => (Object) MemberwiseClone();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool isAsset;
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            isAsset = Engine.buildingAsset;
            components.Add(new Transform {gameObject = this});
            if (!isAsset) Engine.sceneObjects.Add(this);
        }

        /// <summary>
        /// Any string is stored, and CompareTag just compares strings. The engine throws when a tag
        /// is set that is not defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public GameObject gameObject => this;

        public Transform transform => (Transform) components[0];

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            var wasActive = activeInHierarchy;
            active = value;
            if (!wasActive && activeInHierarchy) Engine.Activate(this);
            else if (wasActive && !activeInHierarchy) Engine.Deactivate(this);
        }

        public bool CompareTag(string value) => tag == value;

        public T AddComponent<T>() where T : Component => (T) AddComponent(typeof(T));

        /// <summary>
        /// Adds the [RequireComponent] types first; a RectTransform takes the Transform's place.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (var required in type.GetCustomAttributes<RequireComponent>(true).SelectMany(r => r.types))
            {
                if (GetComponent(required) == null) AddComponent(required);
            }

            if (typeof(Transform).IsAssignableFrom(type))
            {
                return type.IsInstanceOfType(transform) ? transform : transform.ReplaceWith((Transform) Activator.CreateInstance(type));
            }

            var component = (Component) Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Engine.Activate(this, false);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.children)
            {
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }

            return default;
        }

        public T[] GetComponentsInChildren<T>() => !activeInHierarchy
            ? new T[0]
            : components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        /// <summary>
        /// Walks up through inactive objects as well. The engine's overload without includeInactive
        /// finds components only on active GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }

            return default;
        }

        private static IEnumerable<GameObject> ActiveSceneObjects() =>
            Engine.sceneObjects.ToArray().Where(go => !go.destroyed && go.activeInHierarchy);

        /// <summary>
        /// Matches the whole name only. The engine's Find also takes a hierarchy path, with names
        /// joined by slashes.
        /// </summary>
        public static GameObject Find(string name) => ActiveSceneObjects().FirstOrDefault(go => go.name == name);

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

        public static GameObject FindGameObjectWithTag(string tag) => ActiveSceneObjects().FirstOrDefault(go => go.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => ActiveSceneObjects().Where(go => go.tag == tag).ToArray();
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool enabledCalled;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (value) Engine.Activate(gameObject, false);
                else if (enabledCalled) Engine.Disable(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);

        /// <summary>
        /// Starts the named method, private ones included, so it can be stopped by name.
        /// </summary>
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var method = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            var routine = (IEnumerator) method.Invoke(this, value == null ? null : new[] {value});
            return Engine.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) => Engine.StopCoroutines(c => c.owner == this && c.methodName == methodName);

        /// <summary>
        /// Calls the named method after delay seconds of scaled time.
        /// </summary>
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only constructs the instance. The engine's CreateInstance also calls Awake and OnEnable
        /// on it.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => Activator.CreateInstance<T>();
    }
}
