/*
 * Categories for classifying an address; Other is the zero default value.
 */
namespace SolmeTor.Core.Enums
{
    public enum AddressType
    {
        Other,
        Mailing,
        Residential,
        Work,
        Business
    }
}
