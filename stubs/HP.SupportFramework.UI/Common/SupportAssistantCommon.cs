// Stand-in for the support framework's application properties, read from this process.
using System;
using System.Globalization;

namespace HP.SupportFramework.Common.AppProperties
{
    public static class SupportAssistantCommon
    {
        /// <summary>
        /// The program's folder, ending in a separator.
        /// </summary>
        public static string MainAppPath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        public static string UILanguage
        {
            get { return CultureInfo.CurrentUICulture.Name; }
        }

        public static bool IsBidirectionalLanguage
        {
            get { return CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft; }
        }

        public static bool IsTestMode
        {
            get { return false; }
        }
    }
}
