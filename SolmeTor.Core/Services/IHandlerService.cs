/*
 * Registry that maps a handler interface to a concrete class; the new() constraint lets the
 * registered class be constructed without arguments.
 */
namespace SolmeTor.Core.Services
{
    public interface IHandlerService
    {
        bool HasHandlerRegistered<THandlerInterface>() where THandlerInterface : class;
        void RegisterHandler<THandlerInterface, THandler>() where THandlerInterface : class where THandler : class, THandlerInterface, new();
        THandlerInterface ResolveHandler<THandlerInterface>() where THandlerInterface : class;
    }
}
