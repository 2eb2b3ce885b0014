// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quest.Toad.Gui.Confirmations
{
    public partial class ConfirmationForm
    {
        /// <summary>A message with the settings given (buttons, icon, caption, extra content).</summary>
        public static DialogResult Show(string message, params ConfParam[] parameters)
        {
            ConfirmationButtons buttons = ConfirmationButtons.OK;
            Icon icon = null;
            string caption = "Toad";
            Control extra = null;
            // A null parameter array counts as empty. A later parameter of the same kind replaces
            // an earlier one, but each details-only ConfExtra is added to the message.
            foreach (ConfParam p in parameters ?? new ConfParam[0])
            {
                if (p is ConfButtons) buttons = ((ConfButtons)p).Buttons;
                else if (p is ConfIcon) icon = ((ConfIcon)p).Icon;
                else if (p is ConfCaption) caption = ((ConfCaption)p).Caption;
                else if (p is ConfExtra && ((ConfExtra)p).Control != null) extra = ((ConfExtra)p).Control;
                else if (p is ConfExtra) message += Environment.NewLine + Environment.NewLine + ((ConfExtra)p).Details;
            }
            if (extra == null)
                return icon == null ? MessageBox.Show(message, caption, Map(buttons)) : MessageBox.Show(message, caption, Map(buttons), Map(icon));
            // With a control, this stub builds its own form that offers only OK, plus Cancel for
            // any other button set.
            using (Form form = new Form { Text = caption, Width = 520, Height = 320, StartPosition = FormStartPosition.CenterScreen })
            {
                var label = new Label { Text = message, Dock = DockStyle.Top, Height = 80 };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
                extra.Dock = DockStyle.Fill;
                form.Controls.Add(extra);
                form.Controls.Add(label);
                if (buttons != ConfirmationButtons.OK) form.Controls.Add(cancel);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                return form.ShowDialog();
            }
        }

        /// <summary>A message with a details text and a link line (the link is shown as text).</summary>
        public static DialogResult Show(ConfirmationButtons buttons, string title, string message, string linkText, string link)
        {
            // The link is plain text here, not something the user can click.
            return MessageBox.Show(message + Environment.NewLine + Environment.NewLine + linkText + Environment.NewLine + link, title, Map(buttons));
        }

        public static DialogResult Show(ConfirmationButtons buttons, Icon icon, string title, string message, string details, string extra, string linkText, string link)
        {
            string text = message;
            foreach (string part in new[] { details, extra, linkText, link })
                if (!string.IsNullOrEmpty(part)) text += Environment.NewLine + Environment.NewLine + part;
            return MessageBox.Show(text, title, Map(buttons), Map(icon));
        }

        public static DialogResult Show(Confirmations id, ConfirmationButtons buttons, Icon icon, string title, string message, string details, string extra, string linkText, string link)
        {
            return Show(buttons, icon, title, message, details, extra, linkText, link);
        }

        public static DialogResult Show(Confirmations id, ConfirmationButtons buttons, DialogResult defaultResult, Icon icon, string title, string message, string helpTopic, Control extra)
        {
            return Show(message, new ConfButtons(buttons), new ConfIcon(icon), new ConfCaption(title), new ConfExtra(extra));
        }
    }
}
