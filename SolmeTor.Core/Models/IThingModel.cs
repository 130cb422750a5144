/*
 * Model contract carrying a string Id that can be read and set.
 */
namespace SolmeTor.Core.Models
{
    public interface IThingModel
    {
        string Id { get; set; }
    }
}
