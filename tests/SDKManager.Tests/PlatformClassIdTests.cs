/*
 * Tests the PlatformClassId row: searching its fields, finding differences between its values, its
 * CSV text, and collapsing duplicates.
 */
namespace SDKManager.Tests
{
    using System;
    using System.Collections.Generic;
    using Xunit;

    public class PlatformClassIdTests
    {
        /// <summary>
        /// Name, class id, families and subfamilies stay fixed, so only the per-platform values
        /// change from test to test.
        /// </summary>
        private static PlatformClassId Row(params String[] values)
        {
            return new PlatformClassId
            {
                Name = "IFoo",
                ClassId = "0x0102",
                Families = new List<String> { "Graphics", "Media" },
                SubFamilies = new List<String> { "Codec" },
                Values = values
            };
        }

        [Fact]
        public void Contains_MatchesAnyFieldIgnoringCase()
        {
            // "graph" is a part of the family Graphics, and "YES" matches a value, so a part of
            // any field matches, ignoring case.
            Assert.True(Row("No", "Yes").Contains("graph"));
            Assert.True(Row("No", "Yes").Contains("YES"));
            Assert.False(Row("No", "Yes").Contains("audio"));
        }

        [Fact]
        public void HasDifference_IsTrueOnlyWhenValuesDifferIgnoringCase()
        {
            // With no values, or with values that are equal ignoring case, there is no difference.
            Assert.False(Row().HasDifference());
            Assert.False(Row("Yes", "yes").HasDifference());
            Assert.True(Row("Yes", "Yes", "No").HasDifference());
        }

        [Fact]
        public void ToString_WritesTheCsvRowThatSaveAsWrites()
        {
            // Families are joined by ';' and the fields by ','.
            Assert.Equal("IFoo,0x0102,Graphics;Media,Codec,Yes,No", Row("Yes", "No").ToString());
        }

        [Fact]
        public void RemoveDuplicates_CollapsesOnlyAListOfOneValue()
        {
            List<String> same = new List<String> { "Codec", "codec", "CODEC" };
            List<String> mixed = new List<String> { "Codec", "Media", "codec" };

            // When every entry is equal ignoring case, only the first is kept and the result is
            // true. Otherwise the list stays as it was, order included.
            Assert.True(PlatformClassId.RemoveDuplicates(same));
            Assert.Equal(new[] { "Codec" }, same);
            Assert.False(PlatformClassId.RemoveDuplicates(mixed));
            Assert.Equal(new[] { "Codec", "Media", "codec" }, mixed);
        }
    }
}
