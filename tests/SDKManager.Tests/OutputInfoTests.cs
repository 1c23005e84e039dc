/*
 * Checks that OutputInfo parses a manager's results text into a time stamp, a message and a return
 * code, and that it rejects text without those labels.
 */
namespace SDKManager.Tests
{
    using System;
    using Xunit;

    public class OutputInfoTests
    {
        [Fact]
        public void Parse_ReadsTimeStampMessageAndCode()
        {
            // The code here is quoted and has no space after its label, and it still parses to -3.
            OutputInfo info = new OutputInfo("Time stamp: 2026-12-14T10:30:00\r\nOutput: Platform removed\r\nError code:\"-3\"");

            Assert.Equal(new DateTime(2026, 12, 14, 10, 30, 0), info.TimeStamp);
            Assert.Equal("Platform removed", info.Message.Trim());
            Assert.Equal(-3, info.ReturnCode);
        }

        [Fact]
        public void Parse_ThrowsOnTextWithoutItsLabels()
        {
            Assert.ThrowsAny<ArgumentException>(() => new OutputInfo("Access denied"));
        }
    }
}
