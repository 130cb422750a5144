/*
 * Dialog contract in two forms, one with a callback and one awaitable; the negative button label
 * is optional in both and defaults to null.
 */
using System;
using System.Threading.Tasks;

namespace SolmeTor.Core
{
    public interface IDialogService
    {
        void ShowDialog(string title, string desc, Action<bool> result, string pos, string neg = null);
        Task<bool> ShowDialogAsync(string title, string desc, string pos, string neg = null);
    }
}
