using ContactTechnicalSupport.CommonHelp;
using IXVEVO.SupportAssistant.Service.ServiceCenters;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace ContactTechnicalSupport.ViewModel
{
    /// <summary>
    /// Service-center locator view model: searches the centers near a city or zip code and holds
    /// what SCLMap shows of them.
    /// </summary>
    public class SCLMapVM : ViewModelBase
    {
        private int _sclMapPageIndex = 866;
        private RelayCommand _searchCommand;
        private List<ServiceCenterItemVM> _serviceCenters = new List<ServiceCenterItemVM>();
        private bool _isServiceCenterListShow;
        private bool _isServiceCenterCountShow;
        private string _errorMessage;
        private bool _isErrorShow;

        public SCLMapVM()
        {
            Radius = 20;
        }

        public string CityOrZipCode { get; set; }

        /// <summary>
        /// Kilometres.
        /// </summary>
        public int Radius { get; set; }

        /// <summary>
        /// The map's centre for the pins: the place searched.
        /// </summary>
        public double InitialLat { get; private set; }

        public double InitialLng { get; private set; }

        public List<ServiceCenterItemVM> ServiceCenters
        {
            get { return _serviceCenters; }
            set
            {
                _serviceCenters = value;
                OnPropertyChanged("ServiceCenters");
            }
        }

        /// <summary>
        /// SCLMap draws the pins when the list turns visible.
        /// </summary>
        public bool IsServiceCenterListShow
        {
            get { return _isServiceCenterListShow; }
            set
            {
                _isServiceCenterListShow = value;
                OnPropertyChanged("IsServiceCenterListShow");
            }
        }

        public bool IsServiceCenterCountShow
        {
            get { return _isServiceCenterCountShow; }
            set
            {
                _isServiceCenterCountShow = value;
                OnPropertyChanged("IsServiceCenterCountShow");
            }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                _errorMessage = value;
                OnPropertyChanged("ErrorMessage");
            }
        }

        /// <summary>
        /// SCLMap restores the default map when the error shows while results are listed.
        /// </summary>
        public bool IsErrorShow
        {
            get { return _isErrorShow; }
            set
            {
                _isErrorShow = value;
                OnPropertyChanged("IsErrorShow");
            }
        }

        public ICommand SearchCommand
        {
            get
            {
                if (_searchCommand == null)
                {
                    _searchCommand = new RelayCommand(param => this.OnSearch());
                }

                return _searchCommand;
            }
        }

        public void RunFeedback()
        {
            HP.SupportFramework.CustomerFeedback objCustFeedback = new HP.SupportFramework.CustomerFeedback();
            objCustFeedback.LaunchCustomerFeedback(_sclMapPageIndex);
        }

        /// <summary>
        /// With results the centre is set before the list, and the list before the Show flags. With
        /// none the error shows while the old list is still there, then the list is emptied.
        /// </summary>
        private void OnSearch()
        {
            ServiceCenterResult result = new ServiceCenterLocator().Search(CityOrZipCode, Radius);
            if (result.Centers.Count > 0)
            {
                IsErrorShow = false;
                InitialLat = result.Latitude;
                InitialLng = result.Longitude;
                ServiceCenters = result.Centers.Select(center => new ServiceCenterItemVM(center)).ToList();
                IsServiceCenterCountShow = true;
                IsServiceCenterListShow = true;
            }
            else
            {
                ErrorMessage = localize.getResourceTranslation("SCL_NoResult");
                IsErrorShow = true;
                ServiceCenters = new List<ServiceCenterItemVM>();
            }
        }
    }
}
