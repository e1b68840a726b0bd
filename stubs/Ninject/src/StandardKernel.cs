// Stand-in for the Ninject dependency injection kernel (not served by any registry here): only the members
// that update.Users and update.Server.Web call. Bindings are resolved for real, by constructor injection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ninject.Modules;

namespace Ninject
{
    public interface IKernel
    {
        void Load(params NinjectModule[] modules);

        T Get<T>();
    }

    public class StandardKernel : IKernel
    {
        private readonly Dictionary<Type, Binding> _bindings = new Dictionary<Type, Binding>();
        private readonly object _lock = new object();

        public void Load(params NinjectModule[] modules)
        {
            foreach (var module in modules)
            {
                module.OnLoad(this);
            }
        }

        internal void AddBinding(Binding binding)
        {
            lock (_lock)
            {
                // A second binding for the same service fails at load time in this stub. Ninject
                // accepts several bindings and fails only when a request cannot choose between
                // them.
                if (_bindings.ContainsKey(binding.Service))
                {
                    throw new InvalidOperationException(string.Format("More than one binding is registered for {0}.", binding.Service));
                }
                _bindings.Add(binding.Service, binding);
            }
        }

        public T Get<T>()
        {
            return (T) Get(typeof(T));
        }

        private object Get(Type service)
        {
            lock (_lock)
            {
                var instance = Resolve(service, new Stack<Type>());
                if (instance == null)
                {
                    // Every activation failure here, including a cycle or a throwing constructor,
                    // is an InvalidOperationException. Ninject throws its own ActivationException,
                    // so handlers written for that type will not catch these.
                    throw new InvalidOperationException(string.Format("Error activating {0}: no binding is registered and the type is not self-bindable.", service));
                }
                return instance;
            }
        }

        private object Resolve(Type service, Stack<Type> path)
        {
            Binding binding;
            if (!_bindings.TryGetValue(service, out binding))
            {
                // Like Ninject, a concrete class with no binding binds to itself.
                if (!IsSelfBindable(service))
                {
                    return null;
                }
                binding = new Binding(service) { Implementation = service };
            }
            if (binding.Singleton && binding.Instance != null)
            {
                return binding.Instance;
            }
            if (path.Contains(service))
            {
                throw new InvalidOperationException(string.Format("Error activating {0}: cyclical dependency.", service));
            }
            path.Push(service);
            try
            {
                var instance = Create(binding.Implementation, path);
                if (binding.Singleton)
                {
                    binding.Instance = instance;
                }
                return instance;
            }
            finally
            {
                path.Pop();
            }
        }

        private object Create(Type type, Stack<Type> path)
        {
            // The public constructor with the most parameters that can all be resolved is used.
            foreach (var constructor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var parameters = constructor.GetParameters();
                if (!parameters.All(p => CanResolve(p.ParameterType, new HashSet<Type>(path))))
                {
                    continue;
                }
                var arguments = parameters.Select(p => Resolve(p.ParameterType, path)).ToArray();
                try
                {
                    return constructor.Invoke(arguments);
                }
                catch (TargetInvocationException error)
                {
                    throw new InvalidOperationException(string.Format("Error activating {0}: {1}", type, error.InnerException.Message), error.InnerException);
                }
            }
            throw new InvalidOperationException(string.Format("Error activating {0}: no constructor whose parameters can all be resolved.", type));
        }

        private bool CanResolve(Type service, HashSet<Type> visiting)
        {
            Binding binding;
            if (_bindings.TryGetValue(service, out binding) && binding.Instance != null)
            {
                return true;
            }
            if ((binding == null && !IsSelfBindable(service)) || !visiting.Add(service))
            {
                return false;
            }
            var type = binding != null ? binding.Implementation : service;
            var result = type.GetConstructors().Any(c => c.GetParameters().All(p => CanResolve(p.ParameterType, visiting)));
            visiting.Remove(service);
            return result;
        }

        private static bool IsSelfBindable(Type type)
        {
            return type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters && type != typeof(string);
        }
    }

    internal class Binding
    {
        public Binding(Type service)
        {
            Service = service;
        }

        public Type Service { get; private set; }

        public Type Implementation { get; set; }

        public bool Singleton { get; set; }

        public object Instance { get; set; }
    }
}
