// Stand-in for StrangeIoC's signal command binder: a small working replacement, written from its
// callers in src/.
using System;
using strange.extensions.command.api;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;

namespace strange.extensions.command.api
{
    public interface ICommandBinding
    {
        ICommandBinding To<T>();
    }

    public interface ICommandBinder
    {
        ICommandBinding Bind<T>();
    }
}

namespace strange.extensions.command.impl
{
    public class Command
    {
        public virtual void Execute()
        {
        }
    }

    /// <summary>
    /// Each dispatch of a bound signal makes a fresh command, injects it with the signal's
    /// arguments and the context's bindings, and executes it.
    /// </summary>
    public class SignalCommandBinder : ICommandBinder
    {
        [Inject]
        public InjectionBinder injectionBinder { get; set; }

        public ICommandBinding Bind<T>()
        {
            if (!injectionBinder.HasBinding(typeof(T)))
            {
                injectionBinder.Bind<T>().ToSingleton();
            }
            return new SignalCommandBinding(this, (BaseSignal)injectionBinder.GetInstance(typeof(T)));
        }

        private sealed class SignalCommandBinding : ICommandBinding
        {
            private readonly SignalCommandBinder commandBinder;
            private readonly BaseSignal signal;

            public SignalCommandBinding(SignalCommandBinder commandBinder, BaseSignal signal)
            {
                this.commandBinder = commandBinder;
                this.signal = signal;
            }

            public ICommandBinding To<T>()
            {
                signal.AddArgumentsListener(arguments =>
                {
                    var command = (Command)Activator.CreateInstance(typeof(T));
                    commandBinder.injectionBinder.Inject(command, arguments);
                    command.Execute();
                });
                return this;
            }
        }
    }
}
