/*
 * View model for the contact-details form. It prefills name and email from a saved, encrypted
 * profile when one exists, otherwise from RegistrationInfo. Each field setter re-runs
 * SetInformationTipColor or SetDescriptionTipColor. These turn section titles red or dark and then
 * call SetNextButtonStatus, so Next is enabled only with valid details, a non-blank description
 * and accepted terms. The constructor also arms a one-shot timer for the service's remaining open
 * minutes. The page moves to OUTSIDE_WORKING_HOURS when that timer fires or when Next finds the
 * service closed; otherwise Next saves the fields into RegistrationInfo and goes to STEP_2.
 */
using ContactTechnicalSupport.CommonHelp;
using ContactTechnicalSupport.Controls;
using ContactTechnicalSupport.Model;
using HP.ProfileService.Models;
using IXVEVO.SupportAssistant.Engine.Contact;
using IXVEVO.SupportAssistant.Engine.Utils;
using HP.SupportFramework.Common.AppProperties;
using HP.SupportFramework.Common.ErrorHandler;
using HP.SupportFramework.Common.Security;
using HP.SupportFramework.Common.Utilities;
using HP.SupportFramework.ServiceManager.Interfaces;
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Media;

namespace ContactTechnicalSupport.ViewModel
{
    public class InformVM : ViewModelBase
    {
        private MainWindowVM _mainWindow;
        /// <summary>
        /// Null whenever no timer is armed. CloseWorkingHoursTimer resets it to null, and the
        /// callback checks for null before navigating.
        /// </summary>
        private Timer _workingHoursTimer;
        private GeneralTransform _winZoomInverse;
        private double _inputFontSize;

        private string _lastName;
        private string _firstName;
        private string _eMail;
        private string _phoneNumber;
        /// <summary>
        /// The validity reported by the view. It only matters while the phone is Mandatory; see
        /// PhoneNumberIsValid.
        /// </summary>
        private bool _phoneNumberIsValid;

        private string _shortDesctiption;

        private bool _acceptTerms;
        private bool _enableNextButton;

        private bool _redInformationTitle;
        private bool _redDescriptionTitle;

        private string _informationTitleColor;
        private string _descriptionTitleColor;
        private string _termsTitleColor;

        private bool _focusEmail;

        private RelayCommand _termslinkCommand;
        private RelayCommand _nextCommand;

        public InformVM(MainWindowVM mainWindow)
        {
            _mainWindow = mainWindow;
            // Fills backing fields directly, so no property notifications are raised during
            // construction. Then it arms the timer, which can navigate away immediately from
            // inside this constructor.
            InitEditControls();

            StartWorkingHoursTimer();
        }

        public GeneralTransform WinZoomInverse
        {
            get { return _winZoomInverse; }
            set
            {
                _winZoomInverse = value;
                this.OnPropertyChanged("WinZoomInverse");
            }
        }

        public double InputFontSize
        {
            get { return _inputFontSize; }
            set
            {
                _inputFontSize = value;
                this.OnPropertyChanged("InputFontSize");
            }
        }

        public string Step3Text
        {
            get { return _mainWindow.Step3Text; }
        }

        public string Fee
        {
            get
            {
                if (_mainWindow.ServiceInfo == null)
                {
                    return "";
                }
                return _mainWindow.ServiceInfo.GetFee(0);
            }
        }

        public string LastName
        {
            get
            {
                return _lastName;
            }
            set
            {
                _lastName = value;
                this.OnPropertyChanged("LastName");
                // Each of the four contact setters re-checks the information block after
                // notifying, which in turn recomputes the Next button.
                SetInformationTipColor();
            }
        }

        public string FirstName
        {
            get
            {
                return _firstName;
            }
            set
            {
                _firstName = value;
                this.OnPropertyChanged("FirstName");
                SetInformationTipColor();
            }
        }

        public string EMail
        {
            get
            {
                return _eMail;
            }
            set
            {
                _eMail = value;
                this.OnPropertyChanged("EMail");
                SetInformationTipColor();
            }
        }

        public string PhoneNumber
        {
            get
            {
                return _phoneNumber;
            }
            set
            {
                _phoneNumber = value;
                this.OnPropertyChanged("PhoneNumber");
                SetInformationTipColor();
            }
        }

        public bool ShowPhoneNumber
        {
            get
            {
                // Mandatory and Optional show the phone field; any other requirement hides it.
                if (UIFeature.PhoneRequirement == PhoneRequirements.Mandatory ||
                    UIFeature.PhoneRequirement == PhoneRequirements.Optional)
                {
                    return true;
                }

                return false;
            }
        }

