namespace SolmeTor.Core.Foundation.Models
{
    /// <summary>
    /// Marks a request sent to a driver or web service.
    /// </summary>
    public interface IRequest
    {
    }
}
