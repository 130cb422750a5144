/*
 * Checks the ways a model class can convert to and from a Thing such as Person, Vehicle, Article
 * or Business. These ways are mapping attributes on a class and its members, attributed ToThing
 * and FromThing methods, the IThingModel interface, the AbstractThingModel base, and creator or
 * association wrappers that build a Thing from a raw value through a factory. The same ToThing and
 * ToThingModel extension calls work with each of these forms. A model with no conversion for the
 * requested type is refused with ArgumentException.
 */
using System;
using System.Linq;
using SolmeTor.Core.Attributes;
using SolmeTor.Core.Models;
using Xunit;

namespace SolmeTor.Core.Tests
{
    public class ThingConversionTests
    {
        /// <summary>
        /// The class-level attribute ties this model to Person; the member attributes then say
        /// where each value goes.
        /// </summary>
        [ThingModel(typeof(Person))]
        public class OfficerModel
        {
            /// <summary>
            /// A name in the attribute maps the property to that Person property (Given to
            /// FirstName); without a name, the property's own name is used.
            /// </summary>
            [ThingProperty("FirstName")] public string Given { get; set; }
            [ThingProperty] public string LastName { get; set; }
            /// <summary>
            /// Extended-data members go into the Thing's ExtendedData dictionary, keyed by the
            /// given name ("badge") or else by the property name ("Shift").
            /// </summary>
            [ThingExtendedData("badge")] public string Badge { get; set; }
            [ThingExtendedData] public int? Shift { get; set; }
            [ThingExtendedData] public int Rank { get; set; }
            /// <summary>
            /// A property without an attribute takes no part in either direction, so it comes back
            /// null.
            /// </summary>
            public string Ignored { get; set; }
        }

        public class PlateModel
        {
            public string Plate { get; set; }

            /// <summary>
            /// With no class attribute, conversion goes through these attributed methods: one
            /// builds the Vehicle and one reads it back.
            /// </summary>
            [ToThing(typeof(Vehicle))]
            public Vehicle MakeVehicle()
            {
                return new Vehicle { Tag = this.Plate };
            }

            [FromThing(typeof(Vehicle))]
            public void ReadVehicle(Vehicle vehicle)
            {
                this.Plate = vehicle.Tag;
            }
        }

        /// <summary>
        /// Implementing the interface is enough for ToThing, ToThingModel and the Convert helpers
        /// to use its two methods.
        /// </summary>
        public class ArticleModel : IThingModel<Article>
        {
            public string Id { get; set; }
            public string Serial { get; set; }

            public Article ToThing()
            {
                return new Article { Id = this.Id, SerialNumber = this.Serial };
            }

            public void FromThing(Article article)
            {
                this.Id = article.Id;
                this.Serial = article.SerialNumber;
            }
        }

        public class RawVehicleCreator : ThingCreator<Vehicle>
        {
            /// <summary>
            /// The base constructor takes the raw value and the factory that turns it into a
            /// Vehicle. This subclass can build a Vehicle but offers no way to be made from one.
            /// </summary>
            public RawVehicleCreator() : base("raw", raw => new Vehicle { Tag = (string)raw }) { }
        }

        /// <summary>
        /// Only the overridden Id and the attributed properties are declared here; the base
        /// supplies FromThing and the implicit conversion to Business.
        /// </summary>
        public class BusinessModel : AbstractThingModel<Business>
        {
            public override string Id { get; set; }
            [ThingProperty] public string Name { get; set; }
            [ThingProperty("PhoneNumber")] public string Phone { get; set; }
        }

