/*
 * Holds the result of one tool run: its message, return code and time stamp. The default
 * constructor starts as a failure, with ReturnCode set to -1. The string constructor cuts the
 * three values out of text that has the labels "Time stamp:", "Output:" and "Error code:" in that
 * order.
 */
namespace SDKManager
{
    using System;

    public class OutputInfo
    {
        private const String TimeStampLabel = "Time stamp:";
        private const String OutputLabel = "Output:";
        private const String ErrorCodeLabel = "Error code:";

        public String Message { get; set; }
        public Int32 ReturnCode { get; set; }
        public DateTime TimeStamp { get; set; }

        public OutputInfo()
        {
            this.Message = null;
            this.ReturnCode = -1;
        }

        public OutputInfo(String output)
        {
            // Example: from Time stamp:T Output:M Error code:"0", the time stamp is T, the message
            // is M exactly as written, and the code is 0 once the quotes are trimmed.
            // DateTime.Parse and Int32.Parse throw on text they cannot parse.
            Int32 timeStampStart = output.IndexOf(TimeStampLabel) + TimeStampLabel.Length;
            Int32 outputIndex = output.IndexOf(OutputLabel);
            String timeStamp = output.Substring(timeStampStart, outputIndex - timeStampStart);
            this.TimeStamp = DateTime.Parse(timeStamp);

            Int32 messageStart = outputIndex + OutputLabel.Length;
            Int32 errorCodeIndex = output.IndexOf(ErrorCodeLabel);
            this.Message = output.Substring(messageStart, errorCodeIndex - messageStart);

            Int32 codeStart = errorCodeIndex + ErrorCodeLabel.Length;
            String code = output.Substring(codeStart);
            code = code.Trim(new Char[] { '"' });
            this.ReturnCode = Int32.Parse(code);
        }
    }
}
