// Stand-in for StrangeIoC: injection by [Inject] property, view to mediator mapping, signals bound to
// commands, and the pool interface.
using System;
using System.Collections.Generic;
using System.Reflection;
using strange.extensions.command.impl;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

[AttributeUsage(AttributeTargets.Property)]
public class InjectAttribute : Attribute
{
    public readonly object name;

    public InjectAttribute() { }

    public InjectAttribute(object name) { this.name = name; }
}

namespace strange.extensions.signal.impl
{
    public abstract class BaseSignal<T> where T : Delegate
    {
        protected readonly List<T> listeners = new List<T>();

        /// <summary>
        /// A listener added twice runs twice here; StrangeIoC's signals keep each listener only
        /// once.
        /// </summary>
        public void AddListener(T listener) { listeners.Add(listener); }

        public void RemoveListener(T listener) { listeners.Remove(listener); }
    }

    public class Signal : BaseSignal<Action>
    {
        public void Dispatch() { foreach (var l in listeners.ToArray()) l(); }
    }

    public class Signal<T> : BaseSignal<Action<T>>
    {
        public void Dispatch(T a) { foreach (var l in listeners.ToArray()) l(a); }
    }

    public class Signal<T, U> : BaseSignal<Action<T, U>>
    {
        public void Dispatch(T a, U b) { foreach (var l in listeners.ToArray()) l(a, b); }
    }

    public class Signal<T, U, V> : BaseSignal<Action<T, U, V>>
    {
        public void Dispatch(T a, U b, V c) { foreach (var l in listeners.ToArray()) l(a, b, c); }
    }
}

namespace strange.extensions.pool.api
{
    public interface IPool<T>
    {
        T GetInstance();

        void ReturnInstance(T value);
    }
}

namespace strange.extensions.command.impl
{
    public abstract class Command
    {
        public abstract void Execute();
    }
}

namespace strange.extensions.mediation.impl
{
    public class Mediator : MonoBehaviour
    {
        public virtual void OnRegister() { }

        public virtual void OnRemove() { }
    }

    /// <summary>
    /// Registers with its context in Awake, or in Start when a subclass's Awake hides this one.
    /// </summary>
    public class View : MonoBehaviour
    {
        [NonSerialized] internal bool registered;
        [NonSerialized] internal Mediator mediator;

        protected virtual void Awake() { if (!registered) strange.extensions.context.impl.MVCSContext.Register(this); }

        protected virtual void Start() { if (!registered) strange.extensions.context.impl.MVCSContext.Register(this); }

        protected virtual void OnDestroy() { if (mediator != null) mediator.OnRemove(); }
    }
}

namespace strange.extensions.context.impl
{
    public class Binding
    {
        readonly Binder binder;
        internal readonly Type key;
        internal object name, value;
        internal Type to;

        internal Binding(Binder binder, Type key) { this.binder = binder; this.key = key; }

        public Binding To<T>() { to = typeof(T); return this; }

        public Binding ToValue(object value) { this.value = value; return this; }

        public Binding ToName(object name)
        {
            binder.bindings.Remove(Tuple.Create(key, this.name));
            this.name = name;
            binder.bindings[Tuple.Create(key, name)] = this;
            return this;
        }
    }

    /// <summary>
    /// Bindings by type and name; a concrete type that nothing bound is made once, injected and shared.
    /// </summary>
    public class Binder
    {
        internal readonly Dictionary<Tuple<Type, object>, Binding> bindings = new Dictionary<Tuple<Type, object>, Binding>();
        readonly Dictionary<Type, object> singletons = new Dictionary<Type, object>();

        public Binding Bind<T>()
        {
            var binding = new Binding(this, typeof(T));
            bindings[Tuple.Create(typeof(T), (object)null)] = binding;
            return binding;
        }

        public T GetInstance<T>() { return (T)GetInstance(typeof(T), null); }

        internal object GetInstance(Type type, object name)
        {
            Binding binding;
            // Only ToValue bindings are used here; StrangeIoC would make the type given to To<T>.
            if (bindings.TryGetValue(Tuple.Create(type, name), out binding) && binding.value != null) return binding.value;
            object instance;
            // Any type without a value binding is made once and shared here; StrangeIoC throws for
            // a type with no binding.
            if (!singletons.TryGetValue(type, out instance))
            {
                singletons[type] = instance = Activator.CreateInstance(type);
                Inject(instance, null);
            }
            return instance;
        }

        internal void Inject(object target, object view)
        {
            foreach (var property in target.GetType().GetProperties())
            {
                var inject = property.GetCustomAttribute<InjectAttribute>();
                if (inject == null) continue;
                property.SetValue(target, view != null && property.PropertyType.IsInstanceOfType(view) ? view : GetInstance(property.PropertyType, inject.name));
            }
        }
    }

    public class ContextView : MonoBehaviour
    {
        public MVCSContext context;

        protected virtual void Start() { context.Launch(); }
    }

    public class MVCSContext
    {
        static MVCSContext firstContext;
        protected readonly ContextView contextView;
        public readonly Binder injectionBinder = new Binder();
        public readonly Binder mediationBinder = new Binder();
        public readonly Binder commandBinder = new Binder();

        /// <summary>
        /// Maps the bindings, then hooks each command to its signal.
        /// </summary>
        public MVCSContext(MonoBehaviour view)
        {
            contextView = (ContextView)view;
            if (firstContext == null || firstContext.contextView == null) firstContext = this;
            mapBindings();
            foreach (var binding in commandBinder.bindings.Values)
            {
                // Each bound signal must be the parameterless Signal here, and its command gets no
                // dispatched values; StrangeIoC also binds signals with arguments and injects
                // those values into the command.
                var commandType = binding.to;
                ((Signal)injectionBinder.GetInstance(binding.key, null)).AddListener(() =>
                {
                    var command = (Command)Activator.CreateInstance(commandType);
                    injectionBinder.Inject(command, null);
                    command.Execute();
                });
            }
        }

        protected virtual void mapBindings() { }

        public virtual void Launch() { }

        /// <summary>
        /// Adds, injects and registers the mediator mapped to the view, in the nearest context above it.
        /// </summary>
        internal static void Register(View view)
        {
            view.registered = true;
            var context = firstContext;
            for (var t = view.transform; t != null; t = t.parent)
            {
                var found = t.GetComponent<ContextView>();
                if (found != null && found.context != null) { context = found.context; break; }
            }
            Binding binding;
            if (context == null || !context.mediationBinder.bindings.TryGetValue(Tuple.Create(view.GetType(), (object)null), out binding)) return;
            view.mediator = (Mediator)view.gameObject.AddComponent(binding.to);
            context.injectionBinder.Inject(view.mediator, view);
            view.mediator.OnRegister();
        }
    }
}
