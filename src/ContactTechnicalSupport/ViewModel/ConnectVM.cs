/*
 * View model for the page shown once contact has been set up. Each property is computed again on
 * every read from three sources: the shared MainWindowVM (ServiceInfo, CFCaseInfo, Step3Text), the
 * static UIFeature.CTSType, and the RegistrationInfo singleton. Nothing is stored, and no change
 * notification is raised here. The contact type decides which title, tips, fee, hours and ticket
 * rows appear. Phone numbers and working hours come from service entry 0 when ServiceInfo exists,
 * otherwise from the registration's selected option. ReconstructResult then turns their
 * slash-separated lists into lines. MessagePair is the row type that ProductTable returns.
 */
using ContactTechnicalSupport.CommonHelp;
using ContactTechnicalSupport.Model;
using IXVEVO.SupportAssistant.Engine.Contact;
using HP.SupportFramework.Common.SystemInformation;
using System;
using System.Collections.Generic;
using System.Windows;

namespace ContactTechnicalSupport.ViewModel
{
    public class ConnectVM : ViewModelBase
    {
        /// <summary>
        /// The shared main-window view model. Its ServiceInfo and CFCaseInfo can be null, and most
        /// getters below check for that before use.
        /// </summary>
        private MainWindowVM _mainWindow;

        public ConnectVM(MainWindowVM mainWindow)
        {
            _mainWindow = mainWindow;
            // Creating this view model for an LMIChat contact opens the instant chat window as a
            // side effect, once for each ConnectVM constructed.
            if (UIFeature.CTSType == CTSTypes.LMIChat)
            {
                (System.Windows.Application.Current as App).CreateInstantChatWindow();
            }
        }
        public string Step3Text
        {
            get
            {
                return _mainWindow.Step3Text;
            }
        }

        public string Title
        {
            get
            {
                // LMIChat and Call each get their own title; every other contact type falls
                // through to the generic success title.
                if (UIFeature.CTSType == CTSTypes.LMIChat)
                {
                    return localize.getResourceTranslation("CON_Success_title2");
                }
                else if (UIFeature.CTSType == CTSTypes.Call)
                {
                    return localize.getResourceTranslation("CON_ContactHP");
                }

                return localize.getResourceTranslation("CON_Success_title1");
            }
        }

        public bool ShowDetail
        {
            get
            {
                // The detail block is hidden for all three LMI chat variants and shown for every
                // other type.
                return !(UIFeature.CTSType == CTSTypes.LMIChat ||
                         UIFeature.CTSType == CTSTypes.LMIChatReboot ||
                         UIFeature.CTSType == CTSTypes.LMIChatCallback);
            }
        }

