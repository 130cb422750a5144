/*
 * Choices when resolving an unregistered type: try anyway, fail, or allow generics only.
 */
namespace TinyIoC
{
    public enum UnregisteredResolutionActions
    {
        AttemptResolve,
        Fail,
        GenericsOnly
    }
}