        public string PhoneColumnWidth
        {
            get
            {
                // Returns a grid length as a string: "*" stretches the column when the phone field
                // is shown, "Auto" collapses it otherwise.
                return ShowPhoneNumber ? "*" : "Auto";
            }

        }

        public string PhoneNumberMask
        {
            get
            {
                return UIFeature.PhoneNumberMask;
            }
        }

        public bool PhoneNumberIsValid
        {
            get
            {
                // Always true unless the phone is Mandatory; only then does the flag from the view
                // count. The setter stores the flag and re-evaluates the form but raises no change
                // notification for this property.
                return UIFeature.PhoneRequirement != PhoneRequirements.Mandatory || _phoneNumberIsValid;
            }
            set
            {
                _phoneNumberIsValid = value;
                SetInformationTipColor();
            }
        }

        public string ShortDescription
        {
            get
            {
                return _shortDesctiption;
            }
            set
            {
                _shortDesctiption = value;
                this.OnPropertyChanged("ShortDescription");
                (Application.Current as App).ProblemDescription = _shortDesctiption;
                SetDescriptionTipColor();
            }
        }

        public bool AcceptTerms
        {
            get { return _acceptTerms; }
            set
            {
                _acceptTerms = value;
                OnPropertyChanged("AcceptTerms");
                // Every change is written straight to the report flag, then the terms title colour
                // and the Next button follow.
                IISReport.AcceptTermsAndConditions = _acceptTerms;

                TermsTitleColor = _acceptTerms ? "Dark" : "Red";
                SetNextButtonStatus();
            }
        }

        public bool EnableNextButton
        {
            get { return _enableNextButton; }
            set
            {
                _enableNextButton = value;
                OnPropertyChanged("EnableNextButton");
            }
        }

        private bool RedInformationTitle
        {
            get { return _redInformationTitle; }
            set
            {
                _redInformationTitle = value;
                // Private, so the view only sees the colour string. SetNextButtonStatus reads the
                // backing bool directly.
                InformationTitleColor = _redInformationTitle ? "Red" : "Dark";
            }
        }

        private bool RedDescriptionTitle
        {
            get { return _redDescriptionTitle; }
            set
            {
                _redDescriptionTitle = value;
                DescriptionTitleColor = _redDescriptionTitle ? "Red" : "Dark";
            }
        }

        public string InformationTitleColor
        {
            get { return _informationTitleColor; }
            set
            {
                _informationTitleColor = value;
                OnPropertyChanged("InformationTitleColor");
            }
        }

        public string DescriptionTitleColor
        {
            get { return _descriptionTitleColor; }
            set
            {
                _descriptionTitleColor = value;
                OnPropertyChanged("DescriptionTitleColor");
            }
        }

        public string TermsTitleColor
        {
            get
            {
                // Until something assigns it, the colour is derived from AcceptTerms on first
                // read, giving "Red" for a fresh form where AcceptTerms is false.
                if (string.IsNullOrEmpty(_termsTitleColor))
                {
                    _termsTitleColor = AcceptTerms ? "Dark" : "Red";
                }
                return _termsTitleColor;
            }
            set
            {
                _termsTitleColor = value;
                OnPropertyChanged("TermsTitleColor");
            }
        }

        public bool FocusEmail
        {
            get { return _focusEmail; }
            set
            {
                _focusEmail = value;
                OnPropertyChanged("FocusEmail");
            }
        }

        public bool NotFocusEmail
        {
            // Derived only, so it raises no notification of its own when FocusEmail changes.
            get { return !_focusEmail; }
        }

        public System.Windows.Input.ICommand TermsLinkCommand
        {
            get
            {
                if (_termslinkCommand == null)

                {
                    _termslinkCommand = new RelayCommand(param => this.OnTermsLinkCommand());
                }

                return _termslinkCommand;
            }
        }

        public System.Windows.Input.ICommand NextCommand
        {
            get
            {
                if (_nextCommand == null)
                {
                    _nextCommand = new RelayCommand(param => this.OnNextCommand());
                }

                return _nextCommand;
            }
        }

