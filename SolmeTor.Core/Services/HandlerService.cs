/*
 * Registers handler implementations by interface in the process-wide TinyIoC container and
 * resolves them, giving a new instance on each resolve.
 */
using TinyIoC;

namespace SolmeTor.Core.Services
{
    public class HandlerService : IHandlerService
    {
        private readonly TinyIoCContainer _Container = TinyIoCContainer.Current;

        public bool HasHandlerRegistered<THandlerInterface>() where THandlerInterface : class
        {
            return _Container.CanResolve(typeof (THandlerInterface)) || _Container.CanResolve(typeof(THandlerInterface));
        }

        public void RegisterHandler<THandlerInterface, THandler>()
            where THandlerInterface : class
            where THandler : class, THandlerInterface, new()
        {
            // AsMultiInstance makes each Resolve construct a new THandler instead of reusing an
            // earlier one.
            _Container.Register<THandlerInterface, THandler>().AsMultiInstance();
        }

        public THandlerInterface ResolveHandler<THandlerInterface>() where THandlerInterface : class
        {
            // Returns null instead of throwing when nothing can be resolved.
            return !HasHandlerRegistered<THandlerInterface>()
                       ? default(THandlerInterface)
                       : _Container.Resolve<THandlerInterface>();
        }
    }
}
