/*
 * View model for the error page. It reads everything from MainWindowVM.ExceptionDetail, which must
 * be assigned before the page binds, because every getter dereferences it and its ErrorDetail
 * without checks. NexePage decides what closing does. END shuts the application down. A real page
 * ID navigates there. NONE just removes the overlay and leaves the user where they were.
 */
using ContactTechnicalSupport.CommonHelp;
using IXVEVO.SupportAssistant.Engine.Contact;
using HP.SupportFramework.Common.AppProperties;
using HP.SupportFramework.Common.ErrorHandler;
using HP.SupportFramework.UI.Navigation;
using System.Windows;
using System.Windows.Input;

namespace ContactTechnicalSupport.ViewModel
{
    public class ExceptionVM : ViewModelBase
    {
        private MainWindowVM _mainWindow;
        private RelayCommand _closeCommand;

        public ExceptionVM(MainWindowVM mainWindow)
        {
            _mainWindow = mainWindow;
        }

        public string Title
        {
            get
            {
                // The error code is appended to the title only in test mode and only when it is
                // non-empty, giving "<title> (<code>)".
                if (SupportAssistantCommon.IsTestMode && !string.IsNullOrEmpty(_mainWindow.ExceptionDetail.ErrorDetail.ErrorCode))
                {
                    return localize.getResourceTranslation("CON_Exception_title") + " (" + _mainWindow.ExceptionDetail.ErrorDetail.ErrorCode + ")";
                }
                else
                { 
                    return localize.getResourceTranslation("CON_Exception_title"); 
                }
            }
        }

        public string Error
        {
            get
            {
                // Test mode always shows the message. Production shows it only when the error is
                // flagged ShowInProduction, and otherwise shows an empty string.
                if (SupportAssistantCommon.IsTestMode)
                {
                    return _mainWindow.ExceptionDetail.ErrorDetail.Message;
                }
                else if (_mainWindow.ExceptionDetail.ErrorDetail.ShowInProduction)
                {
                    return _mainWindow.ExceptionDetail.ErrorDetail.Message;
                }
                else
                {
                    return "";
                }
            }
        }

        public string ButtonText
        {
            get
            {
                // Only END gets the Close label. NONE and real pages both get the back-home label,
                // even though closing with NONE does not navigate.
                if (_mainWindow.ExceptionDetail.NexePage == ContactPageID.END)
                {
                    return localize.getResourceTranslation("GLB_Close");
                }
                else
                {
                    return localize.getResourceTranslation("GLB_MainWindow_BackHomeButtonTip");
                }
            }
        }

        public ICommand CloseCommand
        {
            get
            {
                if (_closeCommand == null)
                {
                    // Created on first read and cached, so every binding gets the same command
                    // instance.
                    _closeCommand = new RelayCommand(param => this.OnClose());
                }

                return _closeCommand;
            }
        }

        private void OnClose()
        {
            // The overlay is hidden first in every case, including NONE, where nothing else
            // happens.
            Navigator.SetOverlayVisibility(false);
            if (_mainWindow.ExceptionDetail.NexePage == ContactPageID.END)
            {
                Application.Current.Shutdown();
            }
            else if (_mainWindow.ExceptionDetail.NexePage != ContactPageID.NONE)
            {
                _mainWindow.Next(_mainWindow.ExceptionDetail.NexePage);
            }
        }
    }
        
    /// <summary>
    /// Pairs an error with the page to go to once the error page is closed. The parameterless
    /// constructor leaves ErrorDetail null, which ExceptionVM's getters would dereference.
    /// </summary>
    public class ExceptionInfo
    {
        public ErrorInfo ErrorDetail { get; set; }

        public ContactPageID NexePage { get; set; }

        public ExceptionInfo(ErrorInfo errorDetail, ContactPageID nextPage)
        {
            this.ErrorDetail = errorDetail;
            this.NexePage = nextPage;
        }
        public ExceptionInfo()
        { }
    }
}
