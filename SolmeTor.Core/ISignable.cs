/*
 * Pairs a signature string with a plain object that is IContractSerializable.
 */
namespace SolmeTor.Core
{
    public interface ISignable<S>
        where S : IContractSerializable
    {
        string Signature { get; set; }
        S PlainObject { get; }
    }
}
