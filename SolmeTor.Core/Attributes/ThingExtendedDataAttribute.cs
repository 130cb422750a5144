using System;

namespace SolmeTor.Core.Attributes
{
    /// <summary>
    /// Maps a model property to an entry of the Thing's ExtendedData.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ThingExtendedDataAttribute : Attribute
    {
        /// <param name="key">The key in ExtendedData, or null when it is the model property's own name.</param>
        public ThingExtendedDataAttribute(string key = null)
        {
            // Null means the ExtendedData key is the model property's own name.
            this.Key = key;
        }

        /// <summary>
        /// The key in ExtendedData, or null when it is the model property's own name.
        /// </summary>
        public string Key { get; private set; }
    }
}
