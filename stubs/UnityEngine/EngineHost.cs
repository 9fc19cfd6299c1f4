// Stand-in for the engine's host: runs frames, queues taps, keys and clicks, and resets the world between runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly Dictionary<FieldInfo, object> initial = new Dictionary<FieldInfo, object>();
        static readonly HashSet<Assembly> recorded = new HashSet<Assembly>();
        static readonly List<GameObject> taps = new List<GameObject>();
        static readonly List<KeyCode> keys = new List<KeyCode>();
        static Vector2? click;

        /// <summary>
        /// Real seconds one frame takes.
        /// </summary>
        public static float frameTime = 0.02f;

        /// <summary>
        /// Texts of the immediate-GUI labels and rects of its buttons drawn in the last frame.
        /// </summary>
        public static readonly List<string> labels = new List<string>();

        public static readonly List<Rect> buttons = new List<Rect>();

        /// <summary>
        /// The next frame sends OnClick to the object, unless it is inactive or its collider is disabled.
        /// </summary>
        public static void Tap(GameObject go)
        {
            taps.Add(go);
        }

        public static void PressKey(KeyCode key)
        {
            keys.Add(key);
        }

        /// <summary>
        /// A click at a screen point, top-left origin, for the next frame's immediate GUI.
        /// </summary>
        public static void Click(float x, float y)
        {
            click = new Vector2(x, y);
        }

        public static void Step()
        {
            // Real time advances by the fixed frameTime on each Step, not by the wall clock as it
            // does in Unity.
            Time.realtimeSinceStartup += frameTime;
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.keys.UnionWith(keys);
            Input.pressed = taps.Count > 0 || click.HasValue;
            GUI.click = click;
            GameObject[] tapped = taps.ToArray();
            keys.Clear();
            taps.Clear();
            click = null;
            foreach (GameObject go in tapped)
            {
                Collider collider = go.GetComponent<Collider>();
                if (!go.destroyed && go.activeInHierarchy && (collider == null || collider.enabled))
                {
                    go.SendMessage("OnClick");
                }
            }
            MonoBehaviour[] running = World.behaviours.ToArray();
            foreach (MonoBehaviour mb in running)
            {
                if (mb.live && !mb.started)
                {
                    mb.started = true;
                    World.Call(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in running)
            {
                if (mb.live && mb.started)
                {
                    // Only Start, Update and OnGUI are sent each frame. Unity also sends
                    // FixedUpdate and LateUpdate and steps coroutines, which this loop does not.
                    World.Call(mb, "Update");
                }
            }
            World.RunAnimationEvents();
            World.RunDueInvokes();
            labels.Clear();
            buttons.Clear();
            foreach (MonoBehaviour mb in World.behaviours.ToArray())
            {
                if (mb.live)
                {
                    // OnGUI runs once per frame here, while Unity calls it once for each GUI
                    // event, with at least a layout and a repaint pass.
                    World.Call(mb, "OnGUI");
                }
            }
            World.RunDueDestroys();
            Input.keys.Clear();
            Input.pressed = false;
            GUI.click = null;
        }

        /// <summary>
        /// Runs frames for this many real seconds.
        /// </summary>
        public static void Wait(float seconds)
        {
            for (float t = 0f; t < seconds - 0.0001f; t += frameTime)
            {
                Step();
            }
        }

        /// <summary>
        /// Ends the run as the engine does on quitting: the preferences are written.
        /// </summary>
        public static void Quit()
        {
            // Unlike Unity, this stub sends no OnApplicationQuit message to behaviours.
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Forgets every object and all engine state, then puts each static field of the given assemblies back
        /// to its initial value.
        /// </summary>
        public static void Reset(params Assembly[] assemblies)
        {
            World.Clear();
            taps.Clear();
            keys.Clear();
            click = null;
            labels.Clear();
            buttons.Clear();
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0f;
            Time.timeScale = 1f;
            Input.keys.Clear();
            Input.pressed = false;
            GUI.click = null;
            Screen.width = 1280;
            Screen.height = 720;
            Debug.isDebugBuild = false;
            AudioListener.volume = 1f;
            AudioListener.pause = false;
            PlayerPrefs.Unload();
            Resources.loaded.Clear();
            Application.Reset();
            foreach (Assembly assembly in assemblies)
            {
                Restore(assembly);
            }
        }

        /// <summary>
        /// The first call records each static field's value once its type is initialized; later calls put fresh
        /// copies of those values back.
        /// </summary>
        static void Restore(Assembly assembly)
        {
            bool first = recorded.Add(assembly);
            foreach (Type type in assembly.GetTypes())
            {
                if (type.IsGenericTypeDefinition || type.Name.Contains("<"))
                {
                    continue;
                }
                if (first)
                {
                    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                }
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsLiteral)
                    {
                        continue;
                    }
                    if (first)
                    {
                        initial[f] = Copy(f.GetValue(null), new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
                        continue;
                    }
                    object value = Copy(initial[f], new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
                    if (!f.IsInitOnly)
                    {
                        f.SetValue(null, value);
                    }
                    else if (value is System.Collections.IList)
                    {
                        System.Collections.IList list = (System.Collections.IList)f.GetValue(null);
                        list.Clear();
                        foreach (object item in (System.Collections.IList)value)
                        {
                            list.Add(item);
                        }
                    }
                    else if (value is System.Collections.IDictionary)
                    {
                        System.Collections.IDictionary map = (System.Collections.IDictionary)f.GetValue(null);
                        map.Clear();
                        foreach (System.Collections.DictionaryEntry e in (System.Collections.IDictionary)value)
                        {
                            map.Add(e.Key, e.Value);
                        }
                    }
                }
            }
        }

        static object Copy(object value, Dictionary<object, object> seen)
        {
            if (value == null || value is string || value is Object || value is Delegate || value is Type || value.GetType().IsValueType)
            {
                return value;
            }
            object copy;
            if (seen.TryGetValue(value, out copy))
            {
                return copy;
            }
            Type type = value.GetType();
            Array array = value as Array;
            if (array != null)
            {
                Array a = (Array)array.Clone();
                seen[value] = a;
                if (a.Rank == 1)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        a.SetValue(Copy(a.GetValue(i), seen), i);
                    }
                }
                return a;
            }
            if (value is System.Collections.IList || value is System.Collections.IDictionary)
            {
                copy = Activator.CreateInstance(type);
                seen[value] = copy;
                if (value is System.Collections.IList)
                {
                    foreach (object item in (System.Collections.IList)value)
                    {
                        ((System.Collections.IList)copy).Add(Copy(item, seen));
                    }
                }
                else
                {
                    foreach (System.Collections.DictionaryEntry e in (System.Collections.IDictionary)value)
                    {
                        ((System.Collections.IDictionary)copy).Add(Copy(e.Key, seen), Copy(e.Value, seen));
                    }
                }
                return copy;
            }
            if (!recorded.Contains(type.Assembly))
            {
                return value;
            }
            copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
            seen[value] = copy;
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(copy, Copy(f.GetValue(value), seen));
                }
            }
            return copy;
        }
    }
}
