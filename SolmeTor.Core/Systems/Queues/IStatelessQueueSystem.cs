/*
 * Queue system that uses DisposableObject as its state and has a state-free item handler.
 */
namespace SolmeTor.Core.Systems.Queues
{
    public interface IStatelessQueueSystem<I, V> : IQueueSystem<DisposableObject, I, V>
    {
        StatelessQueueSystemRunItemMethod<I, V> StatelessRunItemMethod { get; set; }
    }
}
