/*
 * Checks ObjectUtils merging, cloning and conversion to strings and bytes on data-contract
 * classes. Merges and clones handle only [DataMember] properties, so NotAMember shows what stays
 * out. Flags choose whether nested objects are merged in place, whether source references are
 * copied, and whether the destination stays unchanged. OverMergeWith is expected to give the
 * effect of all three together. Nulls and a plain object are refused.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SolmeTor.Core.Extensions;
using SolmeTor.Core.Models;
using Xunit;
using static SolmeTor.Core.Models.ObjectUtils;

namespace SolmeTor.Core.Tests
{
    public class MergeTests
    {
        [DataContract]
        public class Part
        {
            [DataMember] public string A { get; set; }
            [DataMember] public string B { get; set; }
        }

        [DataContract]
        public class Box
        {
            [DataMember] public string Label { get; set; }
            [DataMember] public int Count { get; set; }
            [DataMember] public Part Part { get; set; }
            [DataMember] public List<Part> Parts { get; set; }
            [DataMember] public List<int> Numbers { get; set; }
            [DataMember] public List<string> Tags { get; set; }
            /// <summary>
            /// This property has no DataMember, so merges leave it alone and clones do not copy it.
            /// </summary>
            public string NotAMember { get; set; }
        }

        private static Box Destination()
        {
            return new Box { Label = "old", Count = 1, Part = new Part { A = "a", B = "b" }, NotAMember = "kept" };
        }

        private static Box Source()
        {
            // The source leaves Label null, sets Count, gives a Part with only B set, and adds one
            // Parts entry.
            return new Box { Count = 2, Part = new Part { B = "new b" }, Parts = new List<Part> { new Part { A = "p" } }, NotAMember = "ignored" };
        }

        [Fact]
        public void PlainMergeOverridesWithTheSourceMembersThatAreSet()
        {
            var destination = Destination();
            var source = Source();

            var merged = MergeObjects(destination, source);

            Assert.Same(destination, merged);
            // Label keeps "old" because the source's value is null. Count takes the source's 2,
            // and Part and Parts are taken by reference.
            Assert.Equal("old", merged.Label);
            Assert.Equal(2, merged.Count);
            Assert.Same(source.Part, merged.Part);
            Assert.Same(source.Parts, merged.Parts);
            Assert.Equal("kept", merged.NotAMember);
        }

        [Fact]
        public void DeepMergeMergesNestedObjects()
        {
            var destination = Destination();
            var part = destination.Part;

            var merged = MergeObjects(destination, Source(), MergeOptionFlag.DeepMerge);

            // DeepMerge keeps the destination's own Part object and fills it in: A stays "a" and B
            // becomes "new b".
            Assert.Same(part, merged.Part);
            Assert.Equal("a", merged.Part.A);
            Assert.Equal("new b", merged.Part.B);
        }

        [Fact]
        public void DecouplingCopiesTheSourceReferences()
        {
            var source = Source();

            var merged = MergeObjects(Destination(), source, MergeOptionFlag.DecoupleSourceRefs);

            // Without DeepMerge, the source's Part still replaces the destination's whole, so A is
            // null. The copy is a new object, though, and the list and its elements are new too.
            Assert.NotSame(source.Part, merged.Part);
            Assert.Equal("new b", merged.Part.B);
            Assert.Null(merged.Part.A);
            Assert.NotSame(source.Parts, merged.Parts);
            Assert.NotSame(source.Parts[0], merged.Parts[0]);
            Assert.Equal("p", merged.Parts[0].A);
        }

        [Fact]
        public void PreservingLeavesTheDestinationAsItWas()
        {
            var destination = Destination();

            var merged = MergeObjects(destination, Source(), MergeOptionFlag.PreserveDestination);

            // The result is a separate object, and the destination keeps its Count of 1.
            Assert.NotSame(destination, merged);
            Assert.Equal(1, destination.Count);
            Assert.Equal(2, merged.Count);
        }

        [Fact]
        public void OverMergeWithDoesEverything()
        {
            var destination = Destination();
            var source = Source();

            var merged = destination.OverMergeWith(source);

            // The destination and its Part are untouched, the result's Part is deep-merged, and
            // Parts is a copy.
            Assert.NotSame(destination, merged);
            Assert.Equal("b", destination.Part.B);
            Assert.Equal("a", merged.Part.A);
            Assert.Equal("new b", merged.Part.B);
            Assert.NotSame(source.Parts, merged.Parts);
        }

        [Fact]
        public void MergeRefusesNullsAndObject()
        {
            Assert.Throws<ArgumentNullException>(() => MergeObjects(null, new Box()));
            Assert.Throws<ArgumentNullException>(() => MergeObjects(new Box(), null));
            // Two plain objects give an ArgumentException rather than a null error.
            Assert.Throws<ArgumentException>(() => MergeObjects(new object(), new object()));
            Assert.Throws<ArgumentNullException>(() => CloneObject<Box>(null));
        }

        [Fact]
        public void CloneObjectIsShallowOrDeep()
        {
            var box = Source();

            // A shallow clone is a new Box that shares Part, and it leaves NotAMember null because
            // that property is not a data member.
            var shallow = CloneObject(box);
            Assert.NotSame(box, shallow);
            Assert.Same(box.Part, shallow.Part);
            Assert.Null(shallow.NotAMember);

            // A deep clone copies Part and each Parts element. Lists of ints and strings keep
            // their values.
            var deep = CloneObject(box, CloneOptionFlag.DeepClone);
            Assert.NotSame(box.Part, deep.Part);
            Assert.Equal("new b", deep.Part.B);
            Assert.NotSame(box.Parts[0], deep.Parts[0]);

            box.Numbers = new List<int> { 1, 2 };
            box.Tags = new List<string> { "x" };
            deep = CloneObject(box, CloneOptionFlag.DeepClone);
            Assert.Equal(new List<int> { 1, 2 }, deep.Numbers);
            Assert.Equal(new List<string> { "x" }, deep.Tags);

            // Cloning a list directly gives a new list that shares its elements. A deep-cloned
            // Queue keeps the order 1, 2.
            var parts = CloneObject(box.Parts);
            Assert.NotSame(box.Parts, parts);
            Assert.Same(box.Parts[0], parts[0]);
            Assert.Equal(new[] { 1, 2 }, CloneObject(new Queue<int>(new[] { 1, 2 }), CloneOptionFlag.DeepClone));
        }

        [Fact]
        public void ObjectsGoToStringsAndBack()
        {
            var text = ObjectToString(new List<string> { "a", "b" });
            Assert.Equal(new List<string> { "a", "b" }, StringToObject(text));
            // Bytes that are not a serialized object give null instead of an exception, and a null
            // object gives null bytes.
            Assert.Null(ByteArrayToObject(new byte[] { 1, 2, 3 }));
            Assert.Null(ObjectToByteArray(null));
        }
    }
}
