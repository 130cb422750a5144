/*
 * Kinds of theme entry: root, style, font, interaction or combo.
 */
namespace SolmeTor.Core.Foundation.Themes
{
    public enum ThemeType
    {
        Root,
        Style,
        Font,
        Interaction,
        Combo,
    }    
}
