// Stand-in for the service-center web service's record of one center.
using System.Xml.Serialization;

namespace IXVEVO.SupportAssistant.Service.ServiceCenters
{
    public class ServiceCenter
    {
        [XmlAttribute] public string name { get; set; }
        [XmlAttribute] public string street1 { get; set; }
        [XmlAttribute] public string city { get; set; }
        [XmlAttribute] public string zipCd { get; set; }
        [XmlAttribute] public string phone { get; set; }
        [XmlAttribute] public string email { get; set; }
        [XmlAttribute] public string url { get; set; }
        [XmlAttribute] public string whDesc { get; set; }
        [XmlAttribute] public double latitude { get; set; }
        [XmlAttribute] public double longitude { get; set; }

        /// <summary>
        /// Kilometres from the place searched.
        /// </summary>
        [XmlIgnore] public double distance { get; set; }
    }
}
