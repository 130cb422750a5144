using System;

namespace SolmeTor.Core.Attributes
{
    /// <summary>
    /// Maps a model property to a property of the Thing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ThingPropertyAttribute : Attribute
    {
        /// <param name="propertyName">The name of the Thing's property, or null when it is the model property's own name.</param>
        public ThingPropertyAttribute(string propertyName = null)
        {
            // Null means the Thing's property has the same name as the model property.
            this.PropertyName = propertyName;
        }

        /// <summary>
        /// The name of the Thing's property, or null when it is the model property's own name.
        /// </summary>
        public string PropertyName { get; private set; }
    }
}