        [Fact]
        public void AttributesMapPropertiesAndExtendedDataBothWays()
        {
            var model = new OfficerModel { Given = "John", LastName = "Public", Badge = "B7", Shift = 2, Ignored = "x" };

            var person = model.ToThing<Person>();
            Assert.Equal("John", person.FirstName);
            Assert.Equal("Public", person.LastName);
            Assert.Equal("B7", (string)person.ExtendedData["badge"]);
            // Extended data holds boxed values, so they are cast back on reading; the nullable
            // Shift of 2 unboxes as a plain int.
            Assert.Equal(2, (int)person.ExtendedData["Shift"]);

            // The reverse trip fills the attributed members from the Person, extended data
            // included, and leaves the unmapped property at its default.
            var back = person.ToThingModel<Person, OfficerModel>();
            Assert.Equal("John", back.Given);
            Assert.Equal("B7", back.Badge);
            Assert.Equal(2, back.Shift);
            Assert.Null(back.Ignored);

            // With every extended-data member at its default (Badge and Shift null, Rank 0), no
            // ExtendedData dictionary is created at all.
            Assert.Null(new OfficerModel { Given = "Jo" }.ToThing<Person>().ExtendedData);
        }

        [Fact]
        public void ToThingAndFromThingMethodsConvert()
        {
            Assert.Equal("ABC123", new PlateModel { Plate = "ABC123" }.ToThing<Vehicle>().Tag);
            Assert.Equal("XYZ", new Vehicle { Tag = "XYZ" }.ToThingModel<Vehicle, PlateModel>().Plate);
        }

        [Fact]
        public void ThingModelsConvertThroughTheirInterface()
        {
            var model = new ArticleModel { Id = "A1", Serial = "SN1" };

            Assert.Equal("SN1", model.ToThing<Article>().SerialNumber);
            Assert.Equal("SN2", new Article { SerialNumber = "SN2" }.ToThingModel<Article, ArticleModel>().Serial);

            // Convert goes from model to Article and back to a new model, so the result is a
            // separate instance that carries the same values.
            var converted = model.Convert<ArticleModel, ArticleModel, Article>();
            Assert.NotSame(model, converted);
            Assert.Equal("SN1", converted.Serial);
            Assert.Equal("A1", model.ConvertWithThing<ArticleModel, ArticleModel, Article>().Id);
        }

        [Fact]
        public void AbstractThingModelConvertsImplicitly()
        {
            var model = new BusinessModel { Id = "B1", Name = "Acme", Phone = "555-0199" };

            // The assignment uses the implicit conversion, which maps the attributed properties,
            // including Phone into PhoneNumber.
            Business business = model;
            Assert.Equal("Acme", business.Name);
            Assert.Equal("555-0199", business.PhoneNumber);

            var read = new BusinessModel();
            read.FromThing(new Business { Name = "Other" });
            Assert.Equal("Other", read.Name);
        }

        [Fact]
        public void ModelsWithoutAConversionAreRefused()
        {
            // PlateModel only knows Vehicle, so asking it for a Person, or building it from one,
            // is refused.
            Assert.Throws<ArgumentException>(() => new PlateModel().ToThing<Person>());
            Assert.Throws<ArgumentException>(() => new Person().ToThingModel<Person, PlateModel>());
        }

        [Fact]
        public void CreatorsAndAssociationsExtractTheirThing()
        {
            var creator = new ThingCreator<Person>("Public", raw => new Person { LastName = (string)raw });
            // ToThing runs the factory on the stored raw value; here "Public" becomes the
            // LastName.
            Assert.Equal("Public", creator.ToThing().LastName);
            Assert.Equal("raw", new RawVehicleCreator().ToThing<Vehicle>().Tag);
            // A creator only builds its Thing, so converting a Vehicle into one is refused.
            Assert.Throws<ArgumentException>(() => new Vehicle().ToThingModel<Vehicle, RawVehicleCreator>());

            // An association builds its own Thing the same way and also carries the creators
            // passed to it as its associated things.
            var association = new ThingAssociation<Vehicle>("ABC", raw => new Vehicle { Tag = (string)raw }, new[] { creator });
            Assert.Equal("ABC", association.ToThing().Tag);
            Assert.Same(creator, ((IThingAssociation<Vehicle>)association).AssociatedThings.Single());
            // Without an associated list, the property is empty rather than null.
            Assert.Empty(((IThingAssociation<Vehicle>)new ThingAssociation<Vehicle>(null, raw => null)).AssociatedThings);
        }
    }
}
