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
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Tuple<float, Action>> invokes = new List<Tuple<float, Action>>();
        static List<Action> nextFrame = new List<Action>(), endOfFrame = new List<Action>();
        static float time;

        /// <summary>
        /// Starts anew: destroys every live object and forgets the frames and the prefs.
        /// </summary>
        public static void Reset()
        {
            foreach (var behaviour in behaviours.ToList()) Destroy(behaviour.gameObject);
            behaviours.Clear();
            nextFrame.Clear();
            endOfFrame.Clear();
            invokes.Clear();
            PlayerPrefs.values.Clear();
        }

        public static void RunFrame()
        {
            time += deltaTime;
            behaviours.RemoveAll(b => b.destroyed);
            foreach (var behaviour in behaviours.ToList())
                if (!behaviour.started && Running(behaviour))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            foreach (var behaviour in behaviours.ToList())
                if (behaviour.started && Running(behaviour)) Call(behaviour, "Update");
            foreach (var action in Take(ref nextFrame)) action();
            foreach (var due in invokes.Where(i => i.Item1 <= time + 0.001f).ToList())
            {
                invokes.Remove(due);
                due.Item2();
            }
            foreach (var action in Take(ref endOfFrame)) action();
        }

        /// <summary>
        /// Runs the action on the next frame, after the Updates.
        /// </summary>
        internal static void Post(Action action) { nextFrame.Add(action); }

        static List<Action> Take(ref List<Action> list)
        {
            var taken = list;
            list = new List<Action>();
            return taken;
        }

        static bool Running(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            // Here a coroutine stops only when its owner is destroyed, and any yield but
            // WaitForEndOfFrame waits one frame; Unity also stops it when the object is
            // deactivated and waits out WaitForSeconds.
            if (owner.destroyed || !routine.MoveNext()) return;
            (routine.Current is WaitForEndOfFrame ? endOfFrame : nextFrame).Add(() => Resume(owner, routine));
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float delay)
        {
            invokes.Add(Tuple.Create(time + delay, (Action)(() => { if (!owner.destroyed) Call(owner, methodName); })));
        }

        /// <summary>
        /// Calls the parameterless method of that name, public or not, the most derived first.
        /// </summary>
        internal static void Call(MonoBehaviour behaviour, string methodName)
        {
            for (var type = behaviour.GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethod(methodName, Declared, null, Type.EmptyTypes, null);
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
            foreach (var behaviour in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                behaviours.Add(behaviour);
                Call(behaviour, "Awake");
            }
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.active) Awaken(child.gameObject);
        }

        internal static void Destroy(GameObject go)
        {
            // Destruction and OnDestroy happen at once here; Unity's Destroy waits until after the
            // current Update loop.
            if (go.destroyed) return;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            DestroyTree(go);
        }

        static void DestroyTree(GameObject go)
        {
            go.destroyed = true;
            foreach (var component in go.components)
            {
                component.destroyed = true;
                var behaviour = component as MonoBehaviour;
                if (!ReferenceEquals(behaviour, null) && behaviour.awoken) Call(behaviour, "OnDestroy");
            }
            foreach (var child in go.transform.children.ToList()) DestroyTree(child.gameObject);
        }

        /// <summary>
        /// Copies the hierarchy: names, active flags, components and their fields of value type,
        /// string or engine object (references into the hierarchy point at the copies).
        /// </summary>
        internal static GameObject Instantiate(GameObject original)
        {
            var copies = new Dictionary<Object, Object>();
            var copy = Clone(original, copies);
            // Private fields are copied too, while a field holding a list or plain class keeps the
            // copy's own value; Unity copies only public or SerializeField fields, lists and
            // serializable classes included.
            foreach (var pair in copies.Where(p => p.Key is Component))
                for (var type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(Declared).Where(f => !f.IsNotSerialized && !f.IsInitOnly))
                    {
                        var value = field.GetValue(pair.Key);
                        Object mapped;
                        if (field.FieldType.IsValueType || value is string) field.SetValue(pair.Value, value);
                        else if (value is Object) field.SetValue(pair.Value, copies.TryGetValue((Object)value, out mapped) ? mapped : value);
                    }
            // The copy is always active here and keeps the original's name; Unity keeps the
            // original's active flag and adds (Clone) to the name.
            copy.active = true;
            Awaken(copy);
            return copy;
        }

        static GameObject Clone(GameObject original, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name) { active = false };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (var component in original.components.Where(c => !(c is Transform)))
                copies[component] = copy.AddComponent(component.GetType());
            foreach (var child in original.transform.children)
                Clone(child.gameObject, copies).transform.parent = copy.transform;
            copy.active = original.active;
            return copy;
        }
    }
}