        public bool ShowFee
        {
            get
            {
                // The fee row appears only for CallHP or Call and only when Fee is non-empty.
                // Because Fee returns "" without ServiceInfo, a missing ServiceInfo always hides
                // it.
                if ((UIFeature.CTSType == CTSTypes.CallHP || UIFeature.CTSType == CTSTypes.Call) &&
                     !string.IsNullOrEmpty(Fee))
                {
                    return true;
                }

                return false;
            }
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

        public bool ShowTicketID
        {
            get
            {
                // Only the plain Call type hides the ticket row. Every other type shows it, even
                // when TicketID falls back to the not-available text.
                if (UIFeature.CTSType == CTSTypes.Call)
                {
                    return false;
                }

                return true;
            }
        }

        public String TicketIDTip
        {
            get
            {
                // CallMe and CallHP label the number as a case number; all other types use the
                // ticket wording.
                if (UIFeature.CTSType == CTSTypes.CallMe ||
                    UIFeature.CTSType == CTSTypes.CallHP)
                {
                    return localize.getResourceTranslation("CON_Success_CasuNumber");
                }
                else
                {
                    return localize.getResourceTranslation("CON_Success_ticketTip");
                }
            }
        }

        public string TicketID
        {
            get
            {
                // Without case info the row shows the localized not-available text instead of an
                // ID.
                if (_mainWindow.CFCaseInfo != null)
                {
                    return StringFormat.FormatSessionID(_mainWindow.CFCaseInfo.CaseNumber);
                }
                else
                {
                    return localize.getResourceTranslation("CON_NotAvailable");
                }
            }
        }      

        public string CallingNumberTip
        {
            get
            {
                // For CallMe this reads CFCaseInfo without a null check, so CFCaseInfo and its
                // Estimated_Wait_Time must already be set whenever the type is CallMe.
                if (UIFeature.CTSType == CTSTypes.CallMe)
                {
                    string times = _mainWindow.CFCaseInfo.Estimated_Wait_Time;
                    // Drops any fractional part without rounding: "3.75" becomes "3".
                    if (times.Contains("."))
                    {
                        times = times.Substring(0, times.IndexOf('.'));
                    }
                    // Waits that come out as 0 or 1 minute are shown as 2. For example, "1.9" is
                    // truncated to "1" and then shown as "2", while "10" stays "10".
                    if(times == "0" || times == "1")
                    {
                        times = "2";
                    }
                    return string.Format(localize.getResourceTranslation("CON_CallMe_contact"), times);
                }
                else
                {
                    return localize.getResourceTranslation("CON_Success_phoneTip");
                }
            }
        }

        public string CallingNumber
        {
            get
            {
                // CallMe shows no number; the user is called back instead, and the tip above gives
                // the wait time.
                if (UIFeature.CTSType == CTSTypes.CallMe)
                {
                    return "";
                }
                if (_mainWindow.ServiceInfo != null)
                {
                    // Service entry 0 takes precedence. An empty value there falls back to the
                    // phones stored with the registration's selected option, the same source used
                    // when ServiceInfo is null.
                    string phones = _mainWindow.ServiceInfo.GetPhoneNumber(0);
                    if (!string.IsNullOrEmpty(phones))
                    {
                        return ReconstructResult(phones);
                    }
                    else
                    {
                        return ReconstructResult(RegistrationInfo.Instance.OptionSelect.Phones);
                    }
                }
                else
                {
                    return ReconstructResult(RegistrationInfo.Instance.OptionSelect.Phones);
                }
            }
        }

        /// <summary>
        /// Splits on '/', trims each piece and joins the pieces with line breaks. For example,
        /// "800-111 / 800-222" becomes "800-111", a line break, then "800-222". Split always yields
        /// at least one element, so the loop always runs. A null input throws at Split.
        /// </summary>
        private string ReconstructResult(string input)
        {
            string[] result = input.Split(new char[] { '/' });
            string strCombin = "";
            if (result.Length > 0)
            {
                for (int i = 0; i < result.Length; i++)
                {
                    if (i != result.Length - 1)
                    {
                        strCombin += result[i].Trim() + Environment.NewLine;
                    }
                    else
                    {
                        strCombin += result[i].Trim();
                    }
                }
            }
            // When every piece trims away, as with "  " or "", the untouched input is returned
            // instead of an empty join.
            if (string.IsNullOrEmpty(strCombin))
            {
                return input;
            }
            else
            {
                return strCombin;
            }
        }

        public bool ShowWorkingHours
        {
            get
            {
                // Uses the same rule as ShowFee: CallHP or Call, and a non-empty WorkingHours
                // value.
                if ((UIFeature.CTSType == CTSTypes.CallHP || UIFeature.CTSType == CTSTypes.Call) &&
                    !string.IsNullOrEmpty(WorkingHours))
                {
                    return true;
                }

                return false;
            }
        }
      
        public string WorkingHours
        {
            get
            {
                // For Call the hours always come from the registration option, even when
                // ServiceInfo is available.
                if (UIFeature.CTSType == CTSTypes.Call)
                {
                    return ReconstructResult(RegistrationInfo.Instance.OptionSelect.Time);
                }
                
                if (_mainWindow.ServiceInfo == null)
                {
                    return ReconstructResult(RegistrationInfo.Instance.OptionSelect.Time);
                }

                return ReconstructResult(_mainWindow.ServiceInfo.GetWorkingHours(0));
            }
        }

        public List<MessagePair> ProductTable
        {
            get
            {
                // The OS row is added only when no device serial is selected. The third argument
                // of each row is its automation ID.
                if (string.IsNullOrEmpty(RegistrationInfo.Instance.SelectDeviceSN))
                {
                    return new List<MessagePair> {
                                new MessagePair(localize.getResourceTranslation("GLB_ProdNameHeader"), Product.GetProductFullName(), "ProductTableItem1"),
                                new MessagePair(localize.getResourceTranslation("GLB_SerialNoHeader"), Product.GetSerialNumber(), "ProductTableItem2"),
                                new MessagePair(localize.getResourceTranslation("GLB_ProductNoHeader"), Product.GetProductNumber(),"ProductTableItem3"),
                                new MessagePair(localize.getResourceTranslation("MPC_Spec_OS"), OSInformation.OSVersion, "OSTableItem1")
                            };
                }
                else
                {
                    return new List<MessagePair> {
                                new MessagePair(localize.getResourceTranslation("GLB_ProdNameHeader"), Product.GetProductFullName(), "ProductTableItem1"),
                                new MessagePair(localize.getResourceTranslation("GLB_SerialNoHeader"), Product.GetSerialNumber(), "ProductTableItem2"),
                                new MessagePair(localize.getResourceTranslation("GLB_ProductNoHeader"), Product.GetProductNumber(),"ProductTableItem3")
                            };
                }
            }
        }

        public bool ShowStepControl
        {
            get
            {
                // The step indicator is hidden only for the plain Call type.
                if (UIFeature.CTSType == CTSTypes.Call)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        private void HideWindow()
        {
            try
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    Application.Current.MainWindow.Hide();
                }));
            }
            catch (Exception)
            { 

            }
        }
    }

    /// <summary>
    /// A mutable label/value row carrying an automation ID for UI automation. The parameterless
    /// constructor leaves all three strings null.
    /// </summary>
    public class MessagePair
    {
        private string _label;
        private string _value;
        private string _automationID;

        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public string AutomationID
        {
            get { return _automationID; }
            set { _automationID = value; }
        }



        public MessagePair()
        {
        }

        public MessagePair(string label, string value, string automationID)
        {
            _label = label;
            _value = value;
            _automationID = automationID;
        }
    }
}
