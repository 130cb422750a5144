/*
 * IDisposable that also reports its current DisposableState through DisposeState.
 */
using System;

namespace SolmeTor.Core
{
    public interface IDisposableAdvanced : IDisposable
    {
        DisposableState DisposeState { get; }
    }
}
