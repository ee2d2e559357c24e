/*
 * Wraps one ServiceCenter from the locator search for display. Its values are read once in the
 * constructor, under the service's lower-case member names, so the bindings use those names. Only
 * IsExpand changes afterwards and raises a change notice; the copied fields stay as they were
 * read. A null center throws at the first read.
 */
using ContactTechnicalSupport.CommonHelp;
using IXVEVO.SupportAssistant.Service.ServiceCenters;

namespace ContactTechnicalSupport.ViewModel
{
    /// <summary>
    /// One service center in the locator's list, under the service's own member names; IsExpand
    /// shows its details.
    /// </summary>
    public class ServiceCenterItemVM : ViewModelBase
    {
        private bool _isExpand;

        public ServiceCenterItemVM(ServiceCenter center)
        {
            name = center.name;
            street1 = center.street1;
            zipCd = center.zipCd;
            phone = center.phone;
            email = center.email;
            url = center.url;
            whDesc = center.whDesc;
            latitude = center.latitude;
            longitude = center.longitude;
            distance = center.distance;
        }

        public string name { get; private set; }
        public string street1 { get; private set; }
        public string zipCd { get; private set; }
        public string phone { get; private set; }
        public string email { get; private set; }
        public string url { get; private set; }
        public string whDesc { get; private set; }
        public double latitude { get; private set; }
        public double longitude { get; private set; }
        public double distance { get; private set; }

        /// <summary>
        /// Starts false, so each center's details begin collapsed until the view toggles them.
        /// </summary>
        public bool IsExpand
        {
            get { return _isExpand; }
            set
            {
                _isExpand = value;
                OnPropertyChanged("IsExpand");
            }
        }
    }
}
