/*
 * Static facade over the process-wide TinyIoC container that registers services as single shared
 * instances and resolves them by interface. Resolve and the obsolete ResolveService return null
 * when nothing is registered, while ResolveRequired throws a ServiceResolutionException naming the
 * missing type.
 */
using System;
using TinyIoC;

namespace SolmeTor.Core.Services
{
    public static class ServiceLocator
    {
        private static readonly TinyIoCContainer _Container = TinyIoCContainer.Current;

        /// <summary>
        /// Constructs the service immediately and registers that object, so each later resolve
        /// returns the same instance.
        /// </summary>
        public static void RegisterService<TServiceInterface, TService>() where TServiceInterface : class where TService : class, TServiceInterface, new()
        {
            RegisterService<TServiceInterface>(new TService());
        }

        public static void RegisterService<TServiceInterface>(TServiceInterface service) where TServiceInterface : class
        {
            // Registering the same interface again replaces the earlier registration.
            _Container.Register<TServiceInterface>(service);
        }

        public static TServiceInterface Resolve<TServiceInterface>() where TServiceInterface : class
        {
            return ResolveService<TServiceInterface>();
        }

        [Obsolete("Deprecated - use Resolve (if null is acceptable) or ResolveRequired.")]
        public static TServiceInterface ResolveService<TServiceInterface>() where TServiceInterface : class
        {
            // Checking CanResolve first turns a missing registration into null instead of a
            // container exception.
            return !_Container.CanResolve<TServiceInterface>()
                       ? default(TServiceInterface)
                       : _Container.Resolve<TServiceInterface>();
        }

        public static bool IsRegistered<TServiceInterface>() where TServiceInterface : class
        {
            return _Container.CanResolve<TServiceInterface>();
        }

        public static TServiceInterface ResolveRequired<TServiceInterface>() where TServiceInterface : class
        {
            if (!_Container.CanResolve<TServiceInterface>())
            {
                throw new ServiceResolutionException(typeof(TServiceInterface));
            }
            return _Container.Resolve<TServiceInterface>();
        }
    }

    /// <summary>
    /// The message gives the interface's full type name, and the second constructor also keeps the
    /// underlying exception.
    /// </summary>
    public class ServiceResolutionException : Exception
    {
        private const string ERROR_TEXT = "Unable to resolve an instance of '{0}' - no implementation has been registered with the ServiceLocator for this interface.";

        public ServiceResolutionException(Type type) : base(String.Format(ERROR_TEXT, type.FullName))
        { }
        public ServiceResolutionException(Type type, Exception innerException) : base(String.Format(ERROR_TEXT, type.FullName), innerException) { }
    }
}
