/*
 * Product areas an item can belong to; Unknown is the default value.
 */
namespace SolmeTor.Core.Models
{
    public enum ProductGroup
    {
        Unknown,
        Admin,
        CAD,
        CIC,
        Exports,
        Infrastructure,
        Jail,
        Mobile,
        Reporting,
        RMS
    }
}
