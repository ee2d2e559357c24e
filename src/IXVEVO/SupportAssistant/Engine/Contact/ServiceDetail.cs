using System.Xml.Serialization;

namespace IXVEVO.SupportAssistant.Engine.Contact
{
    /// <summary>
    /// One service of a contact option, with its schedule. An absent schedule is all day, every
    /// day, on UTC.
    /// </summary>
    public class ServiceDetail
    {
        [XmlAttribute]
        public string Fee { get; set; } = "";

        [XmlAttribute]
        public string PhoneNumber { get; set; } = "";

        [XmlAttribute]
        public string WorkingHours { get; set; } = "";

        [XmlAttribute]
        public string ServiceUrl { get; set; } = "";

        [XmlAttribute]
        public string ChannelName { get; set; } = "";

        [XmlAttribute]
        public string CompanyID { get; set; } = "";

        /// <summary>
        /// DayOfWeek names, comma-separated; empty means every day.
        /// </summary>
        [XmlAttribute]
        public string Days { get; set; } = "";

        /// <summary>
        /// "HH:mm"; "00:00" to "24:00" is all day.
        /// </summary>
        [XmlAttribute]
        public string OpenTime { get; set; } = "00:00";

        [XmlAttribute]
        public string CloseTime { get; set; } = "24:00";

        /// <summary>
        /// Minutes; the service's clock is UTC plus this.
        /// </summary>
        [XmlAttribute]
        public int UtcOffset { get; set; }
    }
}
