// Stand-in for the Unity engine's player loop: script life cycle, messages, Invoke, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class World
    {
        internal class PendingInvoke
        {
            public MonoBehaviour target;
            public string method;
            public float due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static void Clear()
        {
            objects.Clear();
            behaviours.Clear();
            invokes.Clear();
            destroys.Clear();
        }

        static MethodInfo FindMethod(Type type, string name, bool withArgument)
        {
            string key = type.FullName + ":" + name + ":" + withArgument;
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= (withArgument ? 1 : 0))
                    .OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
            }
            methods[key] = found;
            return found;
        }

        internal static void Call(MonoBehaviour mb, string name)
        {
            Call(mb, name, null);
        }

        internal static void Call(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, value != null);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { value });
            }
            catch (TargetInvocationException e)
            {
                // The script's own exception is rethrown with its original stack, so an exception
                // in Awake, OnEnable, OnDisable, OnDestroy or an invoked method leaves Call and
                // reaches its caller, whereas Unity logs such exceptions and carries on.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>
        /// Brings a script in line with its object: Awake on first activation, then OnEnable or OnDisable.
        /// </summary>
        internal static void Sync(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.gameObject.isAsset)
            {
                return;
            }
            if (!mb.awoken && mb.gameObject.activeInHierarchy)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            bool on = mb.awoken && !mb.destroyed && mb.enabledField && mb.gameObject.activeInHierarchy;
            if (on != mb.live)
            {
                mb.live = on;
                Call(mb, on ? "OnEnable" : "OnDisable");
            }
        }

        internal static void Refresh(GameObject go)
        {
            if (go.isAsset)
            {
                return;
            }
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            Collect(go, list);
            foreach (MonoBehaviour mb in list)
            {
                Sync(mb);
            }
            List<Animation> animations = new List<Animation>();
            Collect(go, animations);
            foreach (Animation a in animations)
            {
                a.Sync();
            }
        }

        static void Collect<T>(GameObject go, List<T> list)
        {
            list.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform.children.ToArray())
            {
                Collect(child.gameObject, list);
            }
        }

        internal static void RunAnimationEvents()
        {
            foreach (Animation a in objects.SelectMany(o => o.components.OfType<Animation>()).ToArray())
            {
                a.SendEvents();
            }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (Resources.loaded.ContainsValue(obj))
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss: " + obj.name);
            }
            else if (obj != null)
            {
                destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.components.ToArray())
                {
                    DestroyNow(c);
                }
                go.destroyed = true;
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
                objects.Remove(go);
                return;
            }
            Component component = obj as Component;
            if (component == null)
            {
                obj.destroyed = true;
                return;
            }
            MonoBehaviour mb = component as MonoBehaviour;
            if (mb != null)
            {
                if (mb.live)
                {
                    mb.live = false;
                    Call(mb, "OnDisable");
                }
                if (mb.awoken)
                {
                    Call(mb, "OnDestroy");
                }
                behaviours.Remove(mb);
                invokes.RemoveAll(i => i.target == mb);
            }
            component.destroyed = true;
            if (!(component is Transform))
            {
                component.gameObject.components.Remove(component);
            }
        }

        internal static void RunDueDestroys()
        {
            foreach (KeyValuePair<Object, float> d in destroys.ToArray())
            {
                if (d.Value <= Time.time + 0.0001f)
                {
                    destroys.Remove(d);
                    DestroyNow(d.Key);
                }
            }
        }

        internal static void RunDueInvokes()
        {
            foreach (PendingInvoke i in invokes.ToArray())
            {
                if (i.due <= Time.time + 0.0001f && invokes.Remove(i) && !i.target.destroyed)
                {
                    Call(i.target, i.method);
                }
            }
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            Component component = original as Component;
            GameObject source = component != null ? component.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
                }
            }
            clone.name = source.name + "(Clone)";
            if (position.HasValue)
            {
                clone.transform.position = position.Value;
                clone.transform.rotation = rotation.Value;
            }
            Refresh(clone);
            return component != null ? map[component] : clone;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(source.name);
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.tag = source.tag;
            clone.active = source.active;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            if (parent != null)
            {
                parent.children.Add(clone.transform);
                clone.transform.parentTransform = parent;
            }
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = clone;
                clone.components.Add(copy);
                if (c is Behaviour)
                {
                    ((Behaviour)copy).enabledField = ((Behaviour)c).enabledField;
                }
                if (copy is MonoBehaviour)
                {
                    behaviours.Add((MonoBehaviour)copy);
                }
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, clone.transform, map);
            }
            return clone;
        }

        /// <summary>
        /// Scripts keep their public fields, as the engine serializes them; the engine's own components keep all
        /// their state. References inside the cloned tree point at the clone.
        /// </summary>
        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            bool engine = source.GetType().Assembly == typeof(World).Assembly;
            for (Type t = source.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour))
                {
                    break;
                }
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // For scripts, every public instance field is copied, including ones marked
                    // NonSerialized and types Unity does not serialize, such as dictionaries,
                    // while private fields marked SerializeField are not; Unity's Instantiate
                    // copies exactly the serialized fields.
                    if (!engine && !f.IsPublic || f.IsInitOnly)
                    {
                        continue;
                    }
                    object value = f.GetValue(source);
                    Object asObject = value as Object;
                    if (asObject != null && map.ContainsKey(asObject))
                    {
                        value = map[asObject];
                    }
                    else if (value is Array)
                    {
                        // Arrays and generic collections are copied one level deep, and their
                        // elements are not remapped, so an element that refers to an object in the
                        // cloned tree still points at the original; Unity remaps such references
                        // and gives the clone its own copies of elements of serializable classes.
                        value = ((Array)value).Clone();
                    }
                    else if (value is ICollection && value.GetType().IsGenericType)
                    {
                        value = Activator.CreateInstance(value.GetType(), value);
                    }
                    f.SetValue(copy, value);
                }
            }
        }
    }
}
