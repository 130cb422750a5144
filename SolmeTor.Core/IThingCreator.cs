using SolmeTor.Core.Models;

namespace SolmeTor.Core
{
    /// <summary>
    /// Marks an object that creates a Thing.
    /// </summary>
    public interface IThingCreator
    {
    }

    /// <summary>
    /// T is covariant, so an IThingCreator&lt;Derived&gt; can be used as an
    /// IThingCreator&lt;Thing&gt;.
    /// </summary>
    public interface IThingCreator<out T> : IThingCreator
        where T : Thing
    {
        T ToThing();
    }
}
