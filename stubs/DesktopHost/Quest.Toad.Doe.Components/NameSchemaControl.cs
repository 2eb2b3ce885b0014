// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Trl;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Quest.Toad.Doe.Components
{
    /// <summary>Name and schema fields of an object editor.</summary>
    public partial class NameSchemaControl : UserControl
    {
        private readonly TextEdit _name = new TextEdit { Left = 80, Top = 4, Width = 240 };
        private readonly ComboBoxEdit _schema = new ComboBoxEdit { Left = 80, Top = 30, Width = 240 };
        private ITrl _trl;

        public NameSchemaControl()
        {
            Height = 58;
            Controls.Add(new Label { Text = "Name", Left = 4, Top = 7, AutoSize = true });
            Controls.Add(new Label { Text = "Schema", Left = 4, Top = 33, AutoSize = true });
            Controls.Add(_name);
            Controls.Add(_schema);
            _name.TextChanged += (s, e) => DatabaseObjectChanged?.Invoke(this, new ChangingEventArgs(null, _name.Text));
        }

        public event ChangingEventHandler DatabaseObjectChanged;

        public ITrl Trl
        {
            get { return _trl; }
            set
            {
                _trl = value;
                if (value == null) return;
                ObjectName = value.Parser.DatabaseObject ?? string.Empty;
                if (!string.IsNullOrEmpty(value.Parser.Schema))
                {
                    if (!_schema.Items.Contains(value.Parser.Schema)) _schema.Items.Add(value.Parser.Schema);
                    _schema.EditValue = value.Parser.Schema;
                }
            }
        }

        public string ObjectName { get { return _name.Text; } set { _name.Text = value; } }
        public string ObjectSchema { get { return Convert.ToString(_schema.EditValue); } set { _schema.EditValue = value; } }
        public ComboBoxEdit SchemaControl { get { return _schema; } }
        public TextEdit NameControl { get { return _name; } }
        public string NameLabel { get { return Controls[0].Text; } set { Controls[0].Text = value; } }
        public string SchemaLabel { get { return Controls[1].Text; } set { Controls[1].Text = value; } }
        public bool ShowName { get { return _name.Visible; } set { _name.Visible = value; Controls[0].Visible = value; } }
        public bool ShowSchema { get { return _schema.Visible; } set { _schema.Visible = value; Controls[1].Visible = value; } }
    }
}
