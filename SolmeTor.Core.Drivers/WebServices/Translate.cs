namespace SolmeTor.Core.Drivers.WebServices
{
    /// <summary>
    /// Provides option to translate the result set in some way
    /// </summary>
    public delegate TResult Translate<TResult>(TResult Result);
}
