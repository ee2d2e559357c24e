// Stand-in for the service-center web service: searches the made-up centers embedded in
// ServiceCenters.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace IXVEVO.SupportAssistant.Service.ServiceCenters
{
    public class ServiceCenterLocator
    {
        private const double EarthRadiusKm = 6371;

        /// <summary>
        /// The place is the first center whose city or zip equals the text; the result holds the
        /// centers within radius km of it, nearest first. Nothing matching gives no centers.
        /// </summary>
        public ServiceCenterResult Search(string cityOrZip, int radius)
        {
            List<ServiceCenter> centers;
            using (Stream stream = typeof(ServiceCenterLocator).Assembly.GetManifestResourceStream("ServiceCenters.xml"))
            {
                centers = (List<ServiceCenter>)new XmlSerializer(typeof(List<ServiceCenter>), new XmlRootAttribute("ServiceCenters")).Deserialize(stream);
            }

            string text = (cityOrZip ?? "").Trim();
            ServiceCenter place = centers.FirstOrDefault(c =>
                string.Equals(c.city, text, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(c.zipCd, text, StringComparison.OrdinalIgnoreCase));
            ServiceCenterResult result = new ServiceCenterResult();
            if (place == null)
            {
                return result;
            }

            result.Latitude = place.latitude;
            result.Longitude = place.longitude;
            foreach (ServiceCenter center in centers)
            {
                center.distance = Math.Round(Distance(place, center), 1);
            }
            result.Centers = centers.Where(c => c.distance <= radius).OrderBy(c => c.distance).ToList();
            return result;
        }

        /// <summary>
        /// Great-circle distance in km (haversine).
        /// </summary>
        private static double Distance(ServiceCenter from, ServiceCenter to)
        {
            double lat1 = from.latitude * Math.PI / 180;
            double lat2 = to.latitude * Math.PI / 180;
            double dLat = lat2 - lat1;
            double dLng = (to.longitude - from.longitude) * Math.PI / 180;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                       Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(dLng / 2) * Math.Sin(dLng / 2);
            return 2 * EarthRadiusKm * Math.Asin(Math.Sqrt(a));
        }
    }
}
