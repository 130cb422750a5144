/*
 * Parses two arguments, a name and an address line, and wraps them in a Person with one current
 * residential address, then prints the Person, the address and the Person's indented JSON. A wrong
 * argument count or either failed parse prints a message and returns 1; success returns 0.
 */
using System;
using System.Collections.Generic;
using SolmeTor.Core;
using SolmeTor.Core.Enums;
using SolmeTor.Core.Extensions;
using SolmeTor.Core.Helpers;
using SolmeTor.Core.Models;

namespace SolmeTor.Example
{
    /// <summary>
    /// Parses a name and an address line into a Person, then prints the Person, its address lines and its JSON.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Any other count, including none, stops before anything is parsed.
            if (args.Length != 2)
            {
                Console.WriteLine("Usage: SolmeTor.Example.exe \"<name>\" \"<address line>\"");
                return 1;
            }

            Name name;
            if (!NameHelper.TryParse(args[0], out name))
            {
                Console.WriteLine("Could not parse the name \"{0}\".", args[0]);
                return 1;
            }

            var address = new Address { AddressLine1 = args[1] };
            // A false return ends the run before any Person is built.
            if (!address.ParseAddressLine1())
            {
                Console.WriteLine("Could not parse the address \"{0}\".", args[1]);
                return 1;
            }

            var person = new Person
            {
                Name = name,
                Addresses = new List<AddressLink>
                {
                    new AddressLink { Address = address, IsCurrent = true, Type = AddressType.Residential }
                }
            };

            // WriteLine(object) writes each object's ToString result.
            Console.WriteLine(person);
            Console.WriteLine(address);
            Console.WriteLine(person.ToJSON(JSONFormat.Indented));
            return 0;
        }
    }
}
