/*
 * Contract with paired Retain and Release calls on an object.
 */
namespace SolmeTor.Core
{
    public interface IRetainable
    {
        void Retain();
        void Release();
    }
}
