// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Quest.Toad.Gui.Confirmations
{
    /// <summary>Asks the user (a message box here).</summary>
    public partial class ConfirmationForm
    {
        private static MessageBoxButtons Map(ConfirmationButtons buttons)
        {
            switch (buttons)
            {
                case ConfirmationButtons.OKCancel: return MessageBoxButtons.OKCancel;
                // WinForms has no OK, Retry and Cancel set, so this stub shows only Retry and
                // Cancel.
                case ConfirmationButtons.OkRetryCancel: return MessageBoxButtons.RetryCancel;
                case ConfirmationButtons.YesNo: return MessageBoxButtons.YesNo;
                case ConfirmationButtons.YesNoCancel: return MessageBoxButtons.YesNoCancel;
                case ConfirmationButtons.RetryCancel: return MessageBoxButtons.RetryCancel;
                default: return MessageBoxButtons.OK;
            }
        }

        private static MessageBoxIcon Map(Icon icon)
        {
            if (icon == SystemIcons.Error) return MessageBoxIcon.Error;
            if (icon == SystemIcons.Warning) return MessageBoxIcon.Warning;
            if (icon == SystemIcons.Question) return MessageBoxIcon.Question;
            // Any icon other than these three, and null, shows the information icon.
            return MessageBoxIcon.Information;
        }

        public static DialogResult Show(string message) { return MessageBox.Show(message, "Toad", MessageBoxButtons.OK, MessageBoxIcon.Information); }
        public static DialogResult Show(Enum id, ConfirmationButtons buttons, string title, string message) { return MessageBox.Show(message, title, Map(buttons)); }
        public static DialogResult Show(Confirmations id, ConfirmationButtons buttons, Icon icon, string title, string message, string details, object extra)
        {
            string text = message;
            if (extra is string) text += Environment.NewLine + extra;
            var link = extra as LinkLabel;
            if (link != null) text += Environment.NewLine + link.Text;
            var combo = extra as ComboBox;
            // This stub does not show the extra control. A ComboBox with no selection gets its
            // first item selected.
            if (combo != null && combo.Items.Count > 0 && combo.SelectedIndex < 0) combo.SelectedIndex = 0;
            return MessageBox.Show(text, title, Map(buttons), Map(icon));
        }
        public static DialogResult Show(Icon icon, string message) { return MessageBox.Show(message, "Toad", MessageBoxButtons.OK, Map(icon)); }
        public static DialogResult Show(ConfirmationButtons buttons, Icon icon, string title, string message) { return MessageBox.Show(message, title, Map(buttons), Map(icon)); }
        public static DialogResult Show(Confirmations id, ConfirmationButtons buttons, string title, string message) { return MessageBox.Show(message, title, Map(buttons)); }
        public static DialogResult Show(Confirmations id, ConfirmationButtons buttons, Icon icon, string title, string message) { return MessageBox.Show(message, title, Map(buttons), Map(icon)); }
    }
}
