// Stand-in for the support framework's styled controls: plain WPF controls under the names the
// program's XAML uses.
using System.Windows.Controls;

namespace HP.SupportFramework.UI.Controls
{
    public class ButtonTransparent : Button
    {
    }

    public class ButtonImportant : Button
    {
    }

    public class ButtonCommon : Button
    {
    }

    public class TextBlockCommon : TextBlock
    {
    }

    public class TextBoxLight : TextBox
    {
    }

    public class ZoomSlider : Slider
    {
    }
}
