using System;
using System.Windows.Forms;

namespace Quest.Toad.SqlServer.Doe.Base
{
    /// <summary>
    /// Lets the user choose how an editor's script is run: now, in the editor, or as a SQL Server
    /// Agent job (run at once or on a schedule).
    /// </summary>
    public class ScriptExecutionMethodControl : UserControl
    {
        public enum ScriptExecutionTypes
        {
            Execute,
            Editor,
            Clipboard,
            File,
            Job,
            JobWithSchedule
        }

        private readonly ComboBox _method = new ComboBox();

        public ScriptExecutionMethodControl()
        {
            _method.DropDownStyle = ComboBoxStyle.DropDownList;
            _method.Dock = DockStyle.Fill;
            foreach (ScriptExecutionTypes type in Enum.GetValues(typeof(ScriptExecutionTypes)))
                _method.Items.Add(type);
            _method.SelectedIndex = 0;
            Controls.Add(_method);
            Height = _method.Height;
        }

        public ScriptExecutionTypes ScriptExecutionType
        {
            get { return (ScriptExecutionTypes)_method.SelectedItem; }
            set { _method.SelectedItem = value; }
        }
    }
}
