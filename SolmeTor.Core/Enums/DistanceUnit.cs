/*
 * Seven distance units, metric first; Kilometers is the zero default value.
 */
namespace SolmeTor.Core.Enums
{
    public enum DistanceUnit
    {
        Kilometers,
        Meters,
        Centimeters,
        NauticalMiles,
        StatuteMiles,
        Feet,
        Inches,
    }
}
