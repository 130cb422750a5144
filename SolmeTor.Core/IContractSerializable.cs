namespace SolmeTor.Core
{
    /// <summary>
    /// Marks a data contract that is sent between applications and services.
    /// </summary>
    public interface IContractSerializable
    {
    }
}
