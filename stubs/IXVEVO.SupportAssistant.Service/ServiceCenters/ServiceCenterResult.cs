// Stand-in for the service-center web service's answer: the place searched and the centers near it.
using System.Collections.Generic;

namespace IXVEVO.SupportAssistant.Service.ServiceCenters
{
    public class ServiceCenterResult
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public List<ServiceCenter> Centers { get; set; } = new List<ServiceCenter>();
    }
}
