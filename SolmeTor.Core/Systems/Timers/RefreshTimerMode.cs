/*
 * Refresh timing choices: quick, normal or manual; Quick is the default.
 */
namespace SolmeTor.Core.Systems.Timers
{
    public enum RefreshTimerMode
    {
        Quick,
        Normal,
        Manual
    }
}
