using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Quest.Toad.Gui;

namespace DesktopStart
{
    /// <summary>
    /// The host's module toolbars (plugins.txt "toolbar" lines; the host's own toolbar definitions are not in the
    /// repository): a bar per name on the main window's bar manager, a button per entry running its handler as the
    /// "Commands" menu does. A bar whose handlers belong to a document type shows while such a document is active.
    /// </summary>
    internal static class HostToolbars
    {
        public static void Attach(ToadMainForm window, IEnumerable<KeyValuePair<string, MethodInfo>> entries, Action<MethodInfo> run)
        {
            var documentTypes = new Dictionary<Bar, List<Type>>();
            foreach (var entry in entries)
            {
                int slash = entry.Key.IndexOf('/');
                string barName = entry.Key.Substring(0, slash).Trim();
                Bar bar = window.BarManager.Bars.FirstOrDefault(b => b.BarName == barName);
                if (bar == null)
                {
                    bar = new Bar(window.BarManager, barName) { Text = barName, DockStyle = BarDockStyle.Top };
                    documentTypes[bar] = new List<Type>();
                }
                MethodInfo handler = entry.Value;
                var item = new BarButtonItem { Caption = entry.Key.Substring(slash + 1).Trim(), Name = barName + "." + handler.Name, Manager = window.BarManager };
                item.ItemClick += (s, e) => run(handler);
                window.BarManager.Items.Add(item);
                bar.AddItem(item);
                if (typeof(DocumentForm).IsAssignableFrom(handler.ReflectedType)) documentTypes[bar].Add(handler.ReflectedType);
            }
            // Drawn now, with the window's other controls (the manager keeps them in step from then on).
            ((System.ComponentModel.ISupportInitialize)window.BarManager).EndInit();
            Application.Idle += (s, e) =>
            {
                foreach (var bar in documentTypes)
                    if (bar.Value.Count > 0) bar.Key.Visible = bar.Value.Any(t => t.IsInstanceOfType(window.ActiveDocument));
            };
        }
    }
}