        private void InitEditControls()
        {
            GetProfileResponse getProfileResponse = null;
            string phoneNumberMask;

            // Any failure locating, decrypting or deserializing the profile is only logged in
            // debug mode. The profile then stays null and every field falls back to
            // RegistrationInfo.
            try
            {
                string profileFilePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\MellaDor\HP Support Framework\Profile\Profile.json";

                if (File.Exists(profileFilePath))
                {
                    getProfileResponse = SerializeUtil.Deserialize<GetProfileResponse>( ServiceInterface.Instance.DecryptFile(profileFilePath) );
                }
            }
            catch (Exception ex)
            {
                if (DebugLog.IsDebug)
                {
                    DebugLog.LogDebugMessage("Exception in when try to get the profile information in InformVM:" + Environment.NewLine + ex.ToString());
                }
            }

            // First name, last name and email are taken from the profile individually, and only
            // when that value is non-empty. A profile with just an email therefore still takes its
            // names from RegistrationInfo.
            if (getProfileResponse != null && getProfileResponse.CustomerProfileObject != null && !string.IsNullOrEmpty(getProfileResponse.CustomerProfileObject.FirstName))
            {
                _firstName = getProfileResponse.CustomerProfileObject.FirstName;
            }
            else
            {
                _firstName = RegistrationInfo.Instance.FirstName;
            }

            if (getProfileResponse != null && getProfileResponse.CustomerProfileObject != null && !string.IsNullOrEmpty(getProfileResponse.CustomerProfileObject.LastName))
            {
                _lastName = getProfileResponse.CustomerProfileObject.LastName;
            }
            else
            {
                _lastName = RegistrationInfo.Instance.LastName;
            }

            if (getProfileResponse != null && getProfileResponse.CustomerProfileObject != null && !string.IsNullOrEmpty(getProfileResponse.CustomerProfileObject.EmailAddress))
            {
                _eMail = getProfileResponse.CustomerProfileObject.EmailAddress;
            }
            else
            {
                _eMail = RegistrationInfo.Instance.Email;
            }

            phoneNumberMask = UIFeature.PhoneNumberMask;

            // With no mask the stored phone is used as is. With a mask, a MaskedTextBox is used
            // only to test the stored phone against it, and a number that does not fit leaves the
            // field null.
            if (string.IsNullOrEmpty(phoneNumberMask))
            {
                _phoneNumber = RegistrationInfo.Instance.Phone;
            }
            else
            {
                MaskedTextBox edit = new MaskedTextBox();
                edit.InputMask = phoneNumberMask;
                edit.Text = RegistrationInfo.Instance.Phone;
                if (edit.IsTextValid())
                {
                    _phoneNumber = RegistrationInfo.Instance.Phone;
                }
            }

            // Both checks run once here, so the title colours and the Next button match the
            // prefilled values before any edit.
            SetInformationTipColor();
            SetDescriptionTipColor();
        }

        private void SaveEditControls()
        {
            RegistrationInfo.Instance.LastName = _lastName;
            RegistrationInfo.Instance.FirstName = _firstName;
            RegistrationInfo.Instance.Email = _eMail;
            RegistrationInfo.Instance.ProblemDescription = _shortDesctiption;

            // When the phone is Mandatory and the view reported it invalid, the previously stored
            // phone is kept. In every other case the current text, even empty, is written.
            if (PhoneNumberIsValid)
            {
                RegistrationInfo.Instance.Phone = _phoneNumber;
            }

            // Only this call persists the values; the assignments above just update the singleton
            // in memory.
            RegistrationInfo.Instance.Save();
        }

        private void SetInformationTipColor()
        {
            // This check is looser than EmailIsValid: "a@" satisfies the '@' test here and enables
            // Next, but is rejected when Next runs.
            if ((!string.IsNullOrEmpty(StringFormat.SaftTrim(_lastName))) &&
                (!string.IsNullOrEmpty(StringFormat.SaftTrim(_firstName))) &&
                (!string.IsNullOrEmpty(StringFormat.SaftTrim(_eMail))) &&
                (_eMail.Contains("@")) &&
                PhoneNumberIsValid)
            {
                RedInformationTitle = false;
            }
            else
            {
                RedInformationTitle = true;
            }

            SetNextButtonStatus();
        }

        private void SetDescriptionTipColor()
        {
            if (string.IsNullOrEmpty(StringFormat.SaftTrim(_shortDesctiption)))
            {
                RedDescriptionTitle = true;
            }
            else
            {
                RedDescriptionTitle = false;
            }

            SetNextButtonStatus();
        }

        private void SetNextButtonStatus()
        {
            // Reads the backing bools rather than the colour strings, so it depends on the
            // Red*Title setters having run first.
            if (!_redInformationTitle && !_redDescriptionTitle && AcceptTerms)
            {
                EnableNextButton = true;
            }
            else
            {
                EnableNextButton = false;
            }
        }

