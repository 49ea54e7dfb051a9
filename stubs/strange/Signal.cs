// Stand-in for StrangeIoC's signals: a small working replacement, written from its callers in
// src/.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    /// <summary>
    /// Keeps listeners in the order they were added; each gets the dispatched arguments.
    /// </summary>
    public abstract class BaseSignal
    {
        private readonly List<Action<object[]>> listeners = new List<Action<object[]>>();

        internal void AddArgumentsListener(Action<object[]> listener)
        {
            listeners.Add(listener);
        }

        protected void DispatchArguments(params object[] arguments)
        {
            foreach (var listener in listeners.ToArray())
            {
                listener(arguments);
            }
        }
    }

    public class Signal : BaseSignal
    {
        public void AddListener(Action callback)
        {
            AddArgumentsListener(arguments => callback());
        }

        public void Dispatch()
        {
            DispatchArguments();
        }
    }

    public class Signal<T> : BaseSignal
    {
        public void AddListener(Action<T> callback)
        {
            AddArgumentsListener(arguments => callback((T)arguments[0]));
        }

        public void Dispatch(T type1)
        {
            DispatchArguments(type1);
        }
    }
}
