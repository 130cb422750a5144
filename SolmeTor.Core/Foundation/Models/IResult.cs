/*
 * Outcome record: a ResultType plus a message and the full error text.
 */
namespace SolmeTor.Core.Foundation.Models
{
    public interface IResult
    {
        ResultType Type { get; set; }
        string Message { get; set; }
        string FullError { get; set; }
    }
}
