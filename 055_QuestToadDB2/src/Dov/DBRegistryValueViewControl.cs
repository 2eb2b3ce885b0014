/*
 * Builds a read-only dialog that shows a compatibility vector text and, below it, one Yes or No
 * row per listed feature. The constructor lays out the controls, turns the text into a bit mask
 * with VectorOf, and then tests each feature's bit in that mask.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Dov
{
    /// <summary>
    /// Shows the value of the DB2_COMPATIBILITY_VECTOR registry variable: the hexadecimal vector,
    /// or ORA, SYB or MYS, and the compatibility features the vector turns on.
    /// </summary>
    public class DBRegistryValueViewControl : Form
    {
        /// <summary>The features of the vector, by bit (bit 1 is the lowest).</summary>
        private static readonly string[] features =
        {
            "ROWNUM pseudocolumn", "DUAL table", "Outer join operator (+)", "Hierarchical queries (CONNECT BY)",
            "NUMBER data type", "VARCHAR2 data type", "DATE data type as TIMESTAMP(0)",
            "Alternative semantics for TRUNCATE and ROUND", "Character literals as VARCHAR", "Collection methods",
            "Data dictionary-compatible views", "PL/SQL compilation", "Insensitive cursors",
            "INOUT parameter defaults", "LIMIT and OFFSET clauses", null,
            "SQL data-access-level enforcement", "Database link syntax"
        };

        public DBRegistryValueViewControl(string value)
        {
            Size = new System.Drawing.Size(420, 360);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            ListView featureList = new ListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.Nonclickable };
            featureList.Columns.Add(Global.GetString("Feature"), 300);
            featureList.Columns.Add(Global.GetString("Enabled"), 80);
            TextBox valueBox = new TextBox { Dock = DockStyle.Top, ReadOnly = true, Text = value ?? string.Empty };
            Button close = new Button { Dock = DockStyle.Bottom, Text = Global.GetString("Close"), DialogResult = DialogResult.OK };
            // The list is added first so that, under WinForms docking, the top text box and the
            // bottom button take their strips before the list fills what is left.
            Controls.Add(featureList);
            Controls.Add(valueBox);
            Controls.Add(close);
            AcceptButton = close;
            // The one button serves as both Accept and Cancel, so Enter and Escape both close the
            // dialog with OK.
            CancelButton = close;

            long vector = VectorOf(value);
            for (int bit = 0; bit < features.Length; bit++)
            {
                // Index 15 holds null, so that bit gets no row while the later entries keep their
                // bit positions.
                if (features[bit] == null)
                    continue;
                // A negative mask (ORA's -1) turns every row on. Otherwise bit n is tested with 1L
                // << n; for example, 0x1F sets bits 0 to 4, so the first five features show Yes.
                bool on = vector < 0 || (vector & (1L << bit)) != 0;
                featureList.Items.Add(new ListViewItem(new[] { Global.GetString(features[bit]), on ? Global.GetString("Yes") : Global.GetString("No") }));
            }
        }

        /// <summary>The bits of the vector; -1 (all) for ORA, 0 for SYB, MYS or an empty or unreadable value.</summary>
        private static long VectorOf(string value)
        {
            string text = (value ?? string.Empty).Trim();
            if (string.Equals(text, "ORA", StringComparison.OrdinalIgnoreCase))
                return -1;
            // The hex number style does not accept a 0x prefix, so it is removed first. Text that
            // still fails to parse yields 0 and every row shows No; this includes SYB, MYS, empty
            // text and more than 16 hex digits.
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                text = text.Substring(2);
            long vector;
            return long.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out vector) ? vector : 0;
        }
    }
}
