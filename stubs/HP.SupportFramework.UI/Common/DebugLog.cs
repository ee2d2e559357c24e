// Stand-in for the support framework's debug log: writes to System.Diagnostics.Trace.
using System.Diagnostics;

namespace HP.SupportFramework.Common.Utilities
{
    public static class DebugLog
    {
        public enum IndentType
        {
            NA
        }

        public static bool IsDebug
        {
            get { return true; }
        }

        public static void LogDebugMessage(string message)
        {
            Trace.WriteLine(message);
        }

        public static void LogDebugMessage(string message, IndentType indent)
        {
            Trace.WriteLine(message);
        }
    }
}
