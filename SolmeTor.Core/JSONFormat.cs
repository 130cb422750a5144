/*
 * Two JSON layout choices, None or Indented; None is the default.
 */
namespace SolmeTor.Core
{
    public enum JSONFormat
    {
        None,
        Indented
    }
}
