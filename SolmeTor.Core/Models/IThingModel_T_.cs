/*
 * Model that converts both ways with a Thing: FromThing reads one in and ToThing builds one out.
 */
namespace SolmeTor.Core.Models
{
    public interface IThingModel<T> : IThingModel, IThingCreator<T>
        where T : Thing
    {
        void FromThing(T thingModel);
    }
}
