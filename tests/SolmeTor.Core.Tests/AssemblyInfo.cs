using Xunit;

// The drivers, timers and events run on Mono's thread pool, which adds threads slowly: test classes running side by
// side (several block on sleeps and waits) can starve it for seconds, so the classes run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
