/*
 * What to do when a named resolution fails: try the unnamed registration, or fail.
 */
namespace TinyIoC
{
    public enum NamedResolutionFailureActions
    {
        AttemptUnnamedResolution,
        Fail
    }
}
