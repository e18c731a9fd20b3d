// Stand-in for StrangeIoC's signals and signal commands (strange.extensions.signal, strange.extensions.command, strange.extensions.pool).
using System;
using System.Collections.Generic;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;

namespace strange.extensions.signal.impl
{
    public class Signal
    {
        private readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action callback) => listeners.Add(callback);

        public void RemoveListener(Action callback) => listeners.Remove(callback);

        public void Dispatch()
        {
            foreach (var listener in listeners.ToArray()) listener();
        }
    }

    public class Signal<T>
    {
        private readonly List<Action<T>> listeners = new List<Action<T>>();

        public void AddListener(Action<T> callback) => listeners.Add(callback);

        public void RemoveListener(Action<T> callback) => listeners.Remove(callback);

        public void Dispatch(T value)
        {
            foreach (var listener in listeners.ToArray()) listener(value);
        }
    }
}

namespace strange.extensions.command.impl
{
    public abstract class Command
    {
        public abstract void Execute();
    }

    public class CommandBinding
    {
        private readonly List<Type> commands = new List<Type>();

        public CommandBinding To<T>() where T : Command
        {
            commands.Add(typeof(T));
            return this;
        }

        /// <summary>
        /// The commands run one after another, in the order they were bound.
        /// </summary>
        public CommandBinding InSequence() => this;

        internal void Run(IInjectionBinder injectionBinder)
        {
            foreach (var type in commands)
            {
                var command = (Command) Activator.CreateInstance(type);
                injectionBinder.injector.Inject(command, false);
                command.Execute();
            }
        }
    }

    /// <summary>
    /// Binds a signal, a singleton in the context, to commands: dispatching it runs new, injected
    /// instances of them.
    /// </summary>
    public class CommandBinder
    {
        private readonly IInjectionBinder injectionBinder;

        internal CommandBinder(IInjectionBinder injectionBinder) => this.injectionBinder = injectionBinder;

        /// <summary>
        /// Only parameterless Signal types can be bound here, whereas StrangeIoC's signal command
        /// binder also binds typed signals and injects the values they dispatch into each command.
        /// </summary>
        public CommandBinding Bind<T>() where T : Signal
        {
            if (!((injector.impl.InjectionBinder) injectionBinder).HasBinding(typeof(T))) injectionBinder.Bind<T>().ToSingleton();
            var binding = new CommandBinding();
            injectionBinder.GetInstance<T>().AddListener(() => binding.Run(injectionBinder));
            return binding;
        }
    }
}

namespace strange.extensions.pool.impl
{
    /// <summary>
    /// Empty in this stub, while StrangeIoC's pool hands out and takes back instances.
    /// </summary>
    public class Pool<T>
    {
    }
}
