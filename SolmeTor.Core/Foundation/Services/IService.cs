/*
 * Base service contract: a Name plus the DisposeState of IDisposableAdvanced.
 */
namespace SolmeTor.Core.Foundation.Services
{
    public interface IService : IDisposableAdvanced
    {
        string Name { get; }
    }
}
