/*
 * Drives the main window. It holds the page view model and the overlay view model, and both raise
 * change notices for the bindings. Next is the single switch for the flow: STEP_1 shows the form,
 * STEP_2 creates the case and continues to STEP_3, STEP_3 shows the connect page, and EXCEPTION
 * puts an ExceptionVM on the overlay. OUTSIDE_WORKING_HOURS becomes an EXCEPTION with its own
 * message, and END closes the application. Every caller here sets ExceptionDetail before asking
 * for EXCEPTION.
 */
using ContactTechnicalSupport.CommonHelp;
using ContactTechnicalSupport.Model;
using IXVEVO.SupportAssistant.Engine.Contact;
using IXVEVO.SupportAssistant.Service.CaseService;
using HP.SupportFramework.Common.ErrorHandler;
using HP.SupportFramework.Common.Utilities;
using HP.SupportFramework.UI.Navigation;
using System;
using System.Windows;

namespace ContactTechnicalSupport.ViewModel
{
    /// <summary>
    /// Main window view model: holds the page shown, the error overlay, the selected option's
    /// services and the case made for the user, and moves between the pages.
    /// </summary>
    public class MainWindowVM : ViewModelBase
    {
        private object _currentPage;
        private object _overlay;

        public MainWindowVM(ServiceInfo serviceInfo)
        {
            ServiceInfo = serviceInfo;
        }

        public object CurrentPage
        {
            get { return _currentPage; }
            set
            {
                _currentPage = value;
                OnPropertyChanged("CurrentPage");
            }
        }

        public object Overlay
        {
            get { return _overlay; }
            set
            {
                _overlay = value;
                OnPropertyChanged("Overlay");
            }
        }

        /// <summary>
        /// Null where the selected option has no services.
        /// </summary>
        public ServiceInfo ServiceInfo { get; private set; }

        public CFCaseInfo CFCaseInfo { get; private set; }

        public ExceptionInfo ExceptionDetail { get; set; }

        public string Step3Text
        {
            // The key is built from the enum name, so a CTSType of Call reads "CON_Step3_Call".
            get { return localize.getResourceTranslation("CON_Step3_" + UIFeature.CTSType); }
        }

        public void Next(ContactPageID page)
        {
            switch (page)
            {
                case ContactPageID.STEP_1:
                    CurrentPage = new InformVM(this);
                    break;
                case ContactPageID.STEP_2:
                    try
                    {
                        RegistrationInfo info = RegistrationInfo.Instance;
                        // The case is built from the saved registration, the selected option's
                        // type and the serial number, which prefers the registered device.
                        CFCaseInfo = new CaseServiceClient().CreateCase(info.FirstName, info.LastName, info.Email, info.Phone,
                            info.ProblemDescription, info.OptionSelect.Type, Product.GetSerialNumber());
                    }
                    catch (Exception ex)
                    {
                        // Any exception, whether from the service call or from reading the
                        // registration, is logged and turned into an error whose next page is END;
                        // CFCaseInfo keeps its previous value.
                        DebugLog.LogDebugMessage("[MainWindowVM] [CreateCase] Exception: " + ex.Message);
                        ExceptionDetail = new ExceptionInfo(new ErrorInfo(localize.getResourceTranslation("CON_Exception_Err1"),
                            ErrorCode.UNKNOWN, true), ContactPageID.END);
                        Next(ContactPageID.EXCEPTION);
                        // Returning here keeps a failed case from reaching the connect page.
                        return;
                    }
                    Next(ContactPageID.STEP_3);
                    break;
                case ContactPageID.STEP_3:
                    CurrentPage = new ConnectVM(this);
                    break;
                case ContactPageID.EXCEPTION:
                    Overlay = new ExceptionVM(this);
                    // The overlay's content is set first and made visible after.
                    Navigator.SetOverlayVisibility(true);
                    break;
                case ContactPageID.OUTSIDE_WORKING_HOURS:
                    ExceptionDetail = new ExceptionInfo(new ErrorInfo(localize.getResourceTranslation("CON_OutsideWorkingHours"),
                        ErrorCode.OUTSIDE_WORKING_HOURS, true), ContactPageID.END);
                    Next(ContactPageID.EXCEPTION);
                    break;
                case ContactPageID.END:
                    // This closes the whole application, not only the main window. NONE and values
                    // not listed fall through the switch and do nothing.
                    Application.Current.Shutdown();
                    break;
            }
        }
    }
}
