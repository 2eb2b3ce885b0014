// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>A group of radio buttons made from Properties.Items; EditValue is the checked item's value.</summary>
    public partial class RadioGroup : Panel
    {
        private int _selected = -1;
        private object _pending; // a value set before its item was added (as the designer's resources do)

        public RadioGroup()
        {
            Properties = new RepositoryItemRadioGroup();
            Properties.Items.Changed += (s, e) => Rebuild();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemRadioGroup Properties { get; private set; }
        public event EventHandler SelectedIndexChanged;
        public event EventHandler EditValueChanged;

        private void Rebuild()
        {
            Controls.Clear();
            int y = 2;
            for (int i = 0; _selected < 0 && _pending != null && i < Properties.Items.Count; i++)
                if (Equals(Properties.Items[i].Value, _pending)) { _selected = i; _pending = null; }
            for (int i = 0; i < Properties.Items.Count; i++)
            {
                int index = i;
                var rb = new RadioButton { Text = Properties.Items[i].Description, Left = 4, Top = y, AutoSize = true, Checked = i == _selected };
                rb.CheckedChanged += (s, e) => { if (((RadioButton)s).Checked) SelectedIndex = index; };
                Controls.Add(rb);
                y += 22;
            }
        }

        public int SelectedIndex
        {
            get { return _selected; }
            set
            {
                if (_selected == value) return;
                _selected = value;
                for (int i = 0; i < Controls.Count; i++) ((RadioButton)Controls[i]).Checked = i == value;
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public object EditValue
        {
            // In this stub the value is read back from the checked item, so a value that matches
            // no item reads as null until an item with it is added. DevExpress's RadioGroup, a
            // BaseEdit, keeps the EditValue itself.
            get { return _selected >= 0 && _selected < Properties.Items.Count ? Properties.Items[_selected].Value : null; }
            set
            {
                for (int i = 0; i < Properties.Items.Count; i++)
                    if (Equals(Properties.Items[i].Value, value)) { _pending = null; SelectedIndex = i; return; }
                _pending = value;
                SelectedIndex = -1;
            }
        }
    }
}
