// Stand-in for Ninject's modules and fluent binding syntax (not served by any registry here): only the members
// that update.Users and update.Server.Web call.
using System.Collections.Generic;

namespace Ninject.Modules
{
    public abstract class NinjectModule
    {
        private readonly List<Binding> _bindings = new List<Binding>();

        public abstract void Load();

        internal void OnLoad(StandardKernel kernel)
        {
            Load();
            foreach (var binding in _bindings)
            {
                kernel.AddBinding(binding);
            }
        }

        protected Syntax.IBindingToSyntax<T> Bind<T>()
        {
            var binding = new Binding(typeof(T));
            _bindings.Add(binding);
            return new Syntax.BindingBuilder<T>(binding);
        }
    }
}

namespace Ninject.Syntax
{
    public interface IBindingToSyntax<T>
    {
        IBindingInSyntax<T> ToSelf();

        IBindingInSyntax<T> To<TImplementation>() where TImplementation : T;
    }

    public interface IBindingInSyntax<T>
    {
        void InSingletonScope();
    }

    internal class BindingBuilder<T> : IBindingToSyntax<T>, IBindingInSyntax<T>
    {
        private readonly Binding _binding;

        public BindingBuilder(Binding binding)
        {
            _binding = binding;
            _binding.Implementation = typeof(T);
        }

        public IBindingInSyntax<T> ToSelf()
        {
            return this;
        }

        public IBindingInSyntax<T> To<TImplementation>() where TImplementation : T
        {
            _binding.Implementation = typeof(TImplementation);
            return this;
        }

        /// <summary>
        /// Ninject's InSingletonScope returns syntax for further chaining. This one returns
        /// nothing, so the binding ends here.
        /// </summary>
        public void InSingletonScope()
        {
            _binding.Singleton = true;
        }
    }
}
