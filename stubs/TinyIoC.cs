// Stand-in for TinyIoC (TinyIoCContainer), which no registry here serves.
// Only the members SolmeTor.Core calls: registering an instance or a type, CanResolve and Resolve.
using System;
using System.Collections.Generic;

namespace TinyIoC
{
    /// <summary>
    /// A container of registered services: one instance per type, or a new instance per resolve.
    /// </summary>
    public sealed class TinyIoCContainer
    {
        private readonly Dictionary<Type, Func<object>> _Factories = new Dictionary<Type, Func<object>>();
        private readonly object _Lock = new object();

        /// <summary>
        /// The container of the application.
        /// </summary>
        public static TinyIoCContainer Current { get; } = new TinyIoCContainer();

        /// <summary>
        /// Registers an instance: every resolve of <typeparamref name="RegisterType"/> returns it.
        /// </summary>
        public RegisterOptions Register<RegisterType>(RegisterType instance) where RegisterType : class
        {
            Func<object> factory = () => instance;
            return this.SetFactory(typeof(RegisterType), factory, factory);
        }

        /// <summary>
        /// Registers an implementation type: the first resolve creates the one instance,
        /// unless <see cref="RegisterOptions.AsMultiInstance"/> asks for a new one each time.
        /// </summary>
        public RegisterOptions Register<RegisterType, RegisterImplementation>()
            where RegisterType : class
            where RegisterImplementation : class, RegisterType, new()
        {
            var single = new Lazy<RegisterImplementation>(() => new RegisterImplementation());
            return this.SetFactory(typeof(RegisterType), () => single.Value, () => new RegisterImplementation());
        }

        public bool CanResolve(Type resolveType)
        {
            lock (this._Lock)
            {
                return this._Factories.ContainsKey(resolveType);
            }
        }

        public bool CanResolve<ResolveType>() where ResolveType : class
        {
            return this.CanResolve(typeof(ResolveType));
        }

        /// <summary>
        /// Resolves a registered type; throws when nothing is registered for it.
        /// </summary>
        public ResolveType Resolve<ResolveType>() where ResolveType : class
        {
            Func<object> factory;
            lock (this._Lock)
            {
                if (!this._Factories.TryGetValue(typeof(ResolveType), out factory))
                {
                    throw new InvalidOperationException("Unable to resolve type: " + typeof(ResolveType).FullName);
                }
            }
            return (ResolveType)factory();
        }

        private RegisterOptions SetFactory(Type registerType, Func<object> factory, Func<object> multiInstanceFactory)
        {
            lock (this._Lock)
            {
                this._Factories[registerType] = factory;
            }
            return new RegisterOptions(this, registerType, multiInstanceFactory);
        }

        /// <summary>
        /// Options of one registration.
        /// </summary>
        public sealed class RegisterOptions
        {
            private readonly TinyIoCContainer _Container;
            private readonly Type _RegisterType;
            private readonly Func<object> _MultiInstanceFactory;

            internal RegisterOptions(TinyIoCContainer container, Type registerType, Func<object> multiInstanceFactory)
            {
                this._Container = container;
                this._RegisterType = registerType;
                this._MultiInstanceFactory = multiInstanceFactory;
            }

            /// <summary>
            /// Makes each resolve create a new instance of the registered implementation type.
            /// </summary>
            public RegisterOptions AsMultiInstance()
            {
                return this._Container.SetFactory(this._RegisterType, this._MultiInstanceFactory, this._MultiInstanceFactory);
            }
        }
    }
}
