/*
 * TextBox that refuses any typed text containing a character other than 0–9.
 */
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Input;

namespace Quest.WorkflowUI.Controls
{
    public class NumericTextBox : TextBox
    {
        private static readonly Regex regex = new Regex("[^0-9]");
        public NumericTextBox()
        {
            this.PreviewTextInput += NumericTextBox_PreviewTextInput;
        }

        private void NumericTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // A single non-digit anywhere rejects the whole input. For example, "5a" is dropped
            // entirely.
            if (regex.IsMatch(e.Text))
            {
                e.Handled = true;
            }
        }
    }
}
