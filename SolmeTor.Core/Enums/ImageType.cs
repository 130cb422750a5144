/*
 * Kinds of captured image, such as mugshot views and fingerprints; Unknown is the default.
 */
namespace SolmeTor.Core.Enums
{
    public enum ImageType
    {
        Unknown,
        ID,
        Mugshot_Frontal,
        Mugshot_Profile,
        Mugshot_FullBody,
        Mugshot_Injury,
        FingerPrint,
        ScarsMarksTattoos
    }
}
