/*
 * Checks the ToJSON and FromJSON extensions, which write members under their data-contract names
 * in compact or indented form and keep UTC DateTimes through a round trip. Also checks that
 * ServiceStack.Text writes Json.NET JObject, JArray and JValue values as embedded JSON rather than
 * as strings, and reads them back.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using SolmeTor.Core.Extensions;
using SolmeTor.Core.Models;
using Xunit;
using ServiceStackJson = ServiceStack.Text.JsonSerializer;

namespace SolmeTor.Core.Tests
{
    public class JsonTests
    {
        [Fact]
        public void ToJsonAndFromJsonRoundTripUnderTheContractNames()
        {
            var vehicle = new Vehicle { Make = "Ford", Description = "Red truck" };

            var json = vehicle.ToJSON();
            // Description is written under the contract name "Desc". The default format has no
            // newlines, while the Indented format does.
            Assert.Contains("\"Desc\":\"Red truck\"", json);
            Assert.DoesNotContain("\n", json);
            Assert.Contains("\n", vehicle.ToJSON(JSONFormat.Indented));

            var back = json.FromJSON<Vehicle>();
            Assert.Equal("Ford", back.Make);
            Assert.Equal("Red truck", back.Description);

            var created = new DateTime(2020, 7, 1, 12, 30, 0, DateTimeKind.Utc);
            // A UTC DateTime must come back equal after a round trip through JSON.
            Assert.Equal(created, new ImageMetadata { CreatedDateTime = created }.ToJSON().FromJSON<ImageMetadata>().CreatedDateTime);
        }

        [Fact]
        public void ThingExtendedDataGoesThroughServiceStackAsRawJson()
        {
            var thing = new Thing
            {
                Id = "T1",
                ExtendedData = JObject.Parse("{\"object\":{\"a\":1},\"array\":[1,\"two\"],\"value\":\"three\"}")
            };

            var json = ServiceStackJson.SerializeToString(thing);
            // ExtendedData appears as a nested JSON object, not as a quoted string.
            Assert.Contains("\"ExtendedData\":{\"object\":{\"a\":1},\"array\":[1,\"two\"],\"value\":\"three\"}", json);

            var back = ServiceStackJson.DeserializeFromString<Thing>(json);
            Assert.Equal("T1", back.Id);
            // DeepEquals compares the token trees, so the check does not depend on reference
            // identity.
            Assert.True(JToken.DeepEquals(thing.ExtendedData, back.ExtendedData));
        }

        [Fact]
        public void JArraysAndJValuesGoThroughServiceStackAsRawJson()
        {
            new Thing();
            // Some strings begin like other JSON values ("12 Main St" starts with a digit, "true
            // story" with "true"), and they must still come back as strings.
            var values = new Dictionary<string, JValue> { { "on", new JValue(true) }, { "count", new JValue(3) }, { "name", new JValue("x") }, { "street", new JValue("12 Main St") }, { "remark", new JValue("true story") } };
            var backValues = ServiceStackJson.DeserializeFromString<Dictionary<string, JValue>>(ServiceStackJson.SerializeToString(values));
            Assert.Equal(JTokenType.Boolean, backValues["on"].Type);
            // The integer comes back as a long.
            Assert.Equal(3L, backValues["count"].Value);
            Assert.Equal("x", backValues["name"].Value);
            Assert.Equal("12 Main St", backValues["street"].Value);
            Assert.Equal("true story", backValues["remark"].Value);

            var arrays = new Dictionary<string, JArray> { { "list", new JArray(1, "two") } };
            var backArrays = ServiceStackJson.DeserializeFromString<Dictionary<string, JArray>>(ServiceStackJson.SerializeToString(arrays));
            // The array must keep both its mixed elements and their order.
            Assert.True(JToken.DeepEquals(arrays["list"], backArrays["list"]));
        }
    }
}
