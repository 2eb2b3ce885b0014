// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>A combo box editor (a WinForms ComboBox); EditValue is the selected item or the typed text.</summary>
    public partial class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit()
        {
            Properties = new RepositoryItemComboBox();
            Properties.Items.Target = Items;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemComboBox Properties { get; private set; }

        public event EventHandler EditValueChanged;
        public event ButtonPressedEventHandler ButtonClick { add { Properties.ButtonClick += value; } remove { Properties.ButtonClick -= value; } }
        public ToolTipController ToolTipController { get; set; }
        public string ToolTip { get; set; }

        public object EditValue
        {
            get { return base.SelectedItem ?? (string.IsNullOrEmpty(Text) ? null : Text); }
            set
            {
                unlistedValue = null;
                if (value == null || value == DBNull.Value) { SelectedIndex = -1; Text = string.Empty; return; }
                int i = Items.IndexOf(value);
                // A value that only reads as an item's text shows that item, but selects none (no selection events), as DevExpress's.
                bool textOnly = i < 0;
                if (textOnly) i = FindStringExact(Convert.ToString(value));
                if (i >= 0)
                {
                    textOnlyValue = textOnly;
                    try { SelectedIndex = i; } finally { textOnlyValue = false; }
                }
                else
                {
                    if (DropDownStyle == ComboBoxStyle.DropDownList) DropDownStyle = ComboBoxStyle.DropDown;
                    Text = Convert.ToString(value);
                    unlistedValue = value;
                }
            }
        }

        // Writing back the text it holds leaves the caret alone; a changed text keeps the caret where it was while typing.
        // A text set by code is a new edit value too (raised here unless the selection change raised it).
        public override string Text
        {
            get { return base.Text; }
            set
            {
                if (value == base.Text) return;
                unlistedValue = null;
                int caret = SelectionStart, index = SelectedIndex;
                base.Text = value;
                if (Focused && DropDownStyle != ComboBoxStyle.DropDownList) SelectionStart = Math.Min(caret, Text.Length);
                if (SelectedIndex == index) EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        // As DevExpress's, the selected item is the edit value: the picked item, a value set by code that no item matches, or the typed text.
        private object unlistedValue;
        public new object SelectedItem { get { return base.SelectedItem ?? unlistedValue ?? EditValue; } set { base.SelectedItem = value; } }

        private bool textOnlyValue, sorting;
        protected override void OnSelectedIndexChanged(EventArgs e) { if (sorting) return; if (SelectedIndex >= 0) unlistedValue = null; if (!textOnlyValue) base.OnSelectedIndexChanged(e); EditValueChanged?.Invoke(this, EventArgs.Empty); }
        protected override void OnTextUpdate(EventArgs e)
        {
            base.OnTextUpdate(e);
            unlistedValue = null;
            if (Properties.EditValueChangedFiringMode != EditValueChangedFiringMode.Buffered) { EditValueChanged?.Invoke(this, EventArgs.Empty); return; }
            // Buffered: raised once typing has paused for EditValueChangedDelay milliseconds
            if (bufferTimer == null) { bufferTimer = new Timer(); bufferTimer.Tick += (s, a) => { bufferTimer.Stop(); EditValueChanged?.Invoke(this, EventArgs.Empty); }; }
            bufferTimer.Stop(); bufferTimer.Interval = Math.Max(1, Properties.EditValueChangedDelay); bufferTimer.Start();
        }

        private Timer bufferTimer;

        // Mono raises no TextUpdate when the typed text is cleared (select all, delete): an emptied box is an edit too.
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); if (Focused && Text.Length == 0) OnTextUpdate(e); }

        protected override void OnDropDown(EventArgs e)
        {
            var args = new CancelEventArgs();
            Properties.RaiseQueryPopUp(args);
            base.OnDropDown(e);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (Properties.TextEditStyle == TextEditStyles.DisableTextEditor && DropDownStyle != ComboBoxStyle.DropDownList && string.IsNullOrEmpty(Text))
                DropDownStyle = ComboBoxStyle.DropDownList;
            // DevExpress's sorts its list keeping the edit value, raising nothing; Mono's sort clears the selection (raising a change): it is put back quietly.
            if (!Properties.Sorted || Sorted) return;
            object item = base.SelectedItem;
            sorting = true;
            try { Sorted = true; if (item != null) base.SelectedItem = item; } finally { sorting = false; }
        }

        public void ShowPopup() { DroppedDown = true; }
        public void ClosePopup() { DroppedDown = false; }
    }
}
