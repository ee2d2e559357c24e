// Stand-in for the support framework's system information: the running OS.
using System;

namespace HP.SupportFramework.Common.SystemInformation
{
    public static class OSInformation
    {
        public static string OSVersion
        {
            get { return Environment.OSVersion.VersionString; }
        }
    }
}
