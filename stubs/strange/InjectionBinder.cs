// Stand-in for StrangeIoC's injection binder: a small working replacement, written from its
// callers in src/.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace strange.extensions.injector.impl
{
    public class InjectionBinding
    {
        private readonly InjectionBinder binder;
        private Type valueType;
        private bool isSingleton;
        private object instance;

        internal InjectionBinding(InjectionBinder binder, Type type)
        {
            this.binder = binder;
            valueType = type;
        }

        public InjectionBinding To<T>()
        {
            valueType = typeof(T);
            return this;
        }

        public InjectionBinding ToSingleton()
        {
            isSingleton = true;
            return this;
        }

        internal InjectionBinding ToValue(object value)
        {
            isSingleton = true;
            instance = value;
            return this;
        }

        internal object GetInstance()
        {
            if (instance != null)
            {
                return instance;
            }
            var made = Activator.CreateInstance(valueType);
            if (isSingleton)
            {
                // Kept before injection, so a singleton that its own dependencies ask for is not
                // made twice.
                instance = made;
            }
            binder.Inject(made);
            return made;
        }
    }

    /// <summary>
    /// Maps types to the objects that fill [Inject] properties; a singleton is made once, when it
    /// is first needed.
    /// </summary>
    public class InjectionBinder
    {
        private readonly Dictionary<Type, InjectionBinding> bindings = new Dictionary<Type, InjectionBinding>();

        public InjectionBinding Bind<T>()
        {
            var binding = new InjectionBinding(this, typeof(T));
            bindings[typeof(T)] = binding;
            return binding;
        }

        public void Unbind<T>()
        {
            bindings.Remove(typeof(T));
        }

        internal bool HasBinding(Type type)
        {
            return bindings.ContainsKey(type);
        }

        public T GetInstance<T>()
        {
            return (T)GetInstance(typeof(T));
        }

        public object GetInstance(Type type)
        {
            InjectionBinding binding;
            if (!bindings.TryGetValue(type, out binding))
            {
                throw new InvalidOperationException("No binding for " + type.FullName);
            }
            return binding.GetInstance();
        }

        /// <summary>
        /// Fills the target's public [Inject] properties, the given arguments first by their
        /// types, then calls its [PostConstruct] methods.
        /// </summary>
        public void Inject(object target, params object[] arguments)
        {
            var type = target.GetType();
            foreach (var property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (!property.IsDefined(typeof(Inject), true) || property.GetSetMethod() == null)
                {
                    continue;
                }
                var argument = arguments.FirstOrDefault(a => a != null && property.PropertyType.IsInstanceOfType(a));
                property.SetValue(target, argument ?? GetInstance(property.PropertyType));
            }
            foreach (var method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                if (method.IsDefined(typeof(PostConstruct), true))
                {
                    method.Invoke(target, null);
                }
            }
        }
    }
}
