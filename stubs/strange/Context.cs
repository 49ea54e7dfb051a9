// Stand-in for StrangeIoC's context, context view and view: a small working replacement, written
// from its callers in src/.
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.injector.impl;
using UnityEngine;

namespace strange.extensions.context.api
{
    public interface IContext
    {
        IContext Start();
    }
}

namespace strange.extensions.context.impl
{
    public class MVCSContext : IContext
    {
        /// <summary>
        /// The context started last, for views with no ContextView among their parents.
        /// </summary>
        internal static MVCSContext LastStarted;

        public InjectionBinder injectionBinder { get; private set; }
        public ICommandBinder commandBinder { get; private set; }

        public MVCSContext(MonoBehaviour view, bool autoMapping)
        {
            injectionBinder = new InjectionBinder();
            var contextView = view as ContextView;
            if (contextView != null)
            {
                contextView.context = this;
            }
            addCoreComponents();
            if (autoMapping)
            {
                Start();
            }
        }

        public virtual IContext Start()
        {
            LastStarted = this;
            commandBinder = injectionBinder.GetInstance<ICommandBinder>();
            mapBindings();
            return this;
        }

        protected virtual void addCoreComponents()
        {
            injectionBinder.Bind<InjectionBinder>().ToValue(injectionBinder);
            injectionBinder.Bind<ICommandBinder>().To<SignalCommandBinder>().ToSingleton();
        }

        protected virtual void mapBindings()
        {
        }
    }

    /// <summary>
    /// The MonoBehaviour that holds its context.
    /// </summary>
    public class ContextView : MonoBehaviour
    {
        public IContext context { get; set; }
    }
}

namespace strange.extensions.mediation.impl
{
    /// <summary>
    /// On waking, gets its [Inject] properties and [PostConstruct] calls from the context of the
    /// nearest ContextView among its parents, else from the context started last.
    /// </summary>
    public class View : MonoBehaviour
    {
        protected virtual void Awake()
        {
            MVCSContext context = null;
            for (var parent = transform; parent != null && context == null; parent = parent.parent)
            {
                var contextView = parent.GetComponent<ContextView>();
                context = contextView != null ? contextView.context as MVCSContext : null;
            }
            (context ?? MVCSContext.LastStarted).injectionBinder.Inject(this);
        }

        protected virtual void OnDestroy()
        {
        }
    }
}
