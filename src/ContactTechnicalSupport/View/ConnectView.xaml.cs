using System.Windows.Controls;

namespace ContactTechnicalSupport.View
{
    /// <summary>
    /// The connect page: the case and how to reach support.
    /// </summary>
    public partial class ConnectView : UserControl
    {
        public ConnectView()
        {
            InitializeComponent();
        }
    }
}
