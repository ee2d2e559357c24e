/*
 * View model for the instant chat window. It supplies a title that depends on the contact type and
 * a chat page URL. The URL is a base address, replaced by a test-profile value when one is set,
 * plus query parameters. These come from the product, the UI language, RegistrationInfo,
 * MainWindowVM.CFCaseInfo and service entry 0 of ServiceInfo, each escaped with
 * Uri.EscapeDataString.
 */
using System;

namespace ContactTechnicalSupport.ViewModel
{
    class InstantChatWindowVM
    {
        private MainWindowVM _mainWindow;
        public InstantChatWindowVM(MainWindowVM mainWindow)
        {
            _mainWindow = mainWindow;
        }
        public string Title
        {
            get
            {
                // Chat and chat-after-reboot share one title and Call has its own. Any other type
                // shows the display name of the registration's selected option.
                if (Model.UIFeature.CTSType == Model.CTSTypes.LMIChat || Model.UIFeature.CTSType == Model.CTSTypes.LMIChatReboot)
                {
                    return localize.getResourceTranslation("CON_Title_Chat");
                }
                else if (Model.UIFeature.CTSType == Model.CTSTypes.Call)
                {
                    return localize.getResourceTranslation("CON_Title_Call");
                }

                return IXVEVO.SupportAssistant.Engine.Contact.RegistrationInfo.Instance.OptionSelect.DisplayName;
            }
        }
        public string URL
        {
            get
            {
                string language = HP.SupportFramework.Common.AppProperties.SupportAssistantCommon.UILanguage;
                if (!string.IsNullOrEmpty(language))
                {
                    // Keeps only the first two letters, so "fr-FR" becomes "fr". A non-empty
                    // UILanguage shorter than two characters would throw here.
                    language = language.Substring(0, 2).ToLowerInvariant();// the first two letter are language
                }
                else
                {
                    language = "en";
                }

                string baseurl = "https://chat.example/instantchat/instantChat.html";
                string testServer = Model.AWSUtil.GetTestProfileURL("InstantChatURL");
                // A non-empty test-profile value replaces the whole base address; the query string
                // is appended to it in the same way.
                if (!string.IsNullOrEmpty(testServer))
                {
                    baseurl = testServer;
                }

                // CFCaseInfo and ServiceInfo must both be non-null here. Uri.EscapeDataString
                // throws on null, so the product name, the description, the email and every case
                // and service value must be non-null as well.
                string url = string.Format(baseurl +
                                           "?productName={0}&language={1}&description={2}&email={3}&name={4}&caseNumber={5}&externalCaseId={6}&serviceUrl={7}&channel={8}&companyId={9}",
                                           Uri.EscapeDataString(Model.Product.GetProductFullName()),
                                           Uri.EscapeDataString(language),
                                           Uri.EscapeDataString(IXVEVO.SupportAssistant.Engine.Contact.RegistrationInfo.Instance.ProblemDescription),
                                           Uri.EscapeDataString(IXVEVO.SupportAssistant.Engine.Contact.RegistrationInfo.Instance.Email),
                                           Uri.EscapeDataString(IXVEVO.SupportAssistant.Engine.Contact.RegistrationInfo.Instance.FirstName + " " + IXVEVO.SupportAssistant.Engine.Contact.RegistrationInfo.Instance.LastName),
                                           Uri.EscapeDataString(_mainWindow.CFCaseInfo.CaseNumber),
                                           Uri.EscapeDataString(_mainWindow.CFCaseInfo.Id),
                                           Uri.EscapeDataString(_mainWindow.ServiceInfo.GetServiceUrl(0)),
                                           Uri.EscapeDataString(_mainWindow.ServiceInfo.GetChannelName(0)),
                                           Uri.EscapeDataString(_mainWindow.ServiceInfo.GetCompanyID(0)));
                // Right-to-left UI languages add ltr=false to the end of the query.
                if (HP.SupportFramework.Common.AppProperties.SupportAssistantCommon.IsBidirectionalLanguage)
                {
                    url = url + "&ltr=false";
                }
                // In debug mode the complete URL, including the escaped name, email and
                // description, is written to the debug log.
                if (HP.SupportFramework.Common.Utilities.DebugLog.IsDebug)
                {
                    HP.SupportFramework.Common.Utilities.DebugLog.LogDebugMessage("[InstantChatWindowVM] [URL] " + url);
                }
                return url;
            }
        }
    }
}
