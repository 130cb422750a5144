/*
 * Contract for objects that take an ITheme through ApplyTheme.
 */
namespace SolmeTor.Core.Foundation.Themes
{
    public interface IThemeable
    {
        void ApplyTheme(ITheme theme);
    }
}
