using SolmeTor.Core.Models;

namespace SolmeTor.Core
{
    public interface IThingCreator<out T> : IThingCreator
        where T : Thing
    {
        T ToThing();
    }
}