        private void OnNextCommand()
        {
            // Cleared first so the email box loses its focus request on every attempt, including
            // one that ends on the error page.
            FocusEmail = false;
            if (!EmailIsValid(_eMail))//This should not be happen.
            {
                //email is not valid, do show a message
                _mainWindow.ExceptionDetail = new ExceptionInfo(new ErrorInfo(localize.getResourceTranslation("CON_Exception_Err3"),
                     ErrorCode.UNKNOWN, true), ContactPageID.NONE);
                // NONE makes closing the error page simply return to this form. The working-hours
                // timer has not been closed yet at this point and keeps running.
                _mainWindow.Next(ContactPageID.EXCEPTION);
                return;
            }
            // Closed before either navigation, so the timer cannot fire after this page has been
            // left.
            CloseWorkingHoursTimer();
            bool outSideWorkingHour = false;

            // Service entry 0 decides when ServiceInfo exists; otherwise the registration option's
            // own InWorkingHours flag is used.
            if (_mainWindow.ServiceInfo != null)
            {
                outSideWorkingHour = !_mainWindow.ServiceInfo.IsInsideWorkingHours(0);
            }
            else
            {
                outSideWorkingHour = !RegistrationInfo.Instance.OptionSelect.InWorkingHours;
            }

            if (outSideWorkingHour)
            {
                _mainWindow.Next(ContactPageID.OUTSIDE_WORKING_HOURS);
            }
            else
            {
                // Details are saved only on the in-hours path. Going to OUTSIDE_WORKING_HOURS
                // leaves RegistrationInfo untouched.
                SaveEditControls();

                _mainWindow.Next(ContactPageID.STEP_2);
            }
        }

        private bool EmailIsValid(string email)
        {
            if(string.IsNullOrEmpty(email))
            {
                return false;
            }

            // The pattern lists only lower-case letters, hence the ToLowerInvariant below. It is
            // anchored, so the whole text must be one address. Validate throws ArgumentException
            // on a mismatch, which becomes false.
            RegexStringValidator emailValidator = new RegexStringValidator(@"^[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?$");
            try
            {
                emailValidator.Validate(email.ToLowerInvariant());
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        private void OnTermsLinkCommand()
        {
            string executingpath = SupportAssistantCommon.MainAppPath;
            string displayPageName = "LMI_Disc.html";

            // MainAppPath is concatenated without a separator, so it must end with one. The page
            // is looked up in a per-language folder named by UILanguage.
            String termsPath = executingpath + "Resources\\Content\\" + SupportAssistantCommon.UILanguage;
            String termsFile = Path.Combine(termsPath, displayPageName);
            
            // The viewer is launched only when the localized page exists and the viewer's
            // signature check passes; otherwise the link does nothing.
            if (File.Exists(termsFile) && Validation.VerifyHPSignature(executingpath + "Resources\\HPSFViewer.exe"))
            {
                using (Process p = new Process())
                {
                    p.StartInfo.FileName = executingpath + "Resources\\HPSFViewer.exe";
                    // Passes the page name and then the quoted folder path. Disposing the Process
                    // object afterwards releases only the handle, not the started viewer.
                    p.StartInfo.Arguments = String.Format("{0} \"{1}\"", displayPageName, termsPath);
                    p.Start();
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. The timer is closed and the navigation made on the UI
        /// thread, where Next closes it too, so a timer that Next has closed meanwhile navigates
        /// nowhere.
        /// </summary>
        private void WorkingHoursCallback(object state)
        {
            Application.Current.Dispatcher.Invoke(new Action(() => 
            {
                if (_workingHoursTimer != null)
                {
                    CloseWorkingHoursTimer();
                    _mainWindow.Next(ContactPageID.OUTSIDE_WORKING_HOURS);
                }
            }));
        }

        // internal methods
        private void StartWorkingHoursTimer()
        {
            if (_mainWindow.ServiceInfo == null)
            {
                return;
            }

            // Minutes the service stays open, from service entry 0. 1440 (24 × 60) means open all
            // day, so no timer is armed. With no ServiceInfo no timer is armed either, and
            // OnNextCommand falls back to the registration flag.
            int remaining = _mainWindow.ServiceInfo.GetRemainingOpenTime(0);
            if(remaining == 1440)
            {
                return;
            }
            else if(remaining > 0 && remaining < 1440)
            {
                // A one-shot timer, because the period is Infinite. For example, remaining = 30
                // gives 30 × 60 × 1000 = 1,800,000 ms.
                _workingHoursTimer = new Timer(new TimerCallback(WorkingHoursCallback), null, remaining * 60 * 1000, Timeout.Infinite);
            }
            else
            {
                // Zero, negative or over-1440 values count as closed, and the page navigates at
                // once, during construction.
                _mainWindow.Next(ContactPageID.OUTSIDE_WORKING_HOURS);
            }
        }

        private void CloseWorkingHoursTimer()
        {
            // Can safely be called repeatedly. Setting the field to null is what makes a callback
            // already queued on the dispatcher skip its navigation.
            if (_workingHoursTimer != null)
            {
                _workingHoursTimer.Dispose();
                _workingHoursTimer = null;
            }
        }
    }
}
