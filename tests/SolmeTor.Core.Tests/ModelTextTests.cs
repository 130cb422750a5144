/*
 * Checks the ToString text of the model classes and the values Person, SmartApplication and Report
 * work out for themselves: name parts, primary address choice, the old single Address property,
 * age, sex codes, report-type strings, and product-group membership. Person's multi-line text uses
 * Environment.NewLine, while the other models shown use "\n".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolmeTor.Core.Enums;
using SolmeTor.Core.Helpers;
using SolmeTor.Core.Models;
using Xunit;

namespace SolmeTor.Core.Tests
{
    public class ModelTextTests
    {
        /// <summary>
        /// Shared by several tests and only read, never modified.
        /// </summary>
        private static readonly Address Home = new Address { AddressLine1 = "1 Elm St", City = "Springfield", State = "IL", ZipCode = "62704" };

        private static Person Owner()
        {
            return new Person { FirstName = "John", LastName = "Public", PrimaryPhoneNumber = "555-0100" };
        }

        [Fact]
        public void PersonAndUserListTheirIdentifiers()
        {
            var dob = new DateTime(1980, 5, 6);
            var person = new Person { FirstName = "John", MiddleName = "Q", LastName = "Public", DriversLicenseNumber = "D123", SocialSecurityNumber = "123-45-6789", DateOfBirth = dob };
            var nl = Environment.NewLine;
            // Name as "Last,First Middle", then the license, SSN and date-of-birth lines. The date
            // uses DateTime's default ToString.
            Assert.Equal("Public,John Q" + nl + "DL Number: D123" + nl + "SSN: 123-45-6789" + nl + "DOB: " + dob, person.ToString());

            person.FullName = "PUBLIC JOHN";
            person.DriversLicenseNumber = person.SocialSecurityNumber = null;
            person.DateOfBirth = null;
            // An explicit FullName is used as written, and cleared identifiers drop their lines.
            Assert.Equal("PUBLIC JOHN", person.ToString());

            var user = new User { Username = "jpublic", PerNo = "42", Unit = "A1", DispatchZone = "North" };
            Assert.Equal("jpublic\nPerNo: 42\nUnit: A1\nDispatch Zone: North", user.ToString());
        }

        [Fact]
        public void VehiclesVesselsAndArticlesDescribeThemselves()
        {
            var vehicle = new Vehicle { Year = "2010", Make = "Ford", Model = "F150", Tag = "ABC123", TagYear = "2020", State = "FL", Color = "Red" };
            Assert.Equal("2010 Ford F150\nTag: ABC123 Tag Year: 2020 State: FL Color: Red", vehicle.ToString());

            var vessel = new Vessel { Name = "Sea Ray", Type = "Cabin", Model = "Sundancer", RegistrationNumber = "FL1234", RegistrationYear = "2019", State = "FL", Color = "White" };
            Assert.Equal("Sea Ray Cabin Sundancer\nRegistration Number: FL1234 Registration Year: 2019 State: FL Color: White", vessel.ToString());

            var article = new Article { Type = "Bicycle", Description = "Red bike", SerialNumber = "SN1", Owner = Owner() };
            // An article's Owner shows only the name, without the phone number.
            Assert.Equal("Type: Bicycle\nDescription: Red bike\nSerial No: SN1\nOwner: Public,John", article.ToString());
            // Labels for unset fields are left out.
            Assert.Equal("Serial No: SN1", new Article { SerialNumber = "SN1" }.ToString());
        }

        [Fact]
        public void BusinessesRealEstateAndLicensesIncludeTheirAddressAndOwner()
        {
            // The address prints as a street line followed by "City, ST Zip".
            Assert.Equal("Acme\n555-0199\n1 Elm St\nSpringfield, IL 62704", new Business { Name = "Acme", PhoneNumber = "555-0199", Address = Home }.ToString());

            var realEstate = new RealEstate { Address = Home, PropertyType = "House", ZoneType = "R1", BuildStyle = "Ranch", Owner = Owner() };
            // Real estate shows the owner's phone on its own line after the name.
            Assert.Equal("1 Elm St\nSpringfield, IL 62704\nProperty Type: House\nZone Type: R1\nBuild Style: Ranch\nOwner: Public,John\n555-0100", realEstate.ToString());

            var license = new DriverLicense { Number = "D123", State = "FL" };
            // A license's Number is stored on its Licensee as DriversLicenseNumber, and a new
            // license has none.
            Assert.Equal("D123", license.Licensee.DriversLicenseNumber);
            license.Licensee.FirstName = "John";
            license.Licensee.LastName = "Public";
            Assert.Equal("Public,John\nD123\nState: FL", license.ToString());
            Assert.Null(new DriverLicense().Number);
        }

        [Fact]
        public void DevicesAndApplicationsDescribeThemselves()
        {
            Assert.Equal("Device ID: D1\nDevice User: jdoe\nTerminal ID: T9", new Device { DeviceId = "D1", DeviceUser = "jdoe", TerminalId = "T9" }.ToString());
            // Fields that are not set are left out.
            Assert.Equal("Terminal ID: T9", new Device { TerminalId = "T9" }.ToString());

            var application = new SmartApplication(SmartApplicationId.SmartMCT, "SmartMCT", new Version(1, 2, 3));
            // Name and a three-part version. An instance shows the application name and its
            // InstanceId.
            Assert.Equal("SmartMCT, 1.2.3", application.ToString());
            Assert.Equal("SmartMCT, 7", new ApplicationInstance { Application = application, InstanceId = 7 }.ToString());

            // Text that cannot be read as a version makes Version null rather than throwing, and
            // setting IdNum changes Id.
            application.VersionString = "not a version";
            Assert.Null(application.Version);
            application.IdNum = (int)SmartApplicationId.SmartCAD;
            Assert.Equal(SmartApplicationId.SmartCAD, application.Id);
        }

        [Fact]
        public void PersonNamePartsLiveInItsName()
        {
            var person = new Person { MiddleName = null };
            // Name stays null until a name part is set; setting LastName creates it.
            Assert.Null(person.Name);

            person.LastName = "Public";
            Assert.Equal("Public", person.Name.LastName);
            person.SuffixName = "Jr";
            // Suffix follows the last name with a space. A person with no name parts has a null
            // full name.
            Assert.Equal("Public Jr", person.CalculatedFullName);
            Assert.Null(new Person().CalculatedFullName);
        }

        [Fact]
        public void PrimaryAddressPrefersCurrentResidentialThenMailingThenAnyCurrent()
        {
            var other = new AddressLink { Address = new Address(), Type = AddressType.Other };
            var work = new AddressLink { Address = new Address(), Type = AddressType.Work, IsCurrent = true };
            var mailing = new AddressLink { Address = new Address(), Type = AddressType.Mailing, IsCurrent = true };
            var residential = new AddressLink { Address = new Address(), Type = AddressType.Residential, IsCurrent = true };

            var person = new Person { Addresses = new List<AddressLink> { other, work, mailing, residential } };
            // Removing the winner each time shows the order: a current residential address, then a
            // current mailing one, then any other current one, then a link that is not current.
            // With no links the result is null.
            Assert.Same(residential, person.PrimaryAddressLink());
            person.Addresses.Remove(residential);
            Assert.Same(mailing, person.PrimaryAddressLink());
            person.Addresses.Remove(mailing);
            Assert.Same(work, person.PrimaryAddressLink());
            person.Addresses.Remove(work);
            Assert.Same(other, person.PrimaryAddressLink());
            Assert.Null(new Person().PrimaryAddressLink());
        }

        [Fact]
        public void ObsoleteAddressSetsThePrimaryLink()
        {
            var person = new Person { Address = Home };
            // Setting Address adds one current link, and setting it again replaces that link
            // instead of adding a second.
            Assert.Same(Home, person.Addresses.Single().Address);
            Assert.True(person.Addresses[0].IsCurrent);

            var moved = new Address();
            person.Address = moved;
            Assert.Same(moved, person.Address);
            Assert.Single(person.Addresses);
        }

        [Fact]
        public void CurrentAgeCountsWholeYearsSinceBirth()
        {
            // Born 30 years and one day ago gives 30. Two days short of 30 years gives 29 because
            // the birthday has not come yet.
            Assert.Equal(30, new Person { DateOfBirth = DateTime.Now.AddYears(-30).AddDays(-1) }.CurrentAge);
            Assert.Equal(29, new Person { DateOfBirth = DateTime.Now.AddYears(-30).AddDays(2) }.CurrentAge);
            Assert.Null(new Person().CurrentAge);
        }

        /// <summary>
        /// The first letter after trimming decides, in any case. Unrecognized or empty codes give
        /// Unknown.
        /// </summary>
        [Theory]
        [InlineData("F", SexType.Female)]
        [InlineData(" male", SexType.Male)]
        [InlineData("x", SexType.Unknown)]
        [InlineData("", SexType.Unknown)]
        [InlineData(null, SexType.Unknown)]
        public void SexCodesReadTheFirstLetter(string code, SexType expected)
        {
            var person = new Person { SexCode = code };
            Assert.Equal(expected, person.Sex);
            // Recognized codes are stored as one upper-case letter. Unknown ones make SexCode
            // null.
            Assert.Equal(expected == SexType.Unknown ? null : code.Trim().Substring(0, 1).ToUpper(), person.SexCode);
        }

        [Theory]
        [InlineData(ReportType.TrafficCitation, "TrafficCitation")]
        [InlineData(ReportType.Mni, "MNIReport")]
        [InlineData(ReportType.CAD, "cad")]
        [InlineData(ReportType.Person, "per")]
        [InlineData(ReportType.None, "None")]
        public void ReportTypesHaveStringsBothWays(ReportType type, string text)
        {
            var report = new Report { ReportType = type };
            Assert.Equal(text, report.ReportTypeString);
            // Parsing ignores surrounding spaces and letter case, so " CAD " gives ReportType.CAD.
            report.ReportTypeString = " " + text.ToUpper() + " ";
            Assert.Equal(type, report.ReportType);
        }

        [Fact]
        public void EveryApplicationIsInTheGroupItBelongsTo()
        {
            // Each known application must be listed by its own group. Exports and Unknown list no
            // applications.
            foreach (var id in EnumUtil.GetValues<SmartApplicationId>().Where(a => a != SmartApplicationId.Unknown))
            {
                Assert.Contains(id, id.GetProductGroup().ApplicationIds());
            }
            Assert.Equal(ProductGroup.Unknown, SmartApplicationId.Unknown.GetProductGroup());
            Assert.Empty(ProductGroup.Exports.ApplicationIds());
            Assert.Empty(ProductGroup.Unknown.ApplicationIds());
        }
    }
}
