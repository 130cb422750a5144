/*
 * Four distance units, with Feet as the zero default value.
 */
namespace SolmeTor.Core.Enums
{
    public enum DistanceType
    {
        Feet,    
        Meters,
        Miles,
        Kilometers,
    }
}
