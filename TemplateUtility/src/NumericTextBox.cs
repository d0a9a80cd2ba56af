/*
 * Text box for decimal sizes. Key presses other than digits, the culture's decimal separator and
 * negative sign, and control keys such as Backspace are dropped, so what it holds can be read with
 * Convert.ToDecimal.
 */
using System.Globalization;
using System.Windows.Forms;

namespace TemplateUtility
{
    public class NumericTextBox : TextBox
    {
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            string allowed = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + NumberFormatInfo.CurrentInfo.NegativeSign;
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && !allowed.Contains(e.KeyChar.ToString()))
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }
    }
}
