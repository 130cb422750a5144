namespace SolmeTor.Core.Models
{
    /// <summary>
    /// Marks a Thing.
    /// </summary>
    public interface IThing
    {
    }
}
