// Stand-in for StrangeIoC's contexts, views and mediators (strange.extensions.context, strange.extensions.mediation).
using System;
using System.Collections.Generic;
using System.Linq;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace strange.extensions.context.api
{
    public interface IContext
    {
        IContext Start();
        void Launch();
    }
}

namespace strange.extensions.mediation.api
{
    public interface IView
    {
        bool registeredWithContext { get; set; }
    }
}

namespace strange.extensions.context.impl
{
    /// <summary>
    /// Start maps the bindings and launches. IInjectionBinder is bound to the context's own binder.
    /// </summary>
    public class MVCSContext : IContext
    {
        private static readonly List<MVCSContext> contexts = new List<MVCSContext>();

        /// <summary>
        /// The view argument is ignored here and nothing starts, so a caller has to call Start
        /// itself; StrangeIoC's constructor keeps the view as the context view and, with its
        /// default startup flags, starts the context.
        /// </summary>
        public MVCSContext(MonoBehaviour view)
        {
            injectionBinder = new InjectionBinder();
            injectionBinder.Bind<IInjectionBinder>().ToValue(injectionBinder);
            mediationBinder = new MediationBinder(injectionBinder);
            commandBinder = new CommandBinder(injectionBinder);
        }

        internal static MVCSContext First => contexts.FirstOrDefault();

        public IInjectionBinder injectionBinder { get; }
        public MediationBinder mediationBinder { get; }
        public CommandBinder commandBinder { get; }

        public virtual IContext Start()
        {
            contexts.Add(this);
            mapBindings();
            Launch();
            return this;
        }

        public virtual void Launch()
        {
        }

        protected virtual void mapBindings()
        {
        }

        internal void AddView(View view)
        {
            ((Injector) injectionBinder.injector).Inject(view, null);
            mediationBinder.Trigger(view);
        }

        internal static void Remove(IContext context) => contexts.Remove(context as MVCSContext);
    }

    public class ContextView : MonoBehaviour
    {
        public IContext context { get; set; }

        /// <summary>
        /// This only takes the context off the list; StrangeIoC's ContextView instead calls the
        /// context's OnRemove.
        /// </summary>
        protected virtual void OnDestroy() => MVCSContext.Remove(context);
    }
}

namespace strange.extensions.mediation.impl
{
    using context.impl;

    /// <summary>
    /// Registers with the context of the nearest ContextView above it, else the first context, in
    /// Awake or, if no context was running yet, in Start.
    /// </summary>
    public class View : MonoBehaviour, IView
    {
        internal readonly List<Mediator> mediators = new List<Mediator>();

        public bool registeredWithContext { get; set; }

        protected virtual void Awake() => BubbleToContext();

        protected virtual void Start() => BubbleToContext();

        protected virtual void OnDestroy()
        {
            foreach (var mediator in mediators) mediator.OnRemove();
        }

        private void BubbleToContext()
        {
            if (registeredWithContext) return;
            var context = GetComponentInParent<ContextView>()?.context as MVCSContext ?? MVCSContext.First;
            if (context == null) return;
            registeredWithContext = true;
            context.AddView(this);
        }
    }

    public class Mediator : MonoBehaviour
    {
        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }

    public class MediationBinding
    {
        internal readonly List<Type> mediators = new List<Type>();

        public MediationBinding ToMediator<T>() where T : Mediator
        {
            mediators.Add(typeof(T));
            return this;
        }
    }

    /// <summary>
    /// A view of a bound type gets new mediators on its object, each injected with the view, then OnRegister.
    /// </summary>
    public class MediationBinder
    {
        private readonly IInjectionBinder injectionBinder;
        private readonly Dictionary<Type, MediationBinding> bindings = new Dictionary<Type, MediationBinding>();

        internal MediationBinder(IInjectionBinder injectionBinder) => this.injectionBinder = injectionBinder;

        public MediationBinding BindView<T>() where T : View => bindings[typeof(T)] = new MediationBinding();

        internal void Trigger(View view)
        {
            if (!bindings.TryGetValue(view.GetType(), out var binding)) return;
            foreach (var type in binding.mediators)
            {
                var mediator = (Mediator) view.gameObject.AddComponent(type);
                ((Injector) injectionBinder.injector).Inject(mediator, (object) view);
                view.mediators.Add(mediator);
                mediator.OnRegister();
            }
        }
    }
}
