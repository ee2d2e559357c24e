// Stand-in for the support framework's navigator: holds the overlay layer that the main window
// registers, and shows or collapses it.
using System.Windows;

namespace HP.SupportFramework.UI.Navigation
{
    public static class Navigator
    {
        public static UIElement Overlay { get; set; }

        public static void SetOverlayVisibility(bool visible)
        {
            Overlay.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
