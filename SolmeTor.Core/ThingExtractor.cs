/*
 * Delegate that turns untyped raw data into a T.
 */
namespace SolmeTor.Core
{
    public delegate T ThingExtractor<T>(object rawData);
}
