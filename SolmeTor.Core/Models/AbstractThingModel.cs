/*
 * Base for data-contract models that map to and from a Thing subtype T through the shared
 * attribute mapper: ToThing fills a new T with the flag set to true, and FromThing passes a given
 * T with the flag set to false.
 */
using System;
using System.Runtime.Serialization;
using TinyIoC;

namespace SolmeTor.Core.Models
{
    [DataContract]
    public abstract class AbstractThingModel<T> : IThingModel<T> where T : Thing, new()
    {
        [DataMember]
        public abstract String Id { get; set; }

        public virtual T ToThing()
        {
            T thing = new T();
            ThingExtension.ThingAttributeMapper.Map(thing, this, true);
            return thing;
        }

        public virtual void FromThing(T thingModel)
        {
            ThingExtension.ThingAttributeMapper.Map(thingModel, this, false);
        }

        /// <summary>
        /// Lets a model be used wherever a T is expected, by delegating to ThingExtension.ToThing.
        /// </summary>
        public static implicit operator T(AbstractThingModel<T> model)
        {
            return ThingExtension.ToThing<T>(model);
        }
    }
}
