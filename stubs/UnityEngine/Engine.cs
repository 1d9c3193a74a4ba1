// Stand-in for the Unity engine's player loop: Awake, Start, Update, coroutines, Invoke and OnDestroy,
// one frame for each RunFrame call, and Instantiate of a prefab's hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        public const float deltaTime = 0.05f;
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<KeyValuePair<MonoBehaviour, IEnumerator>> nextFrame = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        static List<KeyValuePair<MonoBehaviour, IEnumerator>> endOfFrame = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
        static List<Action> posted = new List<Action>();

        public static float time { get; private set; }

        /// <summary>
        /// Starts anew: destroys every live object and forgets the frames, the posts and the prefs.
        /// </summary>
        public static void Reset()
        {
            foreach (var behaviour in behaviours.ToList()) Destroy(behaviour.gameObject);
            behaviours.Clear();
            nextFrame.Clear();
            endOfFrame.Clear();
            invokes.Clear();
            posted.Clear();
            PlayerPrefs.values.Clear();
            time = 0;
        }

        public static void RunFrame()
        {
            time += deltaTime;
            foreach (var action in Take(ref posted)) action();
            foreach (var behaviour in Live())
                if (!behaviour.started && Running(behaviour))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            foreach (var behaviour in Live())
                if (behaviour.started && Running(behaviour)) Call(behaviour, "Update");
            foreach (var routine in Take(ref nextFrame)) Resume(routine.Key, routine.Value);
            foreach (var due in invokes.Where(i => i.Item3 <= time + 0.001f).ToList())
            {
                invokes.Remove(due);
                if (!due.Item1.destroyed) Call(due.Item1, due.Item2);
            }
            foreach (var routine in Take(ref endOfFrame)) Resume(routine.Key, routine.Value);
        }

        /// <summary>
        /// Runs the action at the start of the next frame.
        /// </summary>
        internal static void Post(Action action) { posted.Add(action); }

        static List<T> Take<T>(ref List<T> list)
        {
            var taken = list;
            list = new List<T>();
            return taken;
        }

        static List<MonoBehaviour> Live()
        {
            behaviours.RemoveAll(b => b.destroyed);
            return behaviours.ToList();
        }

        static bool Running(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner.destroyed || !routine.MoveNext()) return;
            (routine.Current is WaitForEndOfFrame ? endOfFrame : nextFrame).Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float delay)
        {
            invokes.Add(Tuple.Create(owner, methodName, time + delay));
        }

        /// <summary>
        /// Calls the parameterless method of that name, public or not, the most derived first.
        /// </summary>
        internal static void Call(MonoBehaviour behaviour, string methodName)
        {
            for (var type = behaviour.GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method == null) continue;
                try { method.Invoke(behaviour, null); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                return;
            }
        }

        /// <summary>
        /// Wakes every behaviour not yet awake in an object that has become active in the hierarchy.
        /// </summary>
        internal static void Awaken(GameObject go)
        {
            foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (behaviour.awoken || behaviour.destroyed) continue;
                behaviour.awoken = true;
                behaviours.Add(behaviour);
                Call(behaviour, "Awake");
            }
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.active) Awaken(child.gameObject);
        }

        internal static void Destroy(Object obj)
        {
            var component = obj as Component;
            if (component != null && !(component is Transform))
            {
                component.go.components.Remove(component);
                Dispose(component);
                return;
            }
            var go = component != null ? component.gameObject : (GameObject)obj;
            if (go.destroyed) return;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            DestroyTree(go);
        }

        static void DestroyTree(GameObject go)
        {
            go.destroyed = true;
            foreach (var component in go.components.ToList()) Dispose(component);
            foreach (var child in go.transform.children.ToList()) DestroyTree(child.gameObject);
        }

        static void Dispose(Component component)
        {
            component.destroyed = true;
            var behaviour = component as MonoBehaviour;
            if (behaviour != null && behaviour.awoken) Call(behaviour, "OnDestroy");
        }

        /// <summary>
        /// Copies the hierarchy: names, active flags, components and their fields of value type,
        /// string or engine object (references into the hierarchy point at the copies).
        /// </summary>
        internal static GameObject Instantiate(GameObject original)
        {
            var copies = new Dictionary<Object, Object>();
            var copy = Clone(original, copies);
            foreach (var pair in copies)
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, copies);
            copy.active = true;
            Awaken(copy);
            return copy;
        }

        static GameObject Clone(GameObject original, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name) { active = original.active };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                var added = (Component)Activator.CreateInstance(component.GetType());
                added.go = copy;
                copy.components.Add(added);
                copies[component] = added;
            }
            foreach (var child in original.transform.children)
            {
                var childCopy = Clone(child.gameObject, copies).transform;
                childCopy._parent = copy.transform;
                copy.transform.children.Add(childCopy);
            }
            return copy;
        }

        static void CopyFields(Object original, Object copy, Dictionary<Object, Object> copies)
        {
            for (var type = original.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsNotSerialized || field.IsInitOnly) continue;
                    var value = field.GetValue(original);
                    Object mapped;
                    if (field.FieldType.IsValueType || value is string) field.SetValue(copy, value);
                    else if (value is Object) field.SetValue(copy, copies.TryGetValue((Object)value, out mapped) ? mapped : value);
                }
        }
    }
}
