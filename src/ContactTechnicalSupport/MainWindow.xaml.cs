using HP.SupportFramework.UI.Navigation;
using System.Windows;

namespace ContactTechnicalSupport
{
    /// <summary>
    /// The page layer, and above it the overlay layer that the navigator shows for errors.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            Navigator.Overlay = OverlayLayer;
        }
    }
}
