// Stand-in for Unity 3's Microsoft.Practices.Unity API (IUnityContainer, UnityContainer, lifetime managers):
// each call is handed on to the served Unity 5.11 container (namespace Unity), which does the work.
using System;
using System.Linq;

namespace Microsoft.Practices.Unity
{
    public interface IUnityContainer : IDisposable
    {
        IUnityContainer RegisterType(Type from, Type to, string name, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers);

        IUnityContainer RegisterInstance(Type t, string name, object instance, LifetimeManager lifetime);

        object Resolve(Type t, string name, params ResolverOverride[] resolverOverrides);
    }

    public class UnityContainer : IUnityContainer
    {
        private readonly global::Unity.IUnityContainer _container = new global::Unity.UnityContainer();

        public UnityContainer()
        {
            // Unity 3 resolves IUnityContainer to the container itself; the Unity 5 container only knows its own interface.
            _container.RegisterInstance(typeof(IUnityContainer), null, this, new global::Unity.Lifetime.ExternallyControlledLifetimeManager());
        }

        public IUnityContainer RegisterType(Type from, Type to, string name, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers)
        {
            _container.RegisterType(from, to, name, (global::Unity.Lifetime.ITypeLifetimeManager)lifetimeManager?.Inner,
                (injectionMembers ?? new InjectionMember[0]).Select(m => m.Inner).ToArray());
            return this;
        }

        public IUnityContainer RegisterInstance(Type t, string name, object instance, LifetimeManager lifetime)
        {
            _container.RegisterInstance(t, name, instance, (global::Unity.Lifetime.IInstanceLifetimeManager)lifetime?.Inner);
            return this;
        }

        public object Resolve(Type t, string name, params ResolverOverride[] resolverOverrides)
        {
            return _container.Resolve(t, name, (resolverOverrides ?? new ResolverOverride[0]).Select(o => o.Inner).ToArray());
        }

        public void Dispose()
        {
            _container.Dispose();
        }
    }

    /// <summary>Unity 3 lifetime manager; carries the Unity 5 manager that does the work.</summary>
    public abstract class LifetimeManager
    {
        internal readonly global::Unity.Lifetime.LifetimeManager Inner;

        internal LifetimeManager(global::Unity.Lifetime.LifetimeManager inner)
        {
            Inner = inner;
        }
    }

    /// <summary>One instance per container (a singleton).</summary>
    public class ContainerControlledLifetimeManager : LifetimeManager
    {
        public ContainerControlledLifetimeManager()
            : base(new global::Unity.Lifetime.ContainerControlledLifetimeManager())
        {
        }
    }

    public abstract class InjectionMember
    {
        internal abstract global::Unity.Injection.InjectionMember Inner { get; }
    }

    public abstract class ResolverOverride
    {
        internal abstract global::Unity.Resolution.ResolverOverride Inner { get; }
    }
}
