namespace SolmeTor.Core.Foundation.Themes
{
    /// <summary>
    /// Marks a theme applied to an IThemeable.
    /// </summary>
    public interface ITheme
    {
    }
}
