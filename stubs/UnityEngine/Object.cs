// Stand-in for the Unity engine's object model: Object (null after Destroy, Instantiate, Find), attributes.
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
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && !Alive(this);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t)
        {
            if (Alive(obj)) Engine.pendingDestroys.Add((obj, Time.time + t));
        }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            // Marks the root of the object's hierarchy whatever object is passed. Unity keeps only
            // root GameObjects, or components on them, and for a child it warns and does nothing.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in Engine.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (var c in go.components) if (type.IsInstanceOfType(c) && Alive(c)) found.Add(c);
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Instantiate(original, null, (position, rotation));
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Instantiate(original, parent, (position, rotation));

        static T Instantiate<T>(T original, Transform parent, (Vector3 pos, Quaternion rot)? place) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            if (parent != null) clone.transform.SetParent(parent, false);
            if (place.HasValue) { clone.transform.position = place.Value.pos; clone.transform.rotation = place.Value.rot; }
            foreach (var pair in map)
            {
                if (!(pair.Key is Component from) || from is Transform) continue;
                for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (Serialized(f, t)) f.SetValue(pair.Value, CopyValue(f.GetValue(from), map, 0));
            }
            if (clone.activeInHierarchy) clone.Activate();
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.activeSelfValue = false;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (var c in source.components)
                if (c != source.transform && Alive(c)) map[c] = go.AddComponentSilently(c.GetType());
            foreach (Transform child in source.transform)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            go.activeSelfValue = source.activeSelf;
            return go;
        }

        static bool Serialized(FieldInfo f, Type declaring)
        {
            if (f.IsNotSerialized) return false;
            if (declaring.Assembly == typeof(Object).Assembly) return declaring != typeof(MonoBehaviour);
            // A public or [SerializeField] field counts here even when it is readonly or of a type
            // Unity's serializer skips, such as a Dictionary. Instantiate therefore copies it into
            // the clone, where Unity would leave it as its field initializer sets it.
            return f.IsPublic || f.IsDefined(typeof(SerializeField));
        }

        internal static void FillSerialized(object target, Type type)
        {
            for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    if (f.GetValue(target) != null || !Serialized(f, t) || typeof(Object).IsAssignableFrom(ft) || ft.IsValueType || ft.IsAbstract || ft.IsInterface) continue;
                    if (ft == typeof(string)) f.SetValue(target, "");
                    else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    else if ((ft.IsSerializable || IsEvent(ft) || ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) && ft.GetConstructor(Type.EmptyTypes) != null)
                        f.SetValue(target, Activator.CreateInstance(ft));
                }
        }

        static bool IsEvent(Type t) => t != null && (t.Namespace == "UnityEngine.Events" || IsEvent(t.BaseType));

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || depth > 10) return value;
            // Delegates, among them the listeners a UnityEvent keeps, are copied into the clone,
            // with Unity objects in their targets remapped to the clones. Unity serializes neither
            // plain delegates nor listeners added with AddListener, so its clones start without
            // them.
            if (value is Delegate del)
            {
                Delegate result = null;
                foreach (var d in del.GetInvocationList())
                {
                    object target = d.Target is Object o2 ? CopyValue(o2, map, depth) : d.Target;
                    if (target != null && target.GetType().IsDefined(typeof(CompilerGeneratedAttribute)))
                    {
                        target = RuntimeHelpers.GetUninitializedObject(d.Target.GetType());
                        foreach (var f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                            f.SetValue(target, f.GetValue(d.Target) is Object captured ? CopyValue(captured, map, depth) : f.GetValue(d.Target));
                    }
                    result = Delegate.Combine(result, target == d.Target ? d : Delegate.CreateDelegate(d.GetType(), target, d.Method));
                }
                return result;
            }
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            if (type.IsValueType ? type.Namespace == "UnityEngine" : type.Assembly == typeof(object).Assembly && !type.IsSerializable) return value;
            object clone = RuntimeHelpers.GetUninitializedObject(type);
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(clone, CopyValue(f.GetValue(value), map, depth + 1));
            return clone;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}
