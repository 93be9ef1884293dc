// Stand-in for Prism.DryIoc (Prism.DryIoc.Forms 7.x, not served here): Prism's container interfaces over the DryIoc stand-in.
using System;
using System.Collections.Generic;
using DryIoc;
using Prism.Ioc;

namespace Prism.DryIoc
{
    /// <summary>
    /// Implements only the registry and provider interfaces, not Prism's
    /// IContainerExtension&lt;IContainer&gt;, so there is no FinalizeExtension step.
    /// </summary>
    public class DryIocContainerExtension : IContainerRegistry, IContainerProvider
    {
        private readonly Container _container;

        public DryIocContainerExtension(Container container)
        {
            _container = container;
        }

        public IContainer Instance => _container;

        public IContainerRegistry RegisterInstance(Type type, object instance)
        {
            _container.RegisterInstance(type, instance);
            return this;
        }

        public IContainerRegistry RegisterSingleton(Type from, Type to)
        {
            _container.RegisterType(from, to, true);
            return this;
        }

        public IContainerRegistry Register(Type from, Type to)
        {
            _container.RegisterType(from, to, false);
            return this;
        }

        public IContainerRegistry Register(Type from, Type to, string name)
        {
            _container.RegisterType(from, to, false, name);
            return this;
        }

        public bool IsRegistered(Type type)
        {
            return _container.IsRegistered(type);
        }

        public bool IsRegistered(Type type, string name)
        {
            return _container.IsRegistered(type, name);
        }

        public object Resolve(Type type)
        {
            return _container.Resolve(type);
        }

        public object Resolve(Type type, string name)
        {
            return _container.Resolve(type, name);
        }

        internal void RegisterView(Type viewType, string name)
        {
            _container.RegisterType(typeof(object), viewType, false, name, viewType.GetConstructor(Type.EmptyTypes) != null);
        }

        /// <summary>Resolves <paramref name="type"/> with the given instances used for constructor parameters of their type.</summary>
        internal object Resolve(Type type, IDictionary<Type, object> args)
        {
            return _container.Resolve(type, null, args);
        }
    }

    public static class DryIocExtensions
    {
        public static IContainer GetContainer(this IContainerRegistry containerRegistry)
        {
            return ((DryIocContainerExtension)containerRegistry).Instance;
        }
    }
}
