using System.Configuration;

namespace ContactTechnicalSupport.Model
{
    public static class AWSUtil
    {
        /// <summary>
        /// A test server's address from the program's appSettings; "" where absent.
        /// </summary>
        public static string GetTestProfileURL(string key)
        {
            return ConfigurationManager.AppSettings[key] ?? "";
        }
    }
}
