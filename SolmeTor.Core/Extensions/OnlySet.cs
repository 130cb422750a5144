/*
 * Character classes an input may be limited to: digits, letters, or both.
 */
namespace SolmeTor.Core.Extensions
{
    public enum OnlySet
    {
        Digits,
        DigitsAndLetters,
        Letters
    }
}
