/*
 * Shows a chat web page in an embedded browser inside a custom-drawn window, and shuts the whole
 * application down when the chat ends. On load it writes a per-user browser emulation registry
 * value for this executable, then navigates the browser control to the view model's URL. Each exit
 * route in this class goes through ExitApp, which deletes that value before calling
 * Application.Shutdown. Closing takes two stages: the first click on the close button hides the
 * chat and asks for confirmation, and a confirmed close may then offer feedback before exiting.
 * The localize class reads UI strings from an XML document kept in application properties and
 * falls back to en-US.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Diagnostics;
using Microsoft.Win32;
using HP.SupportFramework.Common.Utilities;
using HP.SupportFramework.Common.AppProperties;
using HP.SupportFramework.Common.Security;
using HP.SupportFramework.UI.Utilities;
using HP.SupportFramework.UI.Controls;
using System.Xml;
using System.IO;
using MessageBox = HP.SupportFramework.UI.Utilities.MessageBox;

namespace ContactTechnicalSupport
{
    /// <summary>
    /// Interaction logic for InstantChatWindow.xaml
    /// </summary>
    public partial class InstantChatWindow : Window
    {
        /// <summary>
        /// Set when the confirm-close dialog is shown and cleared only by KeepActiveSession; while
        /// it is true, a close button click exits at once.
        /// </summary>
        private bool _closeActiveSessionOverlayIsShown;
        /// <summary>
        /// Set when the feedback dialog is shown and never cleared, so any later close click exits
        /// without another prompt.
        /// </summary>
        private bool _feedbackOverlayIsShown;
        /// <summary>
        /// Page index passed to the feedback launcher by RunFeedback.
        /// </summary>
        private int _chatWindowPageIndex = 865;
        /// <summary>
        /// Initialize a new instant chat
        /// </summary>
        public InstantChatWindow()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(InstantChatWindow_Loaded);
            // Keeps the window five units shorter than the maximized primary screen height.
            this.MaxHeight = System.Windows.SystemParameters.MaximizedPrimaryScreenHeight - 5;
        }

        void InstantChatWindow_Loaded(object sender, RoutedEventArgs e)
        {           
            // These handlers are attached only after load, so activation changes before then leave
            // background_app_activated as set in XAML.
            this.Activated += InstantChatWindow_Activated;
            this.Deactivated += InstantChatWindow_Deactivated;
            // The emulation value is written before the first Navigate call, and it is keyed by
            // the executable's file name.
            SetIEEmulationMode();
            // DataContext is expected to be the chat view model, which supplies both the URL here
            // and the dialog title used on close.
            ViewModel.InstantChatWindowVM vm = this.DataContext as ViewModel.InstantChatWindowVM;
            wbInstantChat.Navigate(vm.URL);
        }

        void InstantChatWindow_Deactivated(object sender, EventArgs e)
        {
            // background_app_activated is visible only while this window is the active one.
            this.background_app_activated.Visibility = System.Windows.Visibility.Hidden;
        }

        void InstantChatWindow_Activated(object sender, EventArgs e)
        {
            this.background_app_activated.Visibility = System.Windows.Visibility.Visible;
        }
	/// <summary>
        /// Minimize window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Min_button_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        /// <summary>
        /// Maximize or restore window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Max_button_Click(object sender, RoutedEventArgs e)
        {
            // Any state other than Normal, including Minimized, takes the restore branch.
            if (this.WindowState == System.Windows.WindowState.Normal)
            {
                MaximizeWindow();
            }
            else
            {
                RestoreWindow();
            }
        }
		
        /// <summary>
        /// Drag when left mouse is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The outer catch swallows anything thrown while maximizing or restoring, so the mouse
            // handler never lets an exception escape.
            try
            {
                try
                {
                    // DragMove throws if the left button is no longer down; ignoring that lets the
                    // double-click check below still run.
                    DragMove();
                }
                catch
                {
                }

                // The second press of a double-click toggles maximize and restore in the same way
                // as the max button.
                if (e.ClickCount == 2 )
                {
                    if (this.WindowState == System.Windows.WindowState.Normal)
                    {
                        MaximizeWindow();
                    }
                    else
                    {
                        RestoreWindow();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void MaximizeWindow()
        {
            this.WindowState = System.Windows.WindowState.Maximized;
            maximize_horizontal_plactholder.Visibility = System.Windows.Visibility.Visible;
            maximize_vertical_plactholder.Visibility = System.Windows.Visibility.Visible;
            // The two top margins are negatives of each other (29 and -29 here, 21 and -21 in
            // RestoreWindow) and must be changed as a pair.
            rootGrid.Margin = new Thickness(-8, 29, -8, -8);
            mainPageGrid.Margin = new Thickness(8, -29, 8, 8);
            // Exactly one of the maximize and restore buttons is visible, matching the window
            // state.
            PART_MaximizeButton.Visibility = Visibility.Hidden;
            PART_RestoreButton.Visibility = Visibility.Visible;
        }

        private void RestoreWindow()
        {
            this.WindowState = System.Windows.WindowState.Normal;
            maximize_horizontal_plactholder.Visibility = System.Windows.Visibility.Hidden;
            maximize_vertical_plactholder.Visibility = System.Windows.Visibility.Hidden;
            rootGrid.Margin = new Thickness(-8, 21, -8, -8);
            mainPageGrid.Margin = new Thickness(8, -21, 8, 8);
            PART_MaximizeButton.Visibility = Visibility.Visible;
            PART_RestoreButton.Visibility = Visibility.Hidden;

        }
        /// <summary>
        /// Close the window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void close_in_left_corner_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A double-click on the left corner exits without the confirmation that the close
            // button shows.
            if (e.ClickCount == 2)
            {
                // ExitApp ignores its parameter, so null is passed.
                ExitApp(null);
            }
        }

		/// <summary>
        /// Override the Close button after calling. To close active session, need to confirm
        /// At the feedback, close the session after run FeedBack.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            if (DebugLog.IsDebug)
                DebugLog.LogDebugMessage("[InstantChatWindow] [CloseButton_Click] ENTRY", DebugLog.IndentType.NA);

            // A second click while either dialog is up exits right away instead of opening another
            // dialog.
            if (_feedbackOverlayIsShown || _closeActiveSessionOverlayIsShown)
            {
                ExitApp(null);
            }
            else
            {
                try
                {
                    // The chat is hidden while the dialog is shown; KeepActiveSession makes it
                    // visible again.
                    InstantChatGrid.Visibility = Visibility.Collapsed;
                    _closeActiveSessionOverlayIsShown = true;
                    ViewModel.InstantChatWindowVM vm = this.DataContext as ViewModel.InstantChatWindowVM;
                    // Nothing closes here; the outcome depends on which of the two callbacks,
                    // CloseActiveSession or KeepActiveSession, the dialog invokes.
                    MessageBox.Show(localize.getResourceTranslation("GLB_LikeToCloseActiveSession"), vm.Title, MessageBoxButton.YesNo, MessageBoxImage.Asterisk, null, CloseActiveSession, KeepActiveSession, null, "", "", "", "");
                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// Offer the feedback prompt if it applies, otherwise exit directly.
        /// </summary>
        /// <param name="param"></param>
        private void CloseActiveSession(object param)
        {
            try
            {
                HP.SupportFramework.CustomerFeedback objCustFeedback = new HP.SupportFramework.CustomerFeedback();
                // If ShowFeedbackPrompt for "contact" returns false or anything here throws,
                // control falls through to ExitApp.
                if (objCustFeedback.ShowFeedbackPrompt("contact"))
                {
                    _feedbackOverlayIsShown = true;
                    InstantChatGrid.Visibility = Visibility.Collapsed;
                    // RunFeedbackBeforeExit and ExitApp are the dialog's callbacks, so both
                    // answers end in shutdown.
                    MessageBox.Show(localize.getResourceTranslation("CON_Feedback"), this.Title, MessageBoxButton.OKCancel, MessageBoxImage.Asterisk, RunFeedbackBeforeExit, null, null, ExitApp, localize.getResourceTranslation("GLB_Acknowledgment"), "", "", localize.getResourceTranslation("GLB_CancelButtonText"));
                    // Returning here keeps the ExitApp call below from shutting the app down
                    // before the user answers.
                    return;
                }
            }
            catch { }

            ExitApp(null);
        }

        private void KeepActiveSession(object param)
        {
            InstantChatGrid.Visibility = Visibility.Visible;
            // Clearing the flag brings back the two-stage close for the next click.
            _closeActiveSessionOverlayIsShown = false;
        }

        private void RunFeedbackBeforeExit(object param)
        {
            // Feedback is launched first and the application is then shut down.
            RunFeedback();
            ExitApp(null);
        }

        public void RunFeedback()
        {
            // A new CustomerFeedback is created on each call; it shares no state with the one in
            // CloseActiveSession.
            HP.SupportFramework.CustomerFeedback objCustFeedback = new HP.SupportFramework.CustomerFeedback();
            objCustFeedback.LaunchCustomerFeedback(_chatWindowPageIndex);
        }

        private void ExitApp(object param)
        {
            // The registry value is removed before Shutdown so that it does not outlive the
            // session.
            RemoveIEEmulationMode();

            if (DebugLog.IsDebug)
                DebugLog.LogDebugMessage("[InstantChatWindow] [ExitApp] ENTRY", DebugLog.IndentType.NA);

            System.Windows.Application.Current.Shutdown();

        }

        /// <summary>
        /// Run customer feedback
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CustFeedback_Click(object sender, RoutedEventArgs e)
        {
            RunFeedback();
        }

        private void ViewTermsLink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The paths are joined by plain concatenation, so MainAppPath must end with a
                // separator. For example, a UILanguage of en-US gives the folder
                // ...Resources\Content\en-US.
                string mainAppFolderpath = SupportAssistantCommon.MainAppPath;
                string fileName = @"LMI_Disc.html";
                string fileFolderpath = mainAppFolderpath + @"Resources\Content\" + SupportAssistantCommon.UILanguage;
                // The viewer starts only if the page exists and the viewer executable passes the
                // signature check.
                if (File.Exists(Path.Combine(fileFolderpath, fileName)) && Validation.VerifyHPSignature(mainAppFolderpath + @"Resources\HPSFViewer.exe"))
                {
                    // Disposing the Process object after Start only releases the handle; the
                    // viewer keeps running.
                    using (Process p = new Process())
                    {
                        p.StartInfo.FileName = mainAppFolderpath + @"Resources\HPSFViewer.exe";
                        // The folder is wrapped in quotes so that a path with spaces reaches the
                        // viewer as one argument after the file name.
                        p.StartInfo.Arguments = string.Format(@"{0} ""{1}""", fileName, fileFolderpath);
                        p.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure to build the path or start the viewer is only logged, and the click
                // does nothing else.
                if (DebugLog.IsDebug)
                    DebugLog.LogDebugMessage("[InstantChatWindow] [ViewTermsLink_Click] Exception: " + ex.Message, DebugLog.IndentType.NA);
            }
        }   


        private void SetIEEmulationMode()
        {
            try
            {
                string subkey = @"Software\Microsoft\Internet Explorer\Main\FeatureControl";
                // The key is opened writable because a value is set below, and FeatureControl is
                // created if it does not exist yet. Both keys are closed when done.
                RegistryKey HPSAkey = Registry.CurrentUser.OpenSubKey(subkey,true);
                if (HPSAkey == null)
                {
                    HPSAkey = Registry.CurrentUser.CreateSubKey(subkey);
                }

                using (HPSAkey)
                {
                    // The child key is handled in the same way: it is opened writable and created
                    // if missing.
                    RegistryKey key = HPSAkey.OpenSubKey("FEATURE_BROWSER_EMULATION",true);

                    if (key == null)
                    {
                        key = HPSAkey.CreateSubKey("FEATURE_BROWSER_EMULATION");
                    }

                    using (key)
                    {
                        // This guards against CreateSubKey returning null.
                        if (key != null)
                        {
                            key.SetValue("ContactTechnicalSupport.exe", 11001, RegistryValueKind.DWord);  // Uses IE11, addition info: http://msdn.microsoft.com/en-us/library/ee330730.aspx#browser_emulation
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                if (DebugLog.IsDebug)
                    DebugLog.LogDebugMessage("[InstantChatWindow] [SetIEEmulationMode] Exception: " + e1.Message, DebugLog.IndentType.NA);
            }
        }

        private void RemoveIEEmulationMode()
        {
            try
            {
                // Only this executable's value is deleted; the keys that SetIEEmulationMode may
                // have created remain.
                string subkey = @"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION";
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(subkey, true))
                {
                    if (key != null)
                    {
                        // DeleteValue throws when the value is absent; the key is closed, the
                        // catch below logs it and closing continues.
                        key.DeleteValue("ContactTechnicalSupport.exe");
                    }
                }
            }
            catch (Exception e1)
            {
                if (DebugLog.IsDebug)
                    DebugLog.LogDebugMessage("[InstantChatWindow] [RemoveIEEmulationMode] Exception: " + e1.Message, DebugLog.IndentType.NA);
            }
        }
    }

    /// <summary>
    /// Looks up translated UI strings; a lookup that fails returns an empty string, and no
    /// exception reaches the caller.
    /// </summary>
    public class localize
    {
        public static string getResourceTranslation(string strKey)
        {
            try
            {
                // The cast assumes the "localize" property holds an XmlDocument; if it is missing
                // or of another type, the exception is caught and an empty string is returned.
                XmlDocument xmlDoc = (XmlDocument)Application.Current.Properties["localize"];

                // The XPath is language/key under the root element, for example
                // de-DE/GLB_Acknowledgment; a key missing for that language is retried under
                // en-US.
                XmlNode nodeTemp = xmlDoc.DocumentElement.SelectSingleNode(SupportAssistantCommon.UILanguage + "/" + strKey);
                if (nodeTemp == null)
                {
                    nodeTemp = xmlDoc.DocumentElement.SelectSingleNode("en-US/" + strKey);
                }

                // If neither lookup finds a node, nodeTemp is null here, and the resulting
                // exception leads to the empty-string return.
                return (nodeTemp.InnerText);
            }
            catch
            {
            }
            return string.Empty;
        }
    }
}
