/*
 * Access rights a user may hold; Unknown is the zero default value.
 */
namespace SolmeTor.Core.Enums
{
    public enum Permission
    {
        Unknown,
        CanAccess,
        CanAccessFCIC,
        CanAccessCAD,
        CanSelfDispatch,
        CanAccessMNI,
        CanAccessMBI,
        Custom,
    }
}
