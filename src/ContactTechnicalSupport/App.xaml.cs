/*
 * Starts the contact program from the option type passed as the first argument, with the
 * localization XML stored in the application's Properties under "localize". The service-center
 * locator type opens only the SCLMap window and returns before any main window exists. Any other
 * type is looked up in the contact-options cache, and the match is copied into RegistrationInfo
 * and the static UIFeature settings. Then the main window is shown and MainWindowVM.Next picks the
 * first page. If no option matched, the first page is the error overlay, which ends the program.
 */
using ContactTechnicalSupport.Model;
using ContactTechnicalSupport.ViewModel;
using IXVEVO.SupportAssistant.Engine.Contact;
using HP.SupportFramework.Common.AppProperties;
using HP.SupportFramework.Common.ErrorHandler;
using System;
using System.IO;
using System.Windows;
using System.Xml;

namespace ContactTechnicalSupport
{
    /// <summary>
    /// The start: the host runs ContactTechnicalSupport.exe with the contact option type that the
    /// user chose.
    /// </summary>
    public partial class App : Application
    {
        private MainWindowVM _mainWindowVM;

        /// <summary>
        /// The contact form's description, as typed.
        /// </summary>
        public string ProblemDescription { get; set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            XmlDocument localization = new XmlDocument();
            localization.Load(Path.Combine(SupportAssistantCommon.MainAppPath, "Resources", "Localization.xml"));
            Properties["localize"] = localization;

            // With no argument the type is "", which Load matches only against a cached entry
            // whose Type is also "" (the property's default), so usually the option is null.
            string optionType = e.Args.Length > 0 ? e.Args[0] : "";
            if (optionType == ContactOptionType.SERVICE_CENTER_LOCATOR)
            {
                SCLMap locator = new SCLMap();
                locator.DataContext = new SCLMapVM();
                locator.Show();
                return;
            }

            ContactOption option = ContactOption.Load(Path.Combine(RegistrationInfo.ContactFolder, "ContactOptions.xml"), optionType);

            if (option != null)
            {
                RegistrationInfo.Instance.OptionSelect = option;
                UIFeature.CTSType = ToCTSType(option.Type);
                PhoneRequirements phoneRequirement;
                // The parse is case-sensitive, so "Mandatory" gives Mandatory but "mandatory" or
                // an empty attribute falls back to None.
                UIFeature.PhoneRequirement = Enum.TryParse(option.PhoneRequirement, out phoneRequirement) ? phoneRequirement : PhoneRequirements.None;
                UIFeature.PhoneNumberMask = option.PhoneNumberMask;
            }

            // ServiceInfo is null when no option matched or the option lists no services.
            _mainWindowVM = new MainWindowVM(option != null && option.Services.Count > 0 ? new ServiceInfo(option.Services) : null);
            // The window has to be created and shown before Next runs: its constructor hands the
            // overlay layer to the Navigator, and the EXCEPTION page makes that layer visible.
            MainWindow = new MainWindow();
            MainWindow.DataContext = _mainWindowVM;
            MainWindow.Show();

            if (option == null)
            {
                _mainWindowVM.ExceptionDetail = new ExceptionInfo(new ErrorInfo(localize.getResourceTranslation("CON_Exception_NoContactOption"),
                    ErrorCode.NoContactOptionsInCacheFile, true), ContactPageID.END);
                _mainWindowVM.Next(ContactPageID.EXCEPTION);
            }
            else
            {
                // A phone option skips the form and the case creation and opens the connect page
                // directly; the other types start at the form, whose STEP_2 creates the case.
                _mainWindowVM.Next(UIFeature.CTSType == CTSTypes.Call ? ContactPageID.STEP_3 : ContactPageID.STEP_1);
            }
        }

        /// <summary>
        /// Maps PHONE to Call, CALL_WITH_DATA to CallHP, CALL_ME to CallMe, and any other text,
        /// including an unknown one, to LMIChat; LMIChatReboot and LMIChatCallback are never
        /// produced here.
        /// </summary>
        private static CTSTypes ToCTSType(string optionType)
        {
            if (optionType == ContactOptionType.PHONE)
            {
                return CTSTypes.Call;
            }
            else if (optionType == ContactOptionType.CALL_WITH_DATA)
            {
                return CTSTypes.CallHP;
            }
            else if (optionType == ContactOptionType.CALL_ME)
            {
                return CTSTypes.CallMe;
            }

            return CTSTypes.LMIChat;
        }

        /// <summary>
        /// Opens the instant chat for the case just made.
        /// </summary>
        public void CreateInstantChatWindow()
        {
            InstantChatWindow chatWindow = new InstantChatWindow();
            // The chat gets the main window's view model, which holds the CFCaseInfo that STEP_2
            // set.
            chatWindow.DataContext = new InstantChatWindowVM(_mainWindowVM);
            chatWindow.Show();
        }
    }
}
