/*
 * Six speed units covering knots, statute miles and metric rates per hour or second.
 */
namespace SolmeTor.Core.Enums
{
    public enum SpeedUnit
    {
        Knots,
        StatuteMilesPerHour,
        KilometersPerHour,
        KilometersPerSecond,
        FeetPerSecond,
        MetersPerSecond
    }
}
