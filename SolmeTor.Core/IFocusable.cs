/*
 * Contract for objects that gain and lose focus and report IsFocused.
 */
namespace SolmeTor.Core
{
    public interface IFocusable
    {
        void Focus();
        void UnFocus();

        bool IsFocused { get; }
    }
}
