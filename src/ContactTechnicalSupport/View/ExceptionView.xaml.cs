using System.Windows.Controls;

namespace ContactTechnicalSupport.View
{
    /// <summary>
    /// The error page, shown on the main window's overlay.
    /// </summary>
    public partial class ExceptionView : UserControl
    {
        public ExceptionView()
        {
            InitializeComponent();
        }
    }
}
