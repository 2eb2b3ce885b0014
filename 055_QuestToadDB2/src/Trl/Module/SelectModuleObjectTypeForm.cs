/*
 * Shows a small modal dialog that lists fixed module object type names and returns the one picked.
 * Execute builds, shows and disposes the form, and reads the list's selection only after the
 * dialog closes with OK.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Module
{
    /// <summary>
    /// Asks which kind of object to create in a module: routines, types, variables and
    /// conditions, by their node type names.
    /// </summary>
    public class SelectModuleObjectTypeForm : Form
    {
        /// <summary>
        /// Each entry is both the text shown in the list and the value Execute returns.
        /// </summary>
        private static readonly string[] objectTypes =
        {
            "PROCEDURE", "FUNCTION", "ARRAYTYPE", "ASSOCIATIVEARRAYTYPE", "CURSORTYPE",
            "ROWTYPE", "DISTINCTTYPE", "VARIABLE", "CONDITION"
        };

        private readonly ListBox typeList;

        public SelectModuleObjectTypeForm()
        {
            Text = Global.GetString("Select Object Type");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(260, 240);

            typeList = new ListBox { Left = 8, Top = 8, Width = 244, Height = 190 };
            typeList.Items.AddRange(objectTypes);
            // The first entry is preselected, so pressing OK without clicking anything returns
            // "PROCEDURE".
            typeList.SelectedIndex = 0;
            // Setting DialogResult on a modal form closes it, so a double-click acts like OK on
            // the item under the selection.
            typeList.DoubleClick += (s, e) => { DialogResult = DialogResult.OK; };

            // The list spans 8 to 252, and OK (96 to 171) and Cancel (177 to 252) end flush with
            // its right edge, leaving a margin of 8 in the 260-wide client area.
            Button ok = new Button { Text = Global.GetString("OK"), DialogResult = DialogResult.OK, Left = 96, Top = 208, Width = 75 };
            Button cancel = new Button { Text = Global.GetString("Cancel"), DialogResult = DialogResult.Cancel, Left = 177, Top = 208, Width = 75 };
            Controls.Add(typeList);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The chosen node type name (e.g. "PROCEDURE"); null when the user cancels.</summary>
        public static String Execute()
        {
            using (SelectModuleObjectTypeForm form = new SelectModuleObjectTypeForm())
            {
                if (form.ShowDialog() != DialogResult.OK || form.typeList.SelectedItem == null)
                    return null;
                return (string)form.typeList.SelectedItem;
            }
        }
    }
}
