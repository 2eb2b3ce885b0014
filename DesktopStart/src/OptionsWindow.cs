using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quest.Toad.Settings;

namespace DesktopStart
{
    /// <summary>
    /// The host's Options window (not in the repository): the plug-ins' option pages (plugins.txt "options" lines) by name
    /// on the left, the chosen one on the right, made when first chosen, so it shows the current values; OK saves each page
    /// shown (SaveConfig), Cancel changes nothing. A page that fails to be made shows its error in its place.
    /// </summary>
    public sealed class OptionsWindow : Form
    {
        private readonly Dictionary<string, Control> shown = new Dictionary<string, Control>();

        private OptionsWindow(List<KeyValuePair<string, Type>> pages)
        {
            Text = "Options";
            Name = "optionsWindow";
            Width = 900; Height = 760;
            StartPosition = FormStartPosition.CenterParent;
            var list = new ListBox { Dock = DockStyle.Left, Width = 240, Name = "pageList", IntegralHeight = false };
            var page = new Panel { Dock = DockStyle.Fill, Name = "page", AutoScroll = true };
            var ok = new Button { Text = "OK", Name = "okButton", AutoSize = true, DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", Name = "cancelButton", AutoSize = true, DialogResult = DialogResult.Cancel };
            var bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, Name = "bar", FlowDirection = FlowDirection.RightToLeft };
            bar.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(page);
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(list);
            Controls.Add(bar);
            AcceptButton = ok;
            CancelButton = cancel;
            foreach (var p in pages) list.Items.Add(p.Key);
            list.SelectedIndexChanged += (s, e) =>
            {
                string name = (string)list.SelectedItem;
                if (!shown.ContainsKey(name))
                {
                    Control made;
                    try { made = (Control)Activator.CreateInstance(pages[list.SelectedIndex].Value, true); }
                    catch (Exception ex) { made = new TextBox { Multiline = true, ReadOnly = true, Text = (ex.InnerException ?? ex).ToString(), ScrollBars = ScrollBars.Both }; }
                    made.Dock = DockStyle.Fill;
                    page.Controls.Add(made);
                    shown[name] = made;
                }
                foreach (var p in shown) p.Value.Visible = p.Key == name;
            };
            if (list.Items.Count > 0) list.SelectedIndex = 0;
        }

        /// <summary>Shows the window; after OK each page shown saves its values.</summary>
        public static void ShowOptions(IWin32Window owner, List<KeyValuePair<string, Type>> pages)
        {
            using (var window = new OptionsWindow(pages))
            {
                if (window.ShowDialog(owner) != DialogResult.OK) return;
                foreach (ConfigControl page in window.shown.Values.OfType<ConfigControl>()) page.SaveConfig();
            }
        }
    }
}
