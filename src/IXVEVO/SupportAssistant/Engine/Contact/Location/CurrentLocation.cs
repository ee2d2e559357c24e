using System.Globalization;

namespace IXVEVO.SupportAssistant.Engine.Contact.Location
{
    /// <summary>
    /// Where the user is, as the system's region tells.
    /// </summary>
    public static class CurrentLocation
    {
        public static string CountryName
        {
            get { return RegionInfo.CurrentRegion.EnglishName; }
        }
    }
}
