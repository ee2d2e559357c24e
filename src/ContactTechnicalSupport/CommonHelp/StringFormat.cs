namespace ContactTechnicalSupport.CommonHelp
{
    public static class StringFormat
    {
        /// <summary>
        /// Trim that passes null through.
        /// </summary>
        public static string SaftTrim(string text)
        {
            return text == null ? null : text.Trim();
        }

        /// <summary>
        /// The case number as shown: trimmed, and "" for null.
        /// </summary>
        public static string FormatSessionID(string caseNumber)
        {
            return caseNumber == null ? "" : caseNumber.Trim();
        }
    }
}
