/*
 * Provides small dialogs for editing configuration parameter values. ParamValueDialog splits the
 * given value into parts, checks the box of each offered keyword found among them, and joins the
 * checked keywords back into StrValue; its subclasses only supply a parameter name and a keyword
 * list. ParamLOGARCHMETH1Dialog instead splits a "method:target" value into a drop-down and a text
 * box. It enables the text box only for methods that take a target and joins the two back in
 * StrValue.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Dov.Parameters
{
    /// <summary>
    /// Edits a configuration parameter whose value is a list of keywords: each keyword the server
    /// version accepts is a check box, and StrValue is the checked ones separated by commas.
    /// </summary>
    public class ParamValueDialog : Form
    {
        /// <summary>
        /// CheckOnClick lets a single click toggle a box instead of first selecting the row.
        /// </summary>
        private readonly CheckedListBox keywordList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        /// <summary>
        /// Protected, so the dialog can only be built through a subclass that names the parameter
        /// and its keywords.
        /// </summary>
        protected ParamValueDialog(string parameterName, string value, IEnumerable<string> keywords)
        {
            Text = parameterName;
            Size = new System.Drawing.Size(380, 320);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button cancel = new Button { Text = Global.GetString("Cancel"), DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = Global.GetString("OK"), DialogResult = DialogResult.OK };
            // With right-to-left flow, the first control added sits at the right, so Cancel ends
            // up to the right of OK.
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            // The fill list is added before the bottom panel, so the panel docks first and the
            // list takes the space above it.
            Controls.Add(keywordList);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;

            // Parts are split on commas and colons, trimmed, and matched without regard to case,
            // so "user, system" checks USER and SYSTEM. A part that matches no keyword gets no box
            // and so is absent from StrValue.
            HashSet<string> current = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (string part in (value ?? string.Empty).Split(new[] { ',', ':' }, StringSplitOptions.RemoveEmptyEntries))
                current.Add(part.Trim());
            foreach (string keyword in keywords)
                keywordList.Items.Add(keyword, current.Contains(keyword));
        }

        /// <summary>The value set: the checked keywords, separated by commas.</summary>
        public virtual string StrValue
        {
            get
            {
                List<string> chosen = new List<string>();
                foreach (object item in keywordList.CheckedItems)
                    chosen.Add(item.ToString());
                // Checked items come in list order, not in the order of the original value, and
                // with the keyword's own casing. The "user, system" example gives "SYSTEM,USER",
                // and no checked box gives an empty string.
                return string.Join(",", chosen.ToArray());
            }
        }
    }

    /// <summary>DFT_MTTB_TYPES: the kinds of maintained tables the optimizer may use.</summary>
    public class ParamMTTBTypesDialog : ParamValueDialog
    {
        public ParamMTTBTypesDialog(string value, int majorVersion, int minorVersion)
            : base("DFT_MTTB_TYPES", value, new[] { "ALL", "NONE", "SYSTEM", "USER", "FEDERATED_TOOL" })
        {
        }
    }

    /// <summary>SSL_CIPHERSPECS: the cipher suites the server allows for SSL connections.</summary>
    public class ParamSSLCipherspecsDialog : ParamValueDialog
    {
        public ParamSSLCipherspecsDialog(string value, int majorVersion, int minorVersion)
            : base("SSL_CIPHERSPECS", value, new[]
            {
                "TLS_RSA_WITH_AES_256_GCM_SHA384", "TLS_RSA_WITH_AES_128_GCM_SHA256",
                "TLS_RSA_WITH_AES_256_CBC_SHA256", "TLS_RSA_WITH_AES_128_CBC_SHA256",
                "TLS_RSA_WITH_AES_256_CBC_SHA", "TLS_RSA_WITH_AES_128_CBC_SHA",
                "TLS_RSA_WITH_3DES_EDE_CBC_SHA",
                "TLS_ECDHE_RSA_WITH_AES_256_GCM_SHA384", "TLS_ECDHE_RSA_WITH_AES_128_GCM_SHA256",
                "TLS_ECDHE_ECDSA_WITH_AES_256_GCM_SHA384", "TLS_ECDHE_ECDSA_WITH_AES_128_GCM_SHA256"
            })
        {
        }
    }

    /// <summary>
    /// LOGARCHMETH1: how the primary log archive is kept: OFF, LOGRETAIN or USEREXIT, or DISK, TSM
    /// or VENDOR with a target (a directory, a management class or a library).
    /// </summary>
    public class ParamLOGARCHMETH1Dialog : Form
    {
        private readonly ComboBox method = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 100, Top = 12, Width = 250 };
        private readonly TextBox target = new TextBox { Left = 100, Top = 44, Width = 250 };

        public ParamLOGARCHMETH1Dialog(string value, int majorVersion, int minorVersion)
        {
            Text = "LOGARCHMETH1";
            ClientSize = new System.Drawing.Size(364, 116);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            method.Items.AddRange(new object[] { "OFF", "LOGRETAIN", "USEREXIT", "DISK", "TSM", "VENDOR" });
            Button ok = new Button { Text = Global.GetString("OK"), DialogResult = DialogResult.OK, Left = 194, Top = 80 };
            Button cancel = new Button { Text = Global.GetString("Cancel"), DialogResult = DialogResult.Cancel, Left = 275, Top = 80 };
            Controls.Add(new Label { Text = Global.GetString("Method:"), Left = 12, Top = 15, AutoSize = true });
            Controls.Add(new Label { Text = Global.GetString("Target:"), Left = 12, Top = 47, AutoSize = true });
            Controls.Add(method);
            Controls.Add(target);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;

            // Splits at the first colon: "disk:/db2/arch" gives method DISK and target
            // "/db2/arch". Only the method part is upper-cased, because Items.IndexOf matches the
            // exact string.
            string text = (value ?? string.Empty).Trim();
            int colon = text.IndexOf(':');
            string name = (colon < 0 ? text : text.Substring(0, colon)).ToUpperInvariant();
            int index = method.Items.IndexOf(name);
            // An empty or unknown method falls back to index 0, which is OFF.
            method.SelectedIndex = index < 0 ? 0 : index;
            target.Text = colon < 0 ? string.Empty : text.Substring(colon + 1);
            // The handler is attached after the initial selection, so the next line sets the
            // target box's first enabled state itself.
            method.SelectedIndexChanged += (s, e) => target.Enabled = NeedsTarget;
            target.Enabled = NeedsTarget;
        }

        private bool NeedsTarget
        {
            get { string m = (string)method.SelectedItem; return m == "DISK" || m == "TSM" || m == "VENDOR"; }
        }

        /// <summary>The value set: the method, with ":target" for DISK, TSM and VENDOR.</summary>
        public string StrValue
        {
            get
            {
                string m = (string)method.SelectedItem;
                // A target is appended only for DISK, TSM or VENDOR, and only when it is non-blank
                // after trimming. For example, TSM with an empty target gives "TSM", and a target
                // typed before switching to OFF is dropped.
                return NeedsTarget && target.Text.Trim().Length > 0 ? m + ":" + target.Text.Trim() : m;
            }
        }
    }
}
