/*
 * Image file formats, with Other as the zero default value.
 */
namespace SolmeTor.Core.Enums
{
    public enum ImageFileType
    {
        Other,
        JPG,
        TIFF,
        GIF,
        BMP,
        PNG
    }
}
