/*
 * Whether the first name or the last name is taken to come first.
 */
namespace SolmeTor.Core.Models
{
    public enum NameAssumption
    {
        FirstNameIsFirst,
        LastNameIsFirst
    }
}
