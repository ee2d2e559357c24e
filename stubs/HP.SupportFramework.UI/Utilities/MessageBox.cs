// Stand-in for the support framework's message box: the system message box, which runs the action
// of the button pressed. The framework's own button texts are not shown.
using System;
using System.Windows;

namespace HP.SupportFramework.UI.Utilities
{
    public static class MessageBox
    {
        public static void Show(string text, string caption, MessageBoxButton button, MessageBoxImage image,
            Action<object> ok, Action<object> yes, Action<object> no, Action<object> cancel,
            string okText, string yesText, string noText, string cancelText)
        {
            Action<object> action = null;
            switch (System.Windows.MessageBox.Show(text, caption, button, image))
            {
                case MessageBoxResult.OK:
                    action = ok;
                    break;
                case MessageBoxResult.Yes:
                    action = yes;
                    break;
                case MessageBoxResult.No:
                    action = no;
                    break;
                case MessageBoxResult.Cancel:
                    action = cancel;
                    break;
            }

            if (action != null)
            {
                action(null);
            }
        }
    }
}
