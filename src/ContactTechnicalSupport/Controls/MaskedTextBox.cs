using System.Windows;
using System.Windows.Controls;

namespace ContactTechnicalSupport.Controls
{
    /// <summary>
    /// A text box whose text is checked against a mask: '0' is a digit, '9' a digit or a space,
    /// any other character stands for itself.
    /// </summary>
    public class MaskedTextBox : TextBox
    {
        public static readonly DependencyProperty InputMaskProperty =
            DependencyProperty.Register("InputMask", typeof(string), typeof(MaskedTextBox));

        public string InputMask
        {
            get { return (string)GetValue(InputMaskProperty); }
            set { SetValue(InputMaskProperty, value); }
        }

        /// <summary>
        /// With a mask, the text has the mask's length and fits it place by place; without one, any
        /// non-empty text.
        /// </summary>
        public bool IsTextValid()
        {
            string text = Text ?? "";
            string mask = InputMask;
            if (string.IsNullOrEmpty(mask))
            {
                return text.Length > 0;
            }
            if (text.Length != mask.Length)
            {
                return false;
            }

            for (int i = 0; i < mask.Length; i++)
            {
                bool fits = mask[i] == '0' ? char.IsDigit(text[i])
                          : mask[i] == '9' ? char.IsDigit(text[i]) || text[i] == ' '
                          : text[i] == mask[i];
                if (!fits)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
