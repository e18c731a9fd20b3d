// Stand-in for StrangeIoC's injection (strange.extensions.injector): bindings by type, singletons, values, cross-context, [Inject].
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using strange.extensions.injector.impl;

namespace strange.extensions.injector.api
{
    /// <summary>
    /// It takes no name, so unlike StrangeIoC's Inject(name), bindings cannot be told apart by
    /// name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class Inject : Attribute
    {
    }

    public interface IInjector
    {
        object Inject(object target, bool attemptConstructorInjection);
    }

    public interface IInjectionBinding
    {
        IInjectionBinding To<T>();
        IInjectionBinding ToSingleton();
        IInjectionBinding ToValue(object value);
        IInjectionBinding CrossContext();
    }

    public interface IInjectionBinder
    {
        IInjector injector { get; }
        IInjectionBinding Bind<T>();
        T GetInstance<T>();
        object GetInstance(Type type);
    }
}

namespace strange.extensions.injector.impl
{
    using api;

    public class InjectionBinding : IInjectionBinding
    {
        private readonly InjectionBinder binder;
        private readonly Type key;
        private Type valueType;
        private object value;
        private bool singleton;

        internal InjectionBinding(InjectionBinder binder, Type key)
        {
            this.binder = binder;
            this.key = key;
            valueType = key;
        }

        public IInjectionBinding To<T>()
        {
            valueType = typeof(T);
            return this;
        }

        public IInjectionBinding ToSingleton()
        {
            singleton = true;
            return this;
        }

        public IInjectionBinding ToValue(object newValue)
        {
            value = newValue;
            return this;
        }

        /// <summary>
        /// Every context then finds this binding.
        /// </summary>
        public IInjectionBinding CrossContext()
        {
            InjectionBinder.crossContext[key] = this;
            return this;
        }

        /// <summary>
        /// A value is given as it is; a singleton is made and injected once, anything else each time.
        /// </summary>
        internal object GetValue()
        {
            if (value != null) return value;
            var instance = Activator.CreateInstance(valueType);
            if (singleton) value = instance;
            binder.injector.Inject(instance, false);
            return instance;
        }
    }

    public class InjectionBinder : IInjectionBinder
    {
        internal static readonly Dictionary<Type, InjectionBinding> crossContext = new Dictionary<Type, InjectionBinding>();
        private readonly Dictionary<Type, InjectionBinding> bindings = new Dictionary<Type, InjectionBinding>();

        public InjectionBinder() => injector = new Injector(this);

        public IInjector injector { get; }

        public IInjectionBinding Bind<T>() => bindings[typeof(T)] = new InjectionBinding(this, typeof(T));

        public T GetInstance<T>() => (T) GetInstance(typeof(T));

        public object GetInstance(Type type)
        {
            var binding = bindings.TryGetValue(type, out var local) ? local : crossContext.GetValueOrDefault(type);
            // StrangeIoC reports a missing binding with its own InjectionException rather than
            // InvalidOperationException.
            return binding?.GetValue() ?? throw new InvalidOperationException($"No binding for {type}");
        }

        internal bool HasBinding(Type type) => bindings.ContainsKey(type) || crossContext.ContainsKey(type);
    }

    /// <summary>
    /// Sets the [Inject] fields and properties, private ones included; a member the given view fits
    /// gets that view.
    /// </summary>
    public class Injector : IInjector
    {
        private readonly InjectionBinder binder;

        internal Injector(InjectionBinder binder) => this.binder = binder;

        /// <summary>
        /// The constructor-injection flag is ignored, so objects are always built with their
        /// parameterless constructor; StrangeIoC injects constructor arguments when asked.
        /// </summary>
        public object Inject(object target, bool attemptConstructorInjection) => Inject(target, null);

        /// <summary>
        /// No PostConstruct methods are run after the members are set, as StrangeIoC does.
        /// </summary>
        internal object Inject(object target, object view)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                foreach (var field in type.GetFields(flags).Where(f => f.IsDefined(typeof(Inject))))
                    field.SetValue(target, Resolve(field.FieldType, view));
                foreach (var property in type.GetProperties(flags).Where(p => p.IsDefined(typeof(Inject))))
                    property.SetValue(target, Resolve(property.PropertyType, view));
            }

            return target;
        }

        private object Resolve(Type type, object view) => view != null && type.IsInstanceOfType(view) ? view : binder.GetInstance(type);
    }
}
