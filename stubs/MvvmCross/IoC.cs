// Stand-in for MvvmCross's IoC container (MvvmCross can't be had here): singletons, types built per
// resolve with constructor injection, lazy singletons, and the CreatableTypes() registration by convention.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MvvmCross.IoC
{
    public interface IMvxIoCProvider
    {
        void RegisterSingleton<TInterface>(TInterface instance) where TInterface : class;
        void RegisterSingleton(Type type, object instance);
        void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom;
        void RegisterType(Type from, Type to);
        void LazyConstructAndRegisterSingleton(Type from, Type to);
        T Resolve<T>() where T : class;
        object Resolve(Type type);
        bool CanResolve(Type type);
        object IoCConstruct(Type type);
    }

    public class MvxIoCProvider : IMvxIoCProvider
    {
        public static MvxIoCProvider Instance { get; } = new MvxIoCProvider();

        private readonly Dictionary<Type, Func<object>> _resolvers = new Dictionary<Type, Func<object>>();
        private readonly object _lock = new object();

        public void RegisterSingleton<TInterface>(TInterface instance) where TInterface : class => RegisterSingleton(typeof(TInterface), instance);

        public void RegisterSingleton(Type type, object instance)
        {
            lock (_lock) _resolvers[type] = () => instance;
        }

        public void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom => RegisterType(typeof(TFrom), typeof(TTo));

        public void RegisterType(Type from, Type to)
        {
            lock (_lock) _resolvers[from] = () => IoCConstruct(to);
        }

        public void LazyConstructAndRegisterSingleton(Type from, Type to)
        {
            var lazy = new Lazy<object>(() => IoCConstruct(to));
            RegisterFactory(from, () => lazy.Value);
        }

        public void RegisterFactory(Type type, Func<object> factory)
        {
            lock (_lock) _resolvers[type] = factory;
        }

        public T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            Func<object> resolver;
            lock (_lock) _resolvers.TryGetValue(type, out resolver);
            // A type with no registration throws InvalidOperationException here, unlike MvvmCross,
            // whose container throws its own MvxIoCResolveException, so code that catches one of
            // these will not catch the other.
            if (resolver == null)
                throw new InvalidOperationException("No registration for " + type.FullName);
            return resolver();
        }

        public bool CanResolve(Type type)
        {
            lock (_lock) return _resolvers.ContainsKey(type);
        }

        public object IoCConstruct(Type type)
        {
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault(c => c.GetParameters().All(p => CanResolve(p.ParameterType) || p.HasDefaultValue))
                ?? throw new InvalidOperationException("No constructor of " + type.FullName + " can be satisfied");
            var args = constructor.GetParameters()
                .Select(p => CanResolve(p.ParameterType) ? Resolve(p.ParameterType) : p.DefaultValue).ToArray();
            return constructor.Invoke(args);
        }
    }

    public class ServiceTypeAndImplementationTypePair
    {
        public ServiceTypeAndImplementationTypePair(List<Type> serviceTypes, Type implementationType)
        {
            ServiceTypes = serviceTypes;
            ImplementationType = implementationType;
        }

        public List<Type> ServiceTypes { get; }
        public Type ImplementationType { get; }
    }

    public static class MvxTypeExtensions
    {
        public static IEnumerable<Type> CreatableTypes(this Assembly assembly) =>
            assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters
                && t.GetConstructors().Any());

        public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string endingWith) =>
            types.Where(t => t.Name.EndsWith(endingWith, StringComparison.Ordinal));

        public static IEnumerable<ServiceTypeAndImplementationTypePair> AsInterfaces(this IEnumerable<Type> types) =>
            types.Select(t => new ServiceTypeAndImplementationTypePair(t.GetInterfaces().ToList(), t));

        public static void RegisterAsLazySingleton(this IEnumerable<ServiceTypeAndImplementationTypePair> pairs)
        {
            foreach (var pair in pairs)
            {
                // one instance per implementation, shared by all its interfaces
                var lazy = new Lazy<object>(() => Mvx.IoCProvider.IoCConstruct(pair.ImplementationType));
                foreach (var serviceType in pair.ServiceTypes)
                    MvxIoCProvider.Instance.RegisterFactory(serviceType, () => lazy.Value);
            }
        }
    }
}

namespace MvvmCross
{
    public static class Mvx
    {
        public static IoC.IMvxIoCProvider IoCProvider => IoC.MvxIoCProvider.Instance;
    }
}
