// Stand-in for the Unity engine (not the real engine): objects, game objects, components and
// behaviours, with the lifecycle the game's scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Models object lifetime: a destroyed object compares equal to null, and a game object keeps
    /// its transform as its first component. Activation and enabling send their messages through
    /// Engine. Instantiate first builds bare clones, then copies the serialized fields with
    /// references inside the hierarchy pointed at the clones.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, false);

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            // Only a GameObject or Component can be cloned here; a ScriptableObject fails this
            // cast, while Unity's Instantiate copies it.
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = Cloner.CloneHierarchy(source, map);
            clone.name = source.name + "(Clone)";
            if (parent != null) clone.transform.SetParent(parent, worldPositionStays);
            Cloner.CopyFields(map);
            if (!Engine.building && clone.activeInHierarchy) Engine.Activate(clone, true);
            return (T)map[original];
        }

        public static void Destroy(Object obj)
        {
            if (obj != null) Engine.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // Keeps the root of whatever is passed, whereas Unity honours DontDestroyOnLoad only
            // on root objects and warns for a child.
            go.transform.root.gameObject.keep = true;
        }

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

        public static Object[] FindObjectsOfType(Type type)
        {
            // Searches components only, so asking for GameObject or a ScriptableObject type
            // returns nothing here, unlike Unity.
            return Engine.objects.Where(go => go && go.activeInHierarchy)
                .SelectMany(go => go.components).Where(c => c && type.IsInstanceOfType(c)).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        bool active = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            // Gives every object a RectTransform where Unity gives a plain Transform, so
            // GetComponent<RectTransform>() is never null here.
            AddComponent<RectTransform>();
            Engine.objects.Add(this);
            if (Engine.building) Engine.built.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy && !Engine.building) Engine.Activate(this, value);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes<RequireComponent>(true))
                if (GetComponent(require.type) == null) AddComponent(require.type);
            var component = (Component)Activator.CreateInstance(type, true);
            component.go = this;
            Cloner.FillEmptyLists(component);
            components.Add(component);
            if (component is MonoBehaviour behaviour && !Engine.building && activeInHierarchy) Engine.Wake(behaviour);
            return component;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => c && type.IsInstanceOfType(c));
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour b && b.awoken && go.activeInHierarchy) Engine.SetEnabled(b, value);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnableCalled;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(routine, null);
            coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Engine.FindMessage(GetType(), methodName).Invoke(this, null)).Named(methodName);

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in coroutines.Where(c => c.methodName == methodName)) c.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines) c.done = true;
        }
    }

    public class ScriptableObject : Object { }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 position
        {
            // Adds local positions up the chain and ignores parent scale, unlike Unity: a child at
            // (1, 0, 0) under a parent at (2, 0, 0) scaled by 2 sits at (3, 0, 0) here and at (4,
            // 0, 0) in Unity.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            bool was = go.activeInHierarchy;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
            if (was != go.activeInHierarchy && !Engine.building) Engine.Activate(go, !was);
        }

        internal void SetParentQuietly(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>
        /// Always starts at (0, 0) with size sizeDelta, whereas Unity offsets rect by the pivot,
        /// and sizeDelta equals the size there only when the anchors meet.
        /// </summary>
        public Rect rect => new Rect(0, 0, sizeDelta.x, sizeDelta.y);

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    /// <summary>Copies a hierarchy as Instantiate does: serialized fields, with references inside it pointed at the clones.</summary>
    static class Cloner
    {
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        yield return f;
        }

        internal static void FillEmptyLists(object target)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
                if (f.GetValue(target) == null && (f.FieldType.IsArray || IsList(f.FieldType)))
                    f.SetValue(target, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
        }

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        internal static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name);
            if (!source.activeSelf) clone.SetActive(false);
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component c in source.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = clone;
                clone.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform)
                CloneHierarchy(child.gameObject, map).transform.SetParent(clone.transform, false);
            return clone;
        }

        internal static void CopyFields(Dictionary<Object, Object> map)
        {
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
                foreach (FieldInfo f in SerializedFields(pair.Key.GetType()))
                    f.SetValue(pair.Value, Copy(f.GetValue(pair.Key), map));
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type type = value.GetType();
            if (value is Array array)
            {
                Array result = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(Copy(array.GetValue(i), map), i);
                return result;
            }
            if (IsList(type))
            {
                var result = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) result.Add(Copy(item, map));
                return result;
            }
            if (!type.IsDefined(typeof(SerializableAttribute))) return value;
            object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            foreach (FieldInfo f in SerializedFields(type)) f.SetValue(copy, Copy(f.GetValue(value), map));
            return copy;
        }
    }
}
