/*
 * Thing creator that also lists the creators of its associated Things.
 */
using System.Collections.Generic;

namespace SolmeTor.Core.Models
{
    public interface IThingAssociation<out T> : IThingCreator<T>
        where T : Thing
    {
        IEnumerable<IThingCreator<Thing>> AssociatedThings { get; }
    }
}
