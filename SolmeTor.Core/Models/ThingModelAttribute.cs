using System;
using System.Linq;

namespace SolmeTor.Core.Models
{
    /// <summary>
    /// Used to associate one model to another.
    /// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=true)]
	public class ThingModelAttribute:Attribute
	{
        /// <summary>
        /// Associates a data Storage/Transfer type with a ORMLite model.
        /// </summary>
        /// <param name="thingType">The ORMLite table that this model is associated to.</param>
		public ThingModelAttribute (Type thingType)
		{
            // The type is stored as given, and null is not rejected.
            this.ThingType = thingType;

		}
        /// <summary>
        /// AllowMultiple is true, so a class can carry several of these, each exposing its own
        /// associated type here.
        /// </summary>
        public Type ThingType
        {
            get;
            private set;
        }
	}

    /// <summary>
    /// Specifies that a method is used for converting XModel to Xdb types.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class ToThingAttribute : Attribute
    {
        /// <param name="thingType">The ORMLite model that this method is returning an instance of.</param>
        public ToThingAttribute(Type thingType)
        {
            // AllowMultiple is false, so a converter method declares exactly one returned model
            // type.
            this.ThingType = thingType;
        }
        /// <summary>
        /// The type of the ORMLite model that this method returns.
        /// </summary>
        public Type ThingType { get; private set; }
    }

    /// <summary>
    /// Specifies that this method is used to convert an ORMLite model into a service model.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class FromThingAttribute : Attribute
    {
        /// <summary>
        /// A constructor to tell the converter which model to return
        /// </summary>
        /// <param name="thingType">The ORMLite model that this method converts from.</param>
        public FromThingAttribute(Type thingType)
        {
            // Only one of these may sit on a method, giving a single source model type.
            this.ThingType = thingType;
        }
        /// <summary>
        /// The type of the ORMLite model that this method converts from.
        /// </summary>
        public Type ThingType { get; private set; }
    }
}
