// Stand-in for DryIoc (not served here): a small container with constructor injection, transient/singleton/instance reuse.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DryIoc
{
    public interface IContainer
    {
        void Register<TService, TImplementation>(Made made = null, Setup setup = null)
            where TImplementation : TService;
    }

    /// <summary>How the implementation is constructed.</summary>
    public sealed class Made
    {
        internal bool UseDefaultConstructor { get; set; }
    }

    public static class FactoryMethod
    {
        public static Made DefaultConstructor()
        {
            return new Made { UseDefaultConstructor = true };
        }
    }

    /// <summary>Registration options; disposable transients are always allowed here, so the option is only accepted.</summary>
    public sealed class Setup
    {
        public static Setup With(bool allowDisposableTransient = false)
        {
            return new Setup();
        }
    }

    public class ContainerException : InvalidOperationException
    {
        public ContainerException(string message) : base(message)
        {
        }
    }

    public class Container : IContainer
    {
        private sealed class Registration
        {
            public Type Implementation;
            public bool Singleton;
            public bool HasInstance;
            public object Instance;
            public bool DefaultConstructor;
        }

        private readonly Dictionary<(Type, string), Registration> _registrations = new Dictionary<(Type, string), Registration>();
        private readonly object _sync = new object();

        /// <summary>
        /// This always makes a transient, keyless registration and drops the setup. DryIoc's
        /// Register also takes a reuse and a service key.
        /// </summary>
        public void Register<TService, TImplementation>(Made made = null, Setup setup = null)
            where TImplementation : TService
        {
            Add(typeof(TService), null, new Registration
            {
                Implementation = typeof(TImplementation),
                DefaultConstructor = made != null && made.UseDefaultConstructor
            });
        }

        internal void RegisterType(Type service, Type implementation, bool singleton, string key = null, bool defaultConstructor = false)
        {
            Add(service, key, new Registration { Implementation = implementation, Singleton = singleton, DefaultConstructor = defaultConstructor });
        }

        internal void RegisterInstance(Type service, object instance, string key = null)
        {
            Add(service, key, new Registration { HasInstance = true, Instance = instance, Implementation = instance?.GetType() });
        }

        internal bool IsRegistered(Type service, string key = null)
        {
            lock (_sync)
            {
                return _registrations.ContainsKey((service, key));
            }
        }

        /// <summary>Resolves a service; <paramref name="args"/> are instances used for constructor parameters of their type.</summary>
        internal object Resolve(Type service, string key = null, IDictionary<Type, object> args = null)
        {
            return Resolve(service, key, args ?? new Dictionary<Type, object>(), new Stack<Type>());
        }

        private void Add(Type service, string key, Registration registration)
        {
            lock (_sync)
            {
                // Later registrations replace earlier ones, as Prism configures DryIoc.
                _registrations[(service, key)] = registration;
            }
        }

        private Registration Find(Type service, string key)
        {
            lock (_sync)
            {
                _registrations.TryGetValue((service, key), out var registration);
                return registration;
            }
        }

        private object Resolve(Type service, string key, IDictionary<Type, object> args, Stack<Type> path)
        {
            if (key == null && args.TryGetValue(service, out var argument))
            {
                return argument;
            }

            var registration = Find(service, key);
            if (registration == null)
            {
                // An unregistered concrete class without a key is built on demand, as under the
                // auto concrete type resolution rule Prism sets. A DryIoc container with default
                // rules throws here instead.
                if (key != null || !IsConstructible(service))
                {
                    throw new ContainerException($"Unable to resolve {service.FullName}{(key == null ? "" : " with key \"" + key + "\"")}: it is not registered.");
                }

                return Construct(service, false, args, path);
            }

            if (registration.HasInstance)
            {
                return registration.Instance;
            }

            if (!registration.Singleton)
            {
                return Construct(registration.Implementation, registration.DefaultConstructor, args, path);
            }

            lock (registration)
            {
                if (!registration.HasInstance)
                {
                    // Singletons never see the per-resolution arguments.
                    var instance = Construct(registration.Implementation, registration.DefaultConstructor, new Dictionary<Type, object>(), path);
                    registration.Instance = instance;
                    registration.HasInstance = true;
                }

                return registration.Instance;
            }
        }

        private object Construct(Type implementation, bool defaultConstructor, IDictionary<Type, object> args, Stack<Type> path)
        {
            if (path.Contains(implementation))
            {
                throw new ContainerException($"Recursive dependency while resolving {implementation.FullName}: {string.Join(" <- ", path.Select(t => t.Name))}.");
            }

            var constructors = implementation.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                .OrderByDescending(c => c.GetParameters().Length)
                .ToList();
            var constructor = defaultConstructor
                ? constructors.FirstOrDefault(c => c.GetParameters().Length == 0)
                : constructors.FirstOrDefault(c => c.GetParameters().All(p => CanResolve(p, args, 0)));
            if (constructor == null)
            {
                throw new ContainerException($"Unable to resolve {implementation.FullName}: no public constructor has resolvable arguments.");
            }

            path.Push(implementation);
            try
            {
                var values = constructor.GetParameters()
                    .Select(p => CanResolve(p.ParameterType, args, 0) || !p.HasDefaultValue
                        ? Resolve(p.ParameterType, null, args, path)
                        : p.DefaultValue)
                    .ToArray();
                try
                {
                    return constructor.Invoke(values);
                }
                catch (TargetInvocationException e) when (e.InnerException != null)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    throw;
                }
            }
            finally
            {
                path.Pop();
            }
        }

        private bool CanResolve(ParameterInfo parameter, IDictionary<Type, object> args, int depth)
        {
            return CanResolve(parameter.ParameterType, args, depth) || parameter.HasDefaultValue;
        }

        private bool CanResolve(Type type, IDictionary<Type, object> args, int depth)
        {
            if (args.ContainsKey(type) || Find(type, null) != null)
            {
                return true;
            }

            if (depth > 16 || !IsConstructible(type))
            {
                return false;
            }

            return type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                .Any(c => c.GetParameters().All(p => CanResolve(p.ParameterType, args, depth + 1) || p.HasDefaultValue));
        }

        private static bool IsConstructible(Type type)
        {
            return type.IsClass && !type.IsAbstract && !type.IsArray && !type.ContainsGenericParameters
                && type != typeof(string) && !typeof(Delegate).IsAssignableFrom(type)
                && type.Namespace != "System";
        }
    }
}
