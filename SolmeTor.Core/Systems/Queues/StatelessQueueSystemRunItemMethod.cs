/*
 * Item handler for stateless queues, taking only the system and the item.
 */
namespace SolmeTor.Core.Systems.Queues
{
    public delegate void StatelessQueueSystemRunItemMethod<I, V>(IStatelessQueueSystem<I, V> queueSystem, QueueItem<I, V> item);
}
